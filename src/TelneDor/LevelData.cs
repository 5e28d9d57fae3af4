/*
 * Level asset: its title, brief text, number within its region, normal or special type, owning
 * region and completion flag.
 */
using UnityEngine;

namespace TelneDor
{
    public class LevelData : ScriptableObject
    {
        public enum Type
        {
            Normal,
            Special
        }

        public string Title;
        public string BriefMenus;
        public int Number;
        public Type LevelType;
        public RegionData Region;
        public bool IsCompleted;
    }
}
