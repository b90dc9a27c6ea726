/*
 * Collects the names used when inventory results are written or read: three inventory base names,
 * companion names ending in .pam, .json or .csv, a timestamp pattern and a few bare labels.
 * Constants built with interpolation follow their base constant automatically. The remaining names
 * are independent literals that must be kept in step by hand.
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports.InventoryProcessor
{
    public static class SparkQualificationResultProcessorConstants
    {
        public const string ImportUsagesInventory = "ImportUsagesInventory";
        /// <summary>
        /// Composed at compile time from ImportUsagesInventory, giving "ImportUsagesInventory.pam";
        /// renaming the base constant renames this name and its .json companion together.
        /// </summary>
        public const string ImportUsagesInventoryFileName = $"{ImportUsagesInventory}.pam";
        public const string ImportUsagesInventoryJsonFileName = $"{ImportUsagesInventory}.json";
        public const string SparkUsagesInventory = "SparkUsagesInventory";
        public const string SparkUsagesInventoryFileName = $"{SparkUsagesInventory}.pam";
        public const string PreConversionAssessmentInventory = "PreConversionAssessmentInventory";
        public const string PreConversionAssessmentInventoryFileName = $"{PreConversionAssessmentInventory}.pam";
        public const string PreConversionAssessmentInventoryJsonFileName = $"{PreConversionAssessmentInventory}.json";
        /// <summary>
        /// Hours use the 24-hour HH specifier and the time parts are joined by hyphens, so the
        /// formatted text contains no colons.
        /// </summary>
        public const string DateFormat = "yyyy-MM-dd HH-mm-ss";
        public const string GenericScannerProcessor = "GenericScanner";
        public const string WordCountsFileName = "word_counts.pam";
        public const string WordCountsJsonFileName = "word_counts.json";
        public const string FilesFileName = "files.pam";
        public const string FilesJsonFileName = "files.json";
        public const string LineCountsFileName = "line_counts.pam";
        public const string LineCountsJsonFileName = "line_counts.json";
        public const string Logs = "Logs";
        public const string ExecutionInfoFileName = "ExecutionInfo.pam";
        public const string ExecutionInfoJsonFileName = "ExecutionInfo.json";
        public const string IssuesCsvFileName = "Issues.csv";
        public const string IssuesJsonFileName = "Issues.json";
        public const string IssuesConnectCsvFileName = "Issues_Connect.csv";
        public const string NotificationsFileName = "notifications.pam";
        public const string NotificationsJsonFileName = "notifications.json";
        public const string Inventories = "Inventories";
    }
}
