/*
 * Loads a CSV catalog of SQL elements from an assembly into a lookup keyed by source full name and
 * flavor, and answers misses with a shared default item. A subclass of SqlElementsInfoBase
 * supplies the resource name and assembly, and Load hands them with a default EWI code to
 * SqlElementsInfoLoader. The loader skips the header row, then parses, validates and adds each
 * row. A row that fails validation or throws is logged and dropped, so one bad line never stops
 * the load. An optional JSON column becomes a DefaultMappingInfo tied to the row's element and
 * target classes.
 */
using System.Reflection;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.SqlElementsInfo
{
    /// <summary>
    /// Built by deserializing the optional JSON column. The loader then overwrites
    /// SourceElementClass and TargetElementClass from the CSV columns, so any JSON values for them
    /// are replaced. When the JSON omits them, the two mapping arrays keep their empty
    /// initializers, while AtomCommentsCopy stays null.
    /// </summary>
    public class DefaultMappingInfo
    {
        public string SourceElementClass { get; set; }
        public string TargetElementClass { get; set; }
        public PropertyMappingInfo[] PropertyMappings { get; set; } = [];
        public DefaultPropertyValue[] DefaultPropertyValues { get; set; } = [];
        public AtomCommentsCopy[] AtomCommentsCopy { get; set; }
    }
    public class AtomCommentsCopy
    {
        public string FromAtomField { get; set; }
        public string ToAtomText { get; set; }
    }

    public class PropertyMappingInfo
    {
        public string From { get; set; }
        public string To { get; set; }
    }

    public class DefaultPropertyValue
    {
        public string Name { get; set; }
    }

    public abstract class SqlElementsInfoBase
    {
        protected abstract string GetResourceFileName();
        protected abstract Assembly GetAssembly();

        protected SqlElementsInfoBase(ILogger logger)
        {
            Logger = logger;
        }

        protected ILogger Logger { get; }

        /// <summary>
        /// Each call reads and parses the resource again and returns a new SqlElementsInfoData.
        /// </summary>
        public SqlElementsInfoData Load(string defaultEwiCode)
        {
            return SqlElementsInfoLoader.Load(GetResourceFileName(), GetAssembly(), defaultEwiCode, Logger);
        }
    }

    public class SqlElementsInfoData : ISqlElementsInfoData
    {
        private readonly Dictionary<SqlElementsInfoItem.Key, SqlElementsInfoItem> data;
        /// <summary>
        /// One instance serves every failed lookup. It has an empty name, None category and flavor,
        /// NotDefined status, and the EWI code passed to the constructor.
        /// </summary>
        private readonly SqlElementsInfoItem defaultValue;

        public IEnumerable<SqlElementsInfoItem> GetAllElements()
        {
            return data.Values;
        }

        public SqlElementsInfoData(string defaultEwiCode)
        {
            data = new Dictionary<SqlElementsInfoItem.Key, SqlElementsInfoItem>();
            defaultValue = new SqlElementsInfoItem(
                string.Empty,
                SqlCategory.None,
                SqlFlavor.None,
                defaultEwiCode,
                SqlConversionStatus.NotDefined);
        }

        public int Count => data.Count;

        /// <summary>
        /// Dictionary.Add throws on a repeated name and flavor pair. Inside the loader that
        /// exception is caught and logged, so the first row is kept and later duplicates are
        /// dropped.
        /// </summary>
        public void AddSqlElementsInfoItem(SqlElementsInfoItem item)
        {
            data.Add(new SqlElementsInfoItem.Key(item.SourceFullName, item.Flavor), item);
        }

        /// <summary>
        /// Names are compared exactly and case-sensitively. A miss returns the shared default,
        /// which callers can spot by its NotDefined status.
        /// </summary>
        public SqlElementsInfoItem GetSqlElementsInfoItem(string sourceFullName, SqlFlavor sqlFlavor)
        {
            var key = new SqlElementsInfoItem.Key(sourceFullName, sqlFlavor);
            if (!data.TryGetValue(key, out var value))
            {
                return defaultValue;
            }

            return value;
        }

        public SqlElementsInfoItem DefaultValue()
        {
            return defaultValue;
        }
    }

    public class SqlElementsInfoItem
    {
        public SqlElementsInfoItem(
            string sourceFullName,
            SqlCategory category,
            SqlFlavor sqlFlavor,
            string ewi,
            SqlConversionStatus conversionStatus,
            string targetElement = null,
            DefaultMappingInfo defaultMapping = null
            )
        {
            SourceFullName = sourceFullName;
            Category = category;
            Flavor = sqlFlavor;
            Ewi = ewi;
            ConversionStatus = conversionStatus;
            TargetElement = targetElement;
            DefaultMapping = defaultMapping;
        }

        /// <summary>
        /// This name is only read when the item is added, so changing it later does not move the
        /// entry to a new key.
        /// </summary>
        public string SourceFullName { get; set; }
        public SqlCategory Category { get; }
        public string Ewi { get; }
        public SqlConversionStatus ConversionStatus { get; }
        public SqlFlavor Flavor { get; }
        public string TargetElement { get; }
        public DefaultMappingInfo DefaultMapping { get; }

        /// <summary>
        /// Value equality on name and flavor. The hash comes from the same two fields through a
        /// tuple, so equal keys land in the same dictionary bucket.
        /// </summary>
        public struct Key : IEquatable<Key>
        {
            private string sourceFullName;
            private SqlFlavor flavor;

            public Key(string sourceFullName, SqlFlavor flavor)
            {
                this.sourceFullName = sourceFullName;
                this.flavor = flavor;
            }

            public bool Equals(Key other)
            {
                return sourceFullName == other.sourceFullName && flavor == other.flavor;
            }

            public override int GetHashCode()
            {
                return (sourceFullName, flavor).GetHashCode();
            }
        }
    }

    public static class SqlElementsInfoLoader
    {
        // CSV columns indices
        private const int ElementColumnIndex = 0;
        private const int SourceFullNameColumnIndex = 1;
        private const int CategoryColumnIndex = 2;
        private const int FlavorColumnIndex = 3;
        private const int EwiColumnIndex = 4;
        private const int ConversionStatusColumnIndex = 5;
        private const int TargetElementNameColumnIndex = 6;
        /// <summary>
        /// Column 7 holds optional JSON and is used only when column 6, the target element, is also
        /// non-blank.
        /// </summary>
        private const int DefaultMappingOptionalColumnIndex = 7;

        public static SqlElementsInfoData Load(string resourceName, Assembly assembly, string defaultEwiCode, ILogger logger)
        {
            // Here I'm defining the default value for an item in the case we can't find
            // For example if we can search for a spark function and this item we aren't defined
            // it will return this value
            // can be customized using Default EWI property
            var result = new SqlElementsInfoData(defaultEwiCode);
            // Skip(1) drops the header row.
            foreach (var values in CsvFilesHelper.ReadAllLinesCSV(resourceName, assembly).Skip(1))
            {
                // Any exception from parsing, JSON or a duplicate key is confined to this row.
                try
                {
                    var current = Parse(values);
                    if (ValidateSqlElementsInfoItem(current))
                    {
                        result.AddSqlElementsInfoItem(current);
                    }
                    else
                    {
                        logger?.LogError("Not valid SqlElementsInfo entry '{line}'", string.Join(',', values));
                    }
                }
                catch (Exception e)
                {
                    logger?.LogError(e,
                        "Could not parse SqlElementsInfo entry '{line}'",
                        string.Join(',', values));
                }
            }

            return result;
        }

        /// <summary>
        /// Columns 1 to 5 are required, so a row with fewer than six values throws on indexing, and
        /// Load catches it. With exactly six values the target element is null.
        /// </summary>
        private static SqlElementsInfoItem Parse(IReadOnlyList<string> values)
        {
            var sourceFullName = values[SourceFullNameColumnIndex];
            var category = SqlCategoryUtils.Parse(values[CategoryColumnIndex]);
            var flavor = SqlFlavorUtils.Parse(values[FlavorColumnIndex]);
            var ewi = values[EwiColumnIndex];
            var conversionStatus = SqlConversionStatusUtils.Parse(values[ConversionStatusColumnIndex]);
            var defaultMapping = LoadDefaultMappingSpecIfExists(values);
            var targetElement = values.Count > TargetElementNameColumnIndex ? values[TargetElementNameColumnIndex] : null;
            return new SqlElementsInfoItem(
                sourceFullName,
                category,
                flavor,
                ewi,
                conversionStatus,
                targetElement,
                defaultMapping
            );
        }

        private static DefaultMappingInfo LoadDefaultMappingSpecIfExists(IReadOnlyList<string> values)
        {
            // Both the JSON and the target column must be non-blank. An eight-column row with a
            // blank column 6 gets no mapping, even if column 7 holds JSON. Count above 7 already
            // guarantees that index 6 exists.
            if (values.Count > DefaultMappingOptionalColumnIndex
                && !string.IsNullOrWhiteSpace(values[DefaultMappingOptionalColumnIndex])
                && !string.IsNullOrWhiteSpace(values[TargetElementNameColumnIndex])
            )
            {
                // Malformed JSON throws here, and Load logs it and skips the row.
                var defaultMapping = JsonSerializer.Deserialize<DefaultMappingInfo>(values[DefaultMappingOptionalColumnIndex]);
                defaultMapping.SourceElementClass = values[ElementColumnIndex];
                defaultMapping.TargetElementClass = values[TargetElementNameColumnIndex];
                return defaultMapping;
            }

            return null;
        }

        /// <summary>
        /// Rows with a blank source name or a NotDefined status are rejected, so no stored item can
        /// look like the default value.
        /// </summary>
        private static bool ValidateSqlElementsInfoItem(SqlElementsInfoItem item)
        {
            if (string.IsNullOrWhiteSpace(item.SourceFullName))
            {
                return false;
            }

            if (item.ConversionStatus == SqlConversionStatus.NotDefined)
            {
                return false;
            }

            return true;
        }
    }
}
