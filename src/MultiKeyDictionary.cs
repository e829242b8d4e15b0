/*
 * Two-level dictionary in which an outer key selects an inner dictionary from T2 to T3.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    /// <summary>
    /// Reading a missing outer key adds an empty inner dictionary and returns it, so d[a][b] = c
    /// works with no setup, but every read of a new key grows the outer map.
    /// </summary>
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!ContainsKey(key))
            {
                Add(key, new Dictionary<T2, T3>());
            }
            Dictionary<T2, T3> tmp;
            TryGetValue(key, out tmp);

            return tmp;
        }
    }

    /// <summary>
    /// Returns false when the outer key is missing, and unlike the indexer it does not add it.
    /// </summary>
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> tmp;
        TryGetValue(key1, out tmp);

        if (tmp == null)
        {
            return false;
        }
        return tmp.ContainsKey(key2);
    }
}
