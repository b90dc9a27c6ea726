namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment
{
    /// <summary>
    /// Adds automation, mapping, tool-version and technology columns to a usage item. All are
    /// init-only, so they are fixed once the item is created. Automated is text, such as an error
    /// code, rather than a flag.
    /// </summary>
    public interface IApiInventoryItem : IUsagesInventoryItem
    {
        /// <summary>
        /// Gets or sets whether the item is automated by the tool.
        /// </summary>
        /// <example>SC-ERROR-0001</example>
        public string Automated { get; init; }

        /// <summary>
        /// Gets or sets the mapping status of the usage inventory item.
        /// </summary>
        /// <example>MappingImplemented</example>
        public MappingStatusKind MappingStatus { get; init; }

        /// <summary>
        /// Gets or sets the version of the migration tool that the item applies to.
        /// </summary>
        public string SnowConvertCoreVersion { get; init; }

        /// <summary>
        /// Gets or sets the technology of the usage
        /// </summary>
        public string Technology { get; init; }
    }
}
