/*
 * Region asset that holds its levels in play order and the one selected there.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TelneDor
{
    public class RegionData : ScriptableObject
    {
        public int Number;
        public string Title;
        public List<LevelData> Levels = new List<LevelData>();
        public LevelData SelectedLevel;

        public IEnumerable<LevelData> SpecialLevels
        {
            // Filtered lazily, so each enumeration reflects the current Levels and their types.
            get { return Levels.Where(level => level.LevelType == LevelData.Type.Special); }
        }
    }
}
