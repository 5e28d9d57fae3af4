/*
 * Turns calls to OnSpecialAnimGray and OnSpecialAnimEnd, made by animation events or directly,
 * into C# events; with no subscriber, a call does nothing.
 */
using UnityEngine;

namespace Sniper.UI.Menus
{
    public class SpecialAnimatorEvent : MonoBehaviour
    {
        public event System.Action SpecialAnimGray;
        public event System.Action SpecialAnimEnd;

        public void OnSpecialAnimGray()
        {
            SpecialAnimGray?.Invoke();
        }

        public void OnSpecialAnimEnd()
        {
            SpecialAnimEnd?.Invoke();
        }
    }
}
