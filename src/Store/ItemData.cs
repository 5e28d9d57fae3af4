/*
 * Item asset identified by UniqueId, the key that inventory lookups match.
 */
using UnityEngine;

public class ItemData : ScriptableObject
{
    public string UniqueId;
}
