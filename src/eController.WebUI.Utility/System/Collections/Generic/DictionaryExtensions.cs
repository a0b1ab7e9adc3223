namespace System.Collections.Generic;

/// <summary>
/// Provides extension methods for IDictionary interface for simplified item retrieval or addition.
/// </summary>
/// <remarks>
/// This class offers two main methods:
/// - GetOrAdd: Retrieves value by key, adds if missing with default initialization.
/// - GetOrAdd with factory: Retrieves value by key, adds if missing using custom factory function.
///
/// These methods help avoid redundant code when accessing dictionary values.
/// </remarks>
internal static class DictionaryExtensions
{
    /// <summary>
    /// Retrieves value from dictionary by key; if not found, adds new value with default initialization.
    /// </summary>
    /// <typeparam name="TKey">Type of dictionary key.</typeparam>
    /// <typeparam name="TValue">Type of dictionary value, must have parameterless constructor.</typeparam>
    /// <param name="dict">The dictionary instance (IDictionary).</param>
    /// <param name="key">Target key.</param>
    /// <returns>Existing or newly created value.</returns>
    /// <example>
    /// <code>
    /// var dict = new Dictionary<string, int>();
    /// int value = dict.GetOrAdd("key"); // Returns existing value or new int (0) if not found.
    /// </code>
    /// </example>
    public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key) where TValue : new()
    {
        // Lookup and add are separate calls, not one atomic step, so a shared dictionary needs
        // outside locking. A null key makes Dictionary throw.
        if (!dict.TryGetValue(key, out var value))
            dict.Add(key, value = new());
        return value;
    }

    /// <summary>
    /// Retrieves value from dictionary by key; if not found, adds new value using provided factory function.
    /// </summary>
    /// <typeparam name="TKey">Type of dictionary key.</typeparam>
    /// <typeparam name="TValue">Type of dictionary value.</typeparam>
    /// <param name="dict">The dictionary instance (IDictionary).</param>
    /// <param name="key">Target key.</param>
    /// <param name="valueFactory">Factory function to create new value when key is missing.</param>
    /// <returns>Existing or newly created value via factory function.</returns>
    /// <example>
    /// <code>
    /// var dict = new Dictionary<string, int>();
    /// int value = dict.GetOrAdd("key", () => 42); // Returns existing value or new int (42) if not found.
    /// </code>
    /// </example>
    public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, Func<TValue> valueFactory)
    {
        // The factory runs only for a missing key. If it throws, nothing is added. If it adds the
        // same key itself, the following Add throws on the duplicate.
        if (!dict.TryGetValue(key, out var value))
            dict.Add(key, value = valueFactory());
        return value;
    }
}
