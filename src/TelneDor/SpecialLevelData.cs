/*
 * Special level that adds a picture; its LevelType is set separately.
 */
using UnityEngine;

namespace TelneDor
{
    public class SpecialLevelData : LevelData
    {
        public Texture Picture;
    }
}
