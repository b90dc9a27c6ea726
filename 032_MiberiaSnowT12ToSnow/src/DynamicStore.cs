/*
 * Keeps dynamic values by string key, returning null for an absent key and adding or overwriting
 * on assignment; Clear drops every entry.
 */
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow;

public class DynamicStore
{
    private readonly Dictionary<string, dynamic> data = new();

    //Indexer
    public dynamic this[string key]
    {
        get => data.ContainsKey(key) ? data[key] : null;
        set
        {
            if (data.ContainsKey(key))
            {
                data[key] = value;
            }
            else
            {
                data.Add(key, value);
            }
        }
    }

    public void Clear()
    {
        data.Clear();
    }
}
