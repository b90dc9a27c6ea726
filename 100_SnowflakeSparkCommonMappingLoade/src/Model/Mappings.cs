/*
 * Provides a string-keyed dictionary in which each source name maps to a list of mapping entries.
 * Entries are added through AddMapping, which creates the list on first use. Lookups return either
 * the first entry or the entry whose source parameter types match exactly. The dictionary members
 * pass through to the inner Dictionary, except that ContainsKey and TryGetValue treat a null key
 * as absent.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;

namespace Snowflake.SparkCommon.MappingLoader.Model
{
    [ExcludeFromCodeCoverage]
    public class Mappings : IMappings
    {
        /// <summary>
        /// Uses the default string comparer, so keys are case-sensitive and "Foo" and "foo" are
        /// separate entries.
        /// </summary>
        private readonly IDictionary<string, IList<IMapping>> mappings = new Dictionary<string, IList<IMapping>>();

        public ICollection<string> Keys => mappings.Keys;

        public ICollection<IList<IMapping>> Values => mappings.Values;

        public int Count => mappings.Count;

        public bool IsReadOnly => mappings.IsReadOnly;

        public IList<IMapping> this[string key]
        {
            get => mappings[key];
            set => mappings[key] = value;
        }

        public bool ContainsMapping(string sourceName)
        {
            return ContainsKey(sourceName);
        }

        public void AddMapping(string sourceFullName, string targetFullName)
        {
            IMapping mapping = new Mapping(sourceFullName, targetFullName);
            AddMapping(sourceFullName, mapping);
        }

        public void AddMapping(string sourceFullName, string targetFullName, string[] sourceParameterTypes, string[] targetParameterTypes)
        {
            IMapping mapping = new Mapping(sourceFullName, targetFullName, sourceParameterTypes, targetParameterTypes);
            AddMapping(sourceFullName, mapping);
        }

        /// <summary>
        /// Appends to the existing list instead of replacing it, so calling it twice for one source
        /// name keeps both entries, in the order they were added.
        /// </summary>
        private void AddMapping(string sourceFullName, IMapping mapping)
        {
            IList<IMapping> mappingList;
            if (!TryGetValue(sourceFullName, out mappingList))
            {
                mappingList = new List<IMapping>();
                mappings[sourceFullName] = mappingList;
            }

            mappingList.Add(mapping);
        }

        /// <summary>
        /// Returns the earliest added entry for the name. Returns null for a null or unknown name.
        /// The list must not be empty, which the private AddMapping guarantees for the lists it
        /// creates.
        /// </summary>
        public IMapping GetMappingValue(string sourceName)
        {
            if (TryGetValue(sourceName, out var mappingList))
            {
                return mappingList.First();
            }

            return null;
        }

        /// <summary>
        /// Null parameter types fall back to the first entry. Otherwise the types must match
        /// element by element in order, so ["int","string"] does not match ["string","int"].
        /// Entries added without parameters never match, and the result is null if nothing matches.
        /// </summary>
        public IMapping GetMappingValue(string sourceName, string[] sourceParameterTypes)
        {
            if (sourceParameterTypes is null)
            {
                return GetMappingValue(sourceName);
            }

            TryGetValue(sourceName, out var mappingList);
            return mappingList?.FirstOrDefault(x => x.SourceParameters != null && x.SourceParameters.SequenceEqual(sourceParameterTypes));
        }

        /// <summary>
        /// Keys that already exist keep their current list. The incoming list for that key is
        /// skipped, not merged.
        /// </summary>
        public void AddRange(IMappings range)
        {
            foreach (var item in range)
            {
                if (!mappings.ContainsKey(item.Key))
                {
                    Add(item);
                }
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key, unlike AddMapping, which
        /// appends.
        /// </summary>
        public void Add(string key, IList<IMapping> value)
        {
            mappings.Add(key, value);
        }

        /// <summary>
        /// The null check returns false here, where Dictionary.ContainsKey would throw on a null
        /// key.
        /// </summary>
        public bool ContainsKey(string key)
        {
            return key is not null && mappings.ContainsKey(key);
        }

        public bool Remove(string key)
        {
            return mappings.Remove(key);
        }

        /// <summary>
        /// The null guard lets the AddMapping and GetMappingValue lookups accept a null name
        /// without throwing.
        /// </summary>
        public bool TryGetValue(string key, out IList<IMapping> value)
        {
            if (key == null)
            {
                value = null;
                return false;
            }

            return mappings.TryGetValue(key, out value);
        }

        public void Add(KeyValuePair<string, IList<IMapping>> item)
        {
            mappings.Add(item);
        }

        public void Clear()
        {
            mappings.Clear();
        }

        public bool Contains(KeyValuePair<string, IList<IMapping>> item)
        {
            return mappings.Contains(item);
        }

        public void CopyTo(KeyValuePair<string, IList<IMapping>>[] array, int arrayIndex)
        {
            mappings.CopyTo(array, arrayIndex);
        }

        public bool Remove(KeyValuePair<string, IList<IMapping>> item)
        {
            return mappings.Remove(item);
        }

        public IEnumerator<KeyValuePair<string, IList<IMapping>>> GetEnumerator()
        {
            return mappings.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)mappings).GetEnumerator();
        }
    }
}
