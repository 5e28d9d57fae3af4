// Stands in for the remote config server: it holds the values that the server sent, by key.
using System.Collections.Generic;

public class RemoteConfig
{
    public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

    public T Get<T>(string key, T defaultValue)
    {
        return Values.TryGetValue(key, out var value) ? (T)value : defaultValue;
    }
}
