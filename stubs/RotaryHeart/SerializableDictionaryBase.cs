// Stand-in for RotaryHeart's SerializableDictionary asset: a dictionary that Unity can serialize.
// Here it is a plain dictionary, nothing more.
using System;
using System.Collections.Generic;

namespace RotaryHeart.Lib.SerializableDictionary
{
    [Serializable]
    public class SerializableDictionaryBase<TKey, TValue> : Dictionary<TKey, TValue> { }
}
