namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment
{
    /// <summary>
    /// Interface for classes that represent items in the api usage inventory file.
    /// </summary>
    public interface IApiUsagesInventoryItem : IApiInventoryItem
    {
        /// <summary>
        /// Gets or sets whether an API, built-in, or other element is supported.
        /// </summary>
        /// <example>True</example>
        public string Supported { get; init; }

        /// <summary>
        /// Gets or sets whether this item is supported by SnowConvert.
        /// </summary>
        /// <example>True</example>
        public string IsScosSupported { get; init; }

        /// <summary>
        /// Gets or sets whether this item is supported by the migration tool.
        /// </summary>
        /// <example>True</example>
        public string IsScosToolSupported { get; init; }

        /// <summary>
        /// Gets or sets the version of Snowpark that the API or functionality belongs to.
        /// </summary>
        public string SnowparkVersion { get; init; }
    }
}
