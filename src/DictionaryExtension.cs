using System.Collections.Generic;

public static class DictionaryExtension
{
    /// <summary>
    /// The value under the key, or the type's default when the key is absent.
    /// </summary>
    public static TValue TryGet<TKey, TValue>(this Dictionary<TKey, TValue> dic, TKey key)
    {
        TValue value;
        dic.TryGetValue(key, out value);
        return value;
    }

    /// <summary>
    /// Adds the pair, or overwrites the value when the key is already there.
    /// </summary>
    public static void AddData<TKey, TValue>(this Dictionary<TKey, TValue> dic, TKey key, TValue value)
    {
        dic[key] = value;
    }

    /// <summary>
    /// Removes the key when present; does nothing otherwise.
    /// </summary>
    public static void RemoveKey<TKey, TValue>(this Dictionary<TKey, TValue> dic, TKey key)
    {
        dic.Remove(key);
    }
}
