/*
 * Shows a horizontally scrolling strip of special-level pins for the selected region and its
 * neighbours, with a region name pin before each group of five, and animates progress along it.
 * Setting SelectMissionStartOrOff rebuilds the strip in UpdateUI, which computes the grid indices
 * CurrentLevel and NextLevel, and then StartAnimation scrolls the grid. Outside mission-start mode
 * the scroll ends in DoTweenAnimation, whose animator events call SpecialGetGray and then
 * NextLevelTween, which scrolls on and finishes in ShowNextLevel. Continue either hands the
 * selected level to EndPageCallBack or opens the task screen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TelneDor;
using TelneDor.Menu;
using TelneDor.Util;
using DG.Tweening;

namespace Sniper.UI.Menus
{
    public class UISpecialPage : UIWindow
    {
        [System.Serializable]
        public class UISpecialPageConfig
        {
            public bool ShowSpecialLevelAnimation = true;
            public static readonly UISpecialPageConfig Default = new UISpecialPageConfig();
            public static string RemoteKey = "SpecialPage";
        }
        /// <summary>
        /// Looked up on every access with Default passed as the fallback, so a remote change is
        /// seen on the next read.
        /// </summary>
        private static UISpecialPageConfig Config
        {
            get { return Services.RemoteConfig.Get(UISpecialPageConfig.RemoteKey, UISpecialPageConfig.Default); }
        }

        public bool Enabled
        {
            get { return Config.ShowSpecialLevelAnimation; }
        }
        [SerializeField] private Text _levelDesc;
        [SerializeField] private Transform _grid;
        [SerializeField] private GameObject _specialItem;
        [SerializeField] private GameObject _specialItemName;
        [SerializeField] private List<Transform> _specialItemList;
        [SerializeField] private Material _lockMaterial;
        [SerializeField] private UIControl _menus;
        [SerializeField] private UIScreen _taskScreen;
        /// <summary>
        /// Grid index into _specialItemList of the previously played special level's pin, or -1
        /// when that level is not a special one.
        /// </summary>
        [SerializeField] private int CurrentLevel;
        /// <summary>
        /// Grid index of the next level's pin; when there is no next level, it is the index just
        /// past the last level pin.
        /// </summary>
        [SerializeField] private int NextLevel;
        [SerializeField] private Button _continueBtn;
        private GameObject _hasPassSpecialItem;
        private GameObject _nextSpecialItem;
        [SerializeField]
        private float _moveAnimTime = 0.5f;
        /// <summary>
        /// Kept so NextLevelTween can unsubscribe from the same event source that DoTweenAnimation
        /// subscribed to.
        /// </summary>
        private SpecialAnimatorEvent _specialEvent;
        private bool _selectMissionStartOrOff;
        private bool _hasShow;

        public event System.Action<SpecialLevelData> EndPageCallBack;
        public event System.Action ShowBannerPopUp;

        public Material LockMaterial
        {
            get { return _lockMaterial; }
        }

                
        
        /// <summary>
        /// In mission-start mode, plays the start sound, passes the selected level to
        /// EndPageCallBack and disables the button so it cannot fire twice; nothing happens without
        /// a subscriber. Otherwise it returns to the task screen.
        /// </summary>
        public void Continue()
        {
            if (_selectMissionStartOrOff)
            {
                if (EndPageCallBack != null)
                {
                    App.MenuMusic.PlayMissionStartSound();
                    EndPageCallBack(App.SelectedLevel as SpecialLevelData);
                    _continueBtn.interactable = false;

                }
            }else
            {
                App.MenuMusic.PlayButtonClick();
                _menus.ShowScreen(_taskScreen);
            }
            
        }

        /// <summary>
        /// Subscribers are dropped on every disable, so each showing needs fresh registration, and
        /// ShowBannerPopUp fires at most once per registration.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            if (EndPageCallBack != null)
            {
                EndPageCallBack = null;
            }
            if (ShowBannerPopUp != null)
            {
                ShowBannerPopUp();
                ShowBannerPopUp = null;
            }
        }

        /// <summary>
        /// Each assignment rebuilds and re-animates the whole strip, even when the value is
        /// unchanged.
        /// </summary>
        public bool SelectMissionStartOrOff {
            get { return _selectMissionStartOrOff; } 
            set
            {
                _selectMissionStartOrOff = value;
                UpdateUI();

            }
        }
             

        private void ResetUI()
        {
                       
            // The tweens move to absolute X positions, so the scroll restarts from zero on every
            // rebuild.
            _grid.localPosition = Vector3.zero;
            _continueBtn.interactable = true;
        }

        private void UpdateUI()
        {
            ResetUI();
            var preLevel = App.User.Regions.PreviousSelectedSpecialLevel(!_selectMissionStartOrOff);
            LevelData nextLevel = null;
            RegionData region;
            if (!_selectMissionStartOrOff)
            {
                region = preLevel.Region;
                // Assumes five special levels per region, so the next level's flat index is
                // region*5 + level + 1; for example, region 2, level 3 gives 14. It stays null
                // past the last level.
                if (App.User.Regions.AllSpecialLevels.Count() > preLevel.Region.Number*5 + preLevel.Number + 1)
                {
                    nextLevel = App.User.Regions.AllSpecialLevels.ElementAt(preLevel.Region.Number*5 + preLevel.Number + 1);
                }
            }
            else
            {
               region = App.User.Regions.Selected;
               nextLevel = region.SelectedLevel;
            }
            
            var specials = region.SpecialLevels.ToList();
            // The strip holds the region's specials plus its neighbours' specials: region 0 with
            // region 1, the second-to-last region with the one before it, and any other region
            // with the previous region and, if it exists, the next one.
            var newSpecials = new List<LevelData>();
            if (region.Number == 0)
            {
                newSpecials.AddRange(specials);
                newSpecials.AddRange(App.User.Regions[1].SpecialLevels);
            }
            else if(region.Number == App.User.Regions.Count - 2)
            {
                newSpecials.AddRange(App.User.Regions[App.User.Regions.Count - 3].SpecialLevels);
                newSpecials.AddRange(specials);
            }
            else
            {
                newSpecials.AddRange(App.User.Regions[region.Number - 1].SpecialLevels);
                newSpecials.AddRange(specials);
                if (region.Number + 1 < App.User.Regions.Count)
                {
                    newSpecials.AddRange(App.User.Regions[region.Number + 1].SpecialLevels);
                }
            }


            if (newSpecials == null)
            {
                this.Dismiss();
                return;
            }

            if (newSpecials != null && region)
            {

                if (nextLevel != null)
                {
                    var nextIndex = newSpecials.IndexOf(nextLevel);
                    // A name pin precedes each group of five level pins, so list index i maps to
                    // grid index i + i/5 + 1; for example, 0 gives 1, 4 gives 5 and 5 gives 7,
                    // skipping the name pin at 6.
                    NextLevel = nextIndex + nextIndex/5 + 1;
                }
                else
                {
                    // With no next level this points past the last level pin; 15 levels give 18,
                    // the trailing name pin.
                    NextLevel = newSpecials.Count + newSpecials.Count/5;
                }

                if (preLevel && preLevel.LevelType == LevelData.Type.Special)
                {
                    var preIndex = newSpecials.IndexOf(preLevel);
                    CurrentLevel = preIndex + preIndex/5 + 1;
                }
                else
                {
                    // -1 marks that there is no previous special level; StartAnimation then
                    // replaces it with NextLevel - 1.
                    CurrentLevel = -1;
                }


                var preSpecialIndex = 0;
                // Items are rebuilt only when the number of existing level pins differs from the
                // level count; otherwise the existing objects are reused.
                if (_specialItemList == null || _specialItemList.Count(item => item.GetComponent<UISpecialPin>()) != newSpecials.Count)
                {
                    _specialItemList.ForEach(item => Destroy(item.gameObject));
                    _specialItemList.Clear();
                    for (var i = 0; i < newSpecials.Count(); i++)
                    {
                        // A name pin goes before every fifth level and one more after the last
                        // level, so 10 levels give 13 items: name, 5 levels, name, 5 levels, name.
                        if (i % 5 == 0)
                        {
                            var newSpecialName = Instantiate(_specialItemName);
                            newSpecialName.transform.SetParent(_grid);
                            newSpecialName.transform.ResetLocal();
                            _specialItemList.Add(newSpecialName.transform);
                        }
                        var newSpecialLevelItem = Instantiate(_specialItem);
                        newSpecialLevelItem.transform.SetParent(_grid);
                        newSpecialLevelItem.transform.ResetLocal();
                        _specialItemList.Add(newSpecialLevelItem.transform);

                        if (i == newSpecials.Count() - 1)
                        {
                            var newSpecialName = Instantiate(_specialItemName);
                            newSpecialName.transform.SetParent(_grid);
                            newSpecialName.transform.ResetLocal();
                            _specialItemList.Add(newSpecialName.transform);
                        }
                    }
                }

                for (var i = 0; i < _specialItemList.Count; i++)
                {
                    // Name pins are expected at multiples of 6. The one at i gets the title of
                    // region i/5 + startRegionNumber and is hidden when that region doesn't exist;
                    // it is flagged as passed when NextLevel lies beyond it, and as final only
                    // when it is the last item and the region is second-to-last.
                    if (i%6 == 0)
                    {
                        if (_specialItemList[i].GetComponent<UISpecialNamePin>())
                        {
                            var startRegionNumber = region.Number > 1 ? region.Number - 1 : 0;
                            if (i/5 + startRegionNumber < App.User.Regions.Count)
                            {
                                _specialItemList[i].GetComponent<UISpecialNamePin>().SetValue(App.User.Regions[i/5 + startRegionNumber].Title, NextLevel > i , i == _specialItemList.Count - 1 && region.Number == App.User.Regions.Count - 2);
                            }
                            else
                            {
                                _specialItemList[i].gameObject.SetActiveFast(false);
                            }
                        }
                    }
                    else if (_specialItemList[i].GetComponent<UISpecialPin>())
                    {
                       // Stops once every level has been assigned, leaving any later items as they
                       // were.
                       if (preSpecialIndex >= newSpecials.Count)
                        {
                            break;
                        }
                        _specialItemList[i].GetComponent<UISpecialPin>().SetValue(newSpecials[preSpecialIndex], IsPreLevel(i));
                        _specialItemList[i].ResetLocal();
                        preSpecialIndex ++;
                    }

                }

                // These are the pin that plays the pass animation and the item that plays the next
                // animation or is unlocked.
                if (_specialItemList.Count > CurrentLevel && CurrentLevel != -1)
                {
                    _hasPassSpecialItem = _specialItemList[CurrentLevel].gameObject;
                }
                if (_specialItemList.Count > NextLevel)
                {
                    _nextSpecialItem = _specialItemList[NextLevel].gameObject;
                }

                if (region.SelectedLevel)
                {
                    _levelDesc.text = region.SelectedLevel.BriefMenus;
                }

                StartAnimation();
            }

        }


        /// <summary>
        /// Slots are 250 units apart, and the grid is moved so the target pin sits two slots from
        /// the left; for example, CurrentLevel 7 scrolls to X = -1250 over one second after
        /// _moveAnimTime.
        /// </summary>
        private void StartAnimation()
        {
            if (!_selectMissionStartOrOff)
            {
                if (CurrentLevel == -1)
                {
                    // Without a previous special level, the scroll starts one slot before the next
                    // pin.
                    CurrentLevel = NextLevel - 1;
                }

                var moveX = (CurrentLevel - 2) * 250;
                _grid.DOLocalMoveX(-moveX, 1).SetDelay(_moveAnimTime).OnComplete(DoTweenAnimation);
            }else
            {
                // In mission-start mode the next pin is unlocked immediately, and no pass or next
                // animation is chained.
                _nextSpecialItem.GetComponent<UISpecialPin>().SetUnLock();
                var moveX = (NextLevel - 2)*250;
                _grid.DOLocalMoveX(-moveX, 1).SetDelay(_moveAnimTime);
            }
            

            
        }


        private void DoTweenAnimation()
        {
           // The pass animation plays only for a completed pin. A locked pin ends the sequence
           // here, so NextLevelTween and ShowNextLevel never run.
           if (!_hasPassSpecialItem.GetComponent<UISpecialPin>().Lock)
            {
                _specialEvent = _hasPassSpecialItem.GetComponent<SpecialAnimatorEvent>();
                _specialEvent.SpecialAnimGray += SpecialGetGray;
                _specialEvent.SpecialAnimEnd += NextLevelTween;
                _hasPassSpecialItem.GetComponent<Animator>().enabled = true;
                _hasPassSpecialItem.GetComponent<Animator>().SetTrigger("pass");
            }
        }
        /// <summary>
        /// Raised by an animator event partway through the pass animation, this swaps the pin's
        /// image to the gray material.
        /// </summary>
        private void SpecialGetGray()
        {
            _hasPassSpecialItem.GetComponentInChildren<RawImage>().material = _lockMaterial;
        }

        private void NextLevelTween()
        {
            // Handlers are removed first, so a repeated animator event cannot chain the tween
            // again.
            _specialEvent.SpecialAnimGray -= SpecialGetGray;
            _specialEvent.SpecialAnimEnd -= NextLevelTween;
            // The target works out to -(NextLevel-2)*250, the same spot the mission-start branch
            // scrolls to; for example, going from 7 to 8 ends at -1500.
            var needToMove = (NextLevel - CurrentLevel) * 250;
           
            _grid.DOLocalMoveX(-(CurrentLevel - 2) * 250 - needToMove, 1).OnComplete(ShowNextLevel).SetDelay(_moveAnimTime);

        }

        private void ShowNextLevel()
        {
            // The next animation is skipped when the next item is the passed one, is a name pin
            // rather than a level pin, or is already unlocked.
            if (_hasPassSpecialItem == _nextSpecialItem || !_nextSpecialItem.GetComponent<UISpecialPin>() || !_nextSpecialItem.GetComponent<UISpecialPin>().Lock)
            {
                return;
            }
            _nextSpecialItem.GetComponent<Animator>().enabled = true;
            _nextSpecialItem.GetComponent<Animator>().SetTrigger("next");
        }


        /// <summary>
        /// True only for the pin at CurrentLevel when the next level sits right after it in the
        /// grid; CurrentLevel 3 with NextLevel 4 is true, while 5 and 7, across a name pin, is
        /// false.
        /// </summary>
        private bool IsPreLevel(int gridIndex)
        {
            return gridIndex == CurrentLevel && CurrentLevel == NextLevel - 1;
        }
    }
}
