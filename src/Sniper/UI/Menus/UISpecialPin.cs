/*
 * Displays one special level in the page's strip: its title, map picture, lock marker and two fill
 * images. The picture's material and the fills are chosen from the level's completion, whether
 * this is the current pin, and the page's mission-start mode.
 */
using UnityEngine;
using UnityEngine.UI;
using TelneDor;
using TelneDor.Util;

namespace Sniper.UI.Menus
{
    
    public class UISpecialPin : MonoBehaviour
    {
        [SerializeField]
        private Text _title;
        [SerializeField] 
        private RawImage _mapBg; 
        [SerializeField]
        private Image _leftImg;
        [SerializeField]
        private Image _rightImg;
        [SerializeField]
        private GameObject _lockObject;
        [SerializeField]
        private GameObject _nextObject;
        [SerializeField]
        private UISpecialPage _specialPage;

        private bool _lock;

        public bool Lock
        {
            get { return _lock; }
        }

        /// <summary>
        /// A null level leaves the pin exactly as it was, without activating it.
        /// </summary>
        public void SetValue(LevelData level, bool IsCurrent = false)
        {
            if (level == null)
            {
                return;
            }

            gameObject.SetActiveFast(true);
            _lock = !level.IsCompleted;
            _title.text = level.Title;
            // The level is cast to SpecialLevelData, so only special levels may be passed in.
            if (((SpecialLevelData) level).Picture)
            {
                _mapBg.texture = ((SpecialLevelData) level).Picture;
                // Completed pins that are not current get the page's gray material; the current
                // pin keeps none unless the page is in mission-start mode.
                _mapBg.material = level.IsCompleted && !IsCurrent ? _specialPage.LockMaterial : null;
                if (_specialPage.SelectMissionStartOrOff && IsCurrent)
                {
                    _mapBg.material = _specialPage.LockMaterial;
                }
            }

            if (level.IsCompleted)
            {
                
                
                _lockObject.SetActiveFast(false);
                // A completed current pin shows empty fills, except in mission-start mode, where
                // they are full like those of other completed pins.
                if (IsCurrent)
                {
                    _rightImg.fillAmount = _leftImg.fillAmount = 0;
                    if (_specialPage.SelectMissionStartOrOff)
                    {
                        _rightImg.fillAmount = _leftImg.fillAmount = 1;
                    }
                }
                else
                {
                    _rightImg.fillAmount = _leftImg.fillAmount = 1;
                }
               
            }
            else
            {
                _lockObject.SetActiveFast(true);
                _rightImg.fillAmount = _leftImg.fillAmount = 0;
            }
        }

        /// <summary>
        /// Used by the page for the next pin in mission-start mode; it hides the lock and shows the
        /// next marker without changing _lock.
        /// </summary>
        public void SetUnLock()
        {
           _lockObject.SetActiveFast(false);
           _nextObject.SetActiveFast(true);
        }
        
    }
}
