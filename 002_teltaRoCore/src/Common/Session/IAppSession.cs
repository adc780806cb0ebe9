namespace teltaRo.Core.Common.Session;

public interface IAppSession
{
    /// <summary>
    /// Retrieve a stored object. Returns null if not found.
    /// </summary>
    /// <typeparam name="T">The type to retrieve</typeparam>
    /// <param name="key">The key to use.</param>
    /// <returns>The stored object</returns>
    T Get<T>(string key);

    /// <summary>
    /// Store an object
    /// </summary>
    /// <param name="key">The key</param>
    /// <param name="o">The object to store. If null, removes any value found at the same key.</param>
    void Add(string key, object o);

    /// <summary>
    /// Remove the value at the specified key
    /// </summary>
    /// <param name="key">The key to use.</param>
    void Remove(string key);

    /// <summary>
    /// Empty all values.
    /// </summary>
    void Clear();
}
