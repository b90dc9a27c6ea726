/*
 * One dependency found in an artifact, stored as a CSV record whose columns are fixed by Index
 * attributes from 2 to 13. Columns 0 and 1 are left for the execution and file identifiers that
 * ArtifactDependencyRow carries. The constructor fills only the name, type, arguments, status,
 * locations and success flag; the indirect and parent columns stay null or zero until set.
 */
using CsvHelper.Configuration.Attributes;
using Snowflake.SnowConvert.SparkCommon.Contracts.ArtifactsDependency;
using Snowflake.SnowConvert.SparkCommon.Contracts.CsvManager.TypeConversion;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.ArtifactDependencyInventory
{
    public class ArtifactDependency
    {
        public ArtifactDependency(string dependency,
            DependencyType type,
            Dictionary<string, string> arguments,
            DependencyStatus statusDetail,
            IEnumerable<Location> location,
            bool success)
        {
            Dependency = dependency;
            Type = type;
            Arguments = arguments;
            StatusDetail = statusDetail;
            Location = location;
            Success = success;
        }
        [Index(2)]
        public string Dependency { get; set; }

        [Index(3)]
        public DependencyType Type { get; set; }

        [TypeConverter(typeof(DictionaryConverter<string>))]
        [Index(6)]
        public Dictionary<string, string> Arguments { get; set; }

        /// <summary>
        /// Column order comes from Index, not from declaration order: Success is written in column
        /// 4, before StatusDetail in column 5.
        /// </summary>
        [Index(4)]
        public bool Success { get; set; }

        [Index(5)]
        public DependencyStatus StatusDetail { get; set; }

        [TypeConverter(typeof(DictionaryConverter<string>))]
        [Index(7)]
        public IEnumerable<Location> Location { get; set; }

        [Index(8)]
        public string IndirectDependencies { get; set; }

        [Index(9)]
        public int TotalIndirectDependencies { get; set; }

        [Index(10)]
        public string DirectParents { get; set; }
        
        [Index(11)]
        public int TotalDirectParents { get; set; }
        
        [Index(12)]
        public string IndirectParents { get; set; }

        [Index(13)]
        public int TotalIndirectParents { get; set; }
    }
}
