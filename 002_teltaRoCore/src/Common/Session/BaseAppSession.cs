using System.Collections.Generic;

namespace teltaRo.Core.Common.Session;

/// <summary>
/// Holds values like Authentication Token across multiple UI Layers
/// </summary>
public class BaseAppSession : IAppSession
{
   
    private static IAppSession _session = new BaseAppSession();
    private Dictionary<string, object> _storage = new Dictionary<string, object>();

    private BaseAppSession()
    {

    }

    public static IAppSession Current
    {
        get { return _session; }
    }

    /// <summary>
    /// Retreive a stored object. Returns null if not found.
    /// </summary>
    /// <typeparam name="T">The type to retreive</typeparam>
    /// <param name="key">The key to use.</param>
    /// <returns>The stored object</returns>
    public T Get<T>(string key)
    {
        T result = default(T);
        object o = null;

        if (_storage.TryGetValue(key, out o))
        {
            return (T)o;
        }
        return result;
    }

    /// <summary>
    /// Store an object
    /// </summary>
    /// <param name="key">The key</param>
    /// <param name="o">The object to store. If null, removes any value found at the same key.</param>
    public void Add(string key, object o)
    {
        if (o == null)
        {
            _storage.Remove(key);
            return;
        }
        _storage[key] = o;
    }

    /// <summary>
    /// Remove the value at the specified key
    /// </summary>
    /// <param name="key">The key to use.</param>
    public void Remove(string key)
    {
        Add(key, null);
    }

    /// <summary>
    /// Empty all values.
    /// </summary>
    public void Clear()
    {
        _storage.Clear();
    }  
}
