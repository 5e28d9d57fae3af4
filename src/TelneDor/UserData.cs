/*
 * Player state: the regions in play order with the selected one, and the item inventory.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelneDor
{
    public class UserData
    {
        public readonly UserRegions Regions = new UserRegions();
        public readonly UserInventory Inventory = new UserInventory();
    }

    public class UserRegions : List<RegionData>
    {
        public RegionData Selected;

        public IEnumerable<LevelData> AllSpecialLevels
        {
            get { return this.SelectMany(region => region.SpecialLevels); }
        }

        /// <summary>
        /// Walks every level in region order, keeps the last special one, and stops at the selected
        /// level, which counts only if includeSelected is true. With S1.1 selected, true gives S1.1
        /// and false gives S1.0; with N1.0 selected, it gives S0.4; with the first special level
        /// selected and false, it gives null.
        /// </summary>
        public LevelData PreviousSelectedSpecialLevel(bool includeSelected)
        {
            LevelData previous = null;
            foreach (var level in this.SelectMany(region => region.Levels))
            {
                var selected = level == Selected.SelectedLevel;
                if (level.LevelType == LevelData.Type.Special && (includeSelected || !selected))
                {
                    previous = level;
                }
                if (selected)
                {
                    break;
                }
            }
            return previous;
        }
    }

    public class UserInventory : List<ItemData>
    {
        public ItemData FindUniqueId(string uniqueId)
        {
            return Find(item => item.UniqueId == uniqueId);
        }
    }
}
