using System;

namespace Snowflake.SnowConvert.EtlToDbt.Models
{
    /// <summary>
    /// Defaults describe a delimited file with header row and comma separator.
    /// </summary>
    public class SsisFlatFileDestinationTransformation : TargetTransformation
    {
        /// <summary>
        /// Compared case-insensitively with ConnectionManagerCreationName in HasBoundLandStage.
        /// </summary>
        private const string FlatFileCreationName = "FLATFILE";

        public string PackageName { get; set; } = string.Empty;

        public bool IsConnectionManagerResolved { get; set; } = true;

        public bool HasConnectionManagerObjectData { get; set; }

        public string ConnectionManagerCreationName { get; set; } = string.Empty;

        public string Format { get; set; } = "Delimited";

        public bool ColumnNamesInFirstDataRow { get; set; } = true;

        public string FieldDelimiter { get; set; } = ",";

        /// <summary>
        /// True when the destination is bound to a resolved Flat File connection manager
        /// carrying object data and using the delimited format.
        /// </summary>
        internal bool HasBoundLandStage =>
            IsConnectionManagerResolved &&
            HasConnectionManagerObjectData &&
            string.Equals(ConnectionManagerCreationName, FlatFileCreationName, StringComparison.OrdinalIgnoreCase) &&
            string.Equals(Format, "Delimited", StringComparison.OrdinalIgnoreCase);

        /// <summary>Overwrite destination file (True = overwrite every run,
        /// False = append).</summary>
        public bool Overwrite { get; set; }

        /// <summary>
        /// Record-delimiter escape sequence; <c>null</c> means the property was absent.
        /// </summary>
        public string? RecordDelimiter { get; set; }

        /// <summary>
        /// Text-qualifier character; <c>null</c> means the property was absent.
        /// </summary>
        public string? FieldOptionallyEnclosedBy { get; set; }
    }
}
