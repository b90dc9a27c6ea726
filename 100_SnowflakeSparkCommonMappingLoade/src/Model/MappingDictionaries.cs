/*
 * Keeps four separate mapping tables for fields, packages, types and functions, all created empty.
 * They can be queried together by source name or flattened into one table.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;

namespace Snowflake.SparkCommon.MappingLoader.Model
{
    public class MappingDictionaries : IMappingDictionaries
    {
        public MappingDictionaries()
        {
            FieldMaps = new Mappings();
            PackageMaps = new Mappings();
            TypeMaps = new Mappings();
            FunctionMaps = new Mappings();
        }

        public IMappings FieldMaps { get; }

        public IMappings PackageMaps { get; }

        public IMappings TypeMaps { get; }

        public IMappings FunctionMaps { get; }

        /// <summary>
        /// Checks the tables in this order: field, package, type, function. A name present in any
        /// one of them counts.
        /// </summary>
        public bool ContainsMapping(string sourceName)
        {
            return FieldMaps.ContainsMapping(sourceName) ||
                   PackageMaps.ContainsMapping(sourceName) ||
                   TypeMaps.ContainsMapping(sourceName) ||
                   FunctionMaps.ContainsMapping(sourceName);
        }

        public IMappings GetAllMaps()
        {
            return MergeMappings(FieldMaps, PackageMaps, TypeMaps, FunctionMaps);
        }

        /// <summary>
        /// When the same key appears in more than one table, the first one passed wins, so field
        /// entries take precedence over package, type and function entries. The result holds the
        /// same list instances as the source tables, so adding to a list through the merged table
        /// also changes the original table.
        /// </summary>
        private IMappings MergeMappings(params IMappings[] dictionaries)
        {
            Mappings result = new Mappings();
            foreach (IMappings mappings in dictionaries)
            {
                foreach (KeyValuePair<string, IList<IMapping>> item in mappings)
                {
                    if (!result.ContainsKey(item.Key))
                    {
                        result.Add(item);
                    }
                }
            }

            return result;
        }
    }
}
