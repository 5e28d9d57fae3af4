/*
 * Region header in the special strip. SetValue shows it, sets its title, shows the lock unless the
 * region is reached, and marks the last region.
 */
using UnityEngine;
using UnityEngine.UI;
using TelneDor.Util;

namespace Sniper.UI.Menus
{
    public class UISpecialNamePin : MonoBehaviour
    {
        [SerializeField] private Text _title;
        [SerializeField] private GameObject _lockObject;
        [SerializeField] private GameObject _lastObject;

        public void SetValue(string title, bool reached, bool last)
        {
            gameObject.SetActiveFast(true);
            _title.text = title;
            _lockObject.SetActiveFast(!reached);
            _lastObject.SetActiveFast(last);
        }
    }
}
