/*
 * Rows are kept in file order in a list, and Init builds the id index that the indexer reads, so
 * before Init no id is found.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GameConfig
{
    public class ConfigRow
    {
        public int id;
    }

    /// <summary>
    /// Rows found by id (null when absent) and enumerated in file order.
    /// </summary>
    [JsonObject]
    public class ConfigTable<T> : Config, IEnumerable<T> where T : ConfigRow
    {
        public List<T> rows = new List<T>();

        Dictionary<int, T> byId = new Dictionary<int, T>();

        public override void Init()
        {
            // When ids repeat, the later row replaces the earlier in the index, while rows keeps
            // both.
            foreach (var row in rows)
                byId[row.id] = row;
        }

        public T this[int id] => byId.TryGetValue(id, out var row) ? row : null;

        public int Count => rows.Count;

        public IEnumerator<T> GetEnumerator() => rows.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
