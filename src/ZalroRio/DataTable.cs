/*
 * Generic serializable list of rows in the ZalroRio namespace, with lookup by id and a virtual
 * name that subclasses can override. It matches GameDataTableBody but has no JSON export.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZalroRio
{
    [System.Serializable]
    public class DataTable<T> where T : BaseData
    {
        [SerializeField] public List<T> entries;

        public DataTable()
        {
            if (entries == null)
            {
                entries = new List<T>();
            }
        }

        public BaseData Find(int id)
        {
            // Returns the first row with a matching id, or null when none matches. Any duplicates
            // after that row are never reached.
            foreach (T entry in entries)
            {
                if (entry.Id == id)
                {
                    return entry;
                }
            }

            return null;
        }

        public virtual string GetName()
        {
            return string.Empty;
        }
    }
}
