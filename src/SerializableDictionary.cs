using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
/// <summary>
/// The non-generic name lets subclasses write SerializableDictionary.Storage&lt;T&gt;.
/// </summary>
public static class SerializableDictionary
{
	/// <summary>
	/// Default implementation of the serializable storage, which is
	/// just a wrapper for some data.
	/// </summary>
	public class Storage<T>: SerializableDictionaryBase.Storage
	{
		/// <summary>
		/// Public so Unity serializes the wrapped value.
		/// </summary>
		public T data;
	}
}

/// <summary>
/// You can add class declaration as that:
/// 
/// <code>
/// [@Serializable]
/// public class StringIntDictionary : SerializableDictionary<string, int> { }
/// </code>
/// </summary>
public class SerializableDictionary<TKey, TValue> : SerializableDictionaryBase<TKey, TValue, TValue>
{
    public SerializableDictionary() { }
    public SerializableDictionary(IDictionary<TKey, TValue> dict) : base(dict) { }

    protected SerializableDictionary(SerializationInfo info, StreamingContext context) : base(info, context) { }

    /// <summary>
    /// The storage array is the value array itself when the value type serializes directly.
    /// </summary>
    protected override TValue GetValue(TValue[] storage, int i)
    {
        return storage[i];
    }

    protected override void SetValue(TValue[] storage, int i, TValue value)
    {
        storage[i] = value;
    }
}




/// <summary>
/// You can add class declaration as that:
/// 
/// <code>
/// // Storage should be a valid to serialize by Unity.
/// [@Serializable]
/// public class StringIntStorage : SerializableDictionary.Storage<int> { }
/// 
/// [@Serializable]
/// public class StringIntDictionary : SerializableDictionary<string, int, StringIntStorage> { }
/// </code>
/// </summary>
public class SerializableDictionary<TKey, TValue, TValueStorage> : SerializableDictionaryBase<TKey, TValue, TValueStorage>
    where TValueStorage: SerializableDictionary.Storage<TValue>, new() {
    public SerializableDictionary() { }
    public SerializableDictionary(IDictionary<TKey, TValue> dict) : base(dict) { }

    protected SerializableDictionary(SerializationInfo info, StreamingContext context) : base(info, context) { }

    protected override TValue GetValue(TValueStorage[] storage, int i)
    {
        return storage[i].data;
    }

    protected override void SetValue(TValueStorage[] storage, int i, TValue value)
    {
        // A new wrapper is needed because OnBeforeSerialize hands over a freshly allocated array
        // of nulls.
        storage[i] = new TValueStorage();
        storage[i].data = value;
    }
}

public abstract class SerializableDictionaryBase
{
    public abstract class Storage { }

    /// <summary>
    /// Re-exposes the base constructors, including the SerializationInfo one used for runtime
    /// deserialization.
    /// </summary>
    protected class Dictionary<TKey, TValue> : System.Collections.Generic.Dictionary<TKey, TValue>
    {
        public Dictionary() { }
        public Dictionary(IDictionary<TKey, TValue> dict) : base(dict) { }
        public Dictionary(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
