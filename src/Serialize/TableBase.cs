using System;
using System.Collections.Generic;

namespace Serialize
{
    /// <summary>
    /// Dictionary kept as a list of pairs, since the serializer stores the list and not the
    /// dictionary. The dictionary is rebuilt from the list by Apply; until then GetTable gives null.
    /// </summary>
    [System.Serializable]
    public class TableBase<TKey, TValue, TPair> where TPair : KeyAndValue<TKey, TValue>, new()
    {
        public List<TPair> list = new List<TPair>();
        [NonSerialized]
        private Dictionary<TKey, TValue> table;

        public Dictionary<TKey, TValue> GetTable()
        {
            return table;
        }

        public void Apply()
        {
            table = new Dictionary<TKey, TValue>();
            foreach (TPair pair in list)
            {
                table[pair.Key] = pair.Value;
            }
        }

        public void SetValue(TKey key, TValue value)
        {
            if (table == null)
            {
                Apply();
            }
            table[key] = value;

            TPair pair = list.Find(p => EqualityComparer<TKey>.Default.Equals(p.Key, key));
            if (pair == null)
            {
                pair = new TPair();
                pair.Key = key;
                list.Add(pair);
            }
            pair.Value = value;
        }
    }
}
