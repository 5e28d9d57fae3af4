/*
 * Keeps one screen visible: ShowScreen hides the one shown before, unless it was destroyed, then
 * shows and remembers the new one.
 */
using UnityEngine;
using TelneDor.Util;

namespace TelneDor.Menu
{
    public class UIControl : MonoBehaviour
    {
        private UIScreen _shownScreen;

        public void ShowScreen(UIScreen screen)
        {
            if (_shownScreen)
            {
                _shownScreen.gameObject.SetActiveFast(false);
            }
            _shownScreen = screen;
            screen.gameObject.SetActiveFast(true);
        }
    }
}
