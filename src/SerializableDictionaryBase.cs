using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable]
public abstract class SerializableDictionaryBase<TKey, TValue, TValueStorage> :
    Dictionary<TKey, TValue>, IDictionary, ISerializationCallbackReceiver
{
    // the implementation of a serialization-enabled dictionary contains
    // serialized copies of the keys and values, set up in OnBeforeSerialize,
    // consumed in OnAfterDeserialize and not used at other times.

    [SerializeField]
    private TKey[] m_keys;

    [SerializeField]
    private TValueStorage[] m_values;

    public SerializableDictionaryBase() { }
    public SerializableDictionaryBase(IDictionary<TKey, TValue> dict) : base(dict) { }
    protected SerializableDictionaryBase(SerializationInfo info, StreamingContext context) : base(info, context) { }

    /// <summary>
    /// Copies entries into parallel arrays before Unity writes them, so m_keys[i] pairs with
    /// m_values[i] in enumeration order.
    /// </summary>
    public void OnBeforeSerialize()
    {
        int n = Count;
        m_keys = new TKey[n];
        m_values = new TValueStorage[n];

        int i = 0;
        using (var enumerator = GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var kvp = enumerator.Current;
                m_keys[i] = kvp.Key;
                SetValue(m_values, i, kvp.Value);
                ++i;
            }
        }
    }

    public void OnAfterDeserialize()
    {
        // We don't have to take stored m_hashCodes in to account, since they
        // were calculated by the same string.GetHashCode function.
        Clear();
        int n = m_keys.Length;
        // Uses the indexer, so a repeated key keeps the last value instead of throwing. Entries
        // already present are cleared first.
        for (int i = 0; i < n; ++i)
            this[m_keys[i]] = GetValue(m_values, i);

        // Once the arrays are dropped, live data exists only in the dictionary.
        m_keys = null;
        m_values = null;
    }

    protected abstract TValue GetValue(TValueStorage[] storage, int i);
    protected abstract void SetValue(TValueStorage[] storage, int i, TValue value);
}
