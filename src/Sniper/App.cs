/*
 * Boot component for the game's global state. On Awake it copies its serialized regions and items
 * into a new UserData and creates the Facebook service, the network user and the remote config,
 * all kept in statics. IsValid follows whether the component is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using TelneDor;
using TelneDor.Services.SocialNetworking;

public class App : MonoBehaviour
{
    [SerializeField] private List<RegionData> _regions;
    [SerializeField] private List<ItemData> _items;
    [SerializeField] private MenuMusic _menuMusic;

    public static UserData User { get; private set; }
    public static ISocialNetwork Facebook { get; private set; }
    public static NetworkUser NetworkUser { get; private set; }
    public static MenuMusic MenuMusic { get; private set; }
    public static bool IsValid { get; private set; }

    /// <summary>
    /// Needs User.Regions.Selected to be set first, or the getter dereferences null.
    /// </summary>
    public static LevelData SelectedLevel
    {
        get { return User.Regions.Selected.SelectedLevel; }
    }

    private void Awake()
    {
        // Each Awake replaces every static, so a second boot drops the earlier user data and
        // config values.
        User = new UserData();
        User.Regions.AddRange(_regions);
        User.Inventory.AddRange(_items);
        Facebook = new FacebookService();
        NetworkUser = new NetworkUser();
        Services.RemoteConfig = new RemoteConfig();
        MenuMusic = _menuMusic;
    }

    private void OnEnable()
    {
        IsValid = true;
    }

    private void OnDisable()
    {
        IsValid = false;
    }
}
