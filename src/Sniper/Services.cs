/// <summary>
/// Global slot for the RemoteConfig, which each App Awake replaces.
/// </summary>
public static class Services
{
    public static RemoteConfig RemoteConfig { get; set; }
}
