/*
 * Window base: Dismiss deactivates the object, which sends the OnDisable that subclasses override.
 */
using UnityEngine;

namespace TelneDor.Menu
{
    public class UIWindow : MonoBehaviour
    {
        protected virtual void OnDisable()
        {
        }

        public void Dismiss()
        {
            gameObject.SetActive(false);
        }
    }
}
