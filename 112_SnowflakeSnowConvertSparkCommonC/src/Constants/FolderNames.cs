/*
 * Folder names for output, logs, reports, SQL and assets, plus two families of timestamped working
 * folders that share one naming shape under different prefixes. Each family offers three matching
 * forms: a format string that builds a name from a date-time, a ? wildcard pattern for directory
 * searches, and a compiled regex for checking names.
 */
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Constants
{
    public static class FolderNames
    {
        public const string OutputFolderName = "Output";
        public const string SnowparkConnectOutputFolderName = "Connect_Output";
        public const string LogsFolderName = "Logs";
        public const string ReportsFolderName = "Reports";
        public const string SqlFolderName = "Sql";
        public const string AssetsFolderName = "Assets";

        public static class DbcWorkingFolderName
        {
            public const string Prefix = "snowconvert_temp";
            public const string TimestampFormat = "yyyy-MM-dd_HH-mm-ss";
            /// <summary>
            /// Expands to the prefix, an underscore and ????-??-??_??-??-??, with one ? for each
            /// character that TimestampFormat writes.
            /// </summary>
            public static readonly string DirectorySearchPattern = $"{Prefix}_{new string('?', 4)}-{new string('?', 2)}-{new string('?', 2)}_{new string('?', 2)}-{new string('?', 2)}-{new string('?', 2)}";
            /// <summary>
            /// Doubled braces emit literal braces, giving prefix_{0:yyyy-MM-dd_HH-mm-ss} for use
            /// with string.Format and a DateTime.
            /// </summary>
            public static readonly string StringFormat = $"{Prefix}_{{0:{TimestampFormat}}}";
            /// <summary>
            /// Unanchored, so it also matches names that merely contain the prefix and timestamp.
            /// </summary>
            public static readonly Regex Regex = new Regex($"{Prefix}_\\d\\d\\d\\d-\\d\\d-\\d\\d_\\d\\d-\\d\\d-\\d\\d", RegexOptions.Compiled);
        }

        public static class ConvertedNotebooksWorkingFolderName
        {
            public const string Prefix = "SMA_ConvertedNotebooks";
            public const string TimestampFormat = "yyyy-MM-dd_HH-mm-ss";
            public static readonly string DirectorySearchPattern = $"{Prefix}_{new string('?', 4)}-{new string('?', 2)}-{new string('?', 2)}_{new string('?', 2)}-{new string('?', 2)}-{new string('?', 2)}";
            public static readonly string StringFormat = $"{Prefix}_{{0:{TimestampFormat}}}";
            public static readonly Regex Regex = new Regex($"{Prefix}_\\d\\d\\d\\d-\\d\\d-\\d\\d_\\d\\d-\\d\\d-\\d\\d", RegexOptions.Compiled);
        }

        public static class AssessmentModel
        {
            public const string InventoriesFolderName = "Inventories";
        }

        public static class GenericScanner
        {
            public const string ToolFolderName = "GenericScanner";
            public const string OutputFolderName = "GenericScannerOutput";
        }
    }
}
