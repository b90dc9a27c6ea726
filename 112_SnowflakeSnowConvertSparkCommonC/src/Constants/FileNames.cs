namespace Snowflake.SnowConvert.SparkCommon.Contracts.Constants;
/// <summary>
/// Contains general file names used through the tool.
/// </summary>
public static class FileNames
{
    /// <summary>
    /// Name of the SparkUsagesInventory CSV file inventory.
    /// </summary>
    public const string SparkUsagesInventoryCsvFileName = "SparkUsagesInventory.csv";

    /// <summary>
    /// The checkpoints file name.
    /// </summary>
    public const string CheckpointsJsonFileName = "checkpoints.json";

    /// <summary>
    /// The SMA generated checkpoints file name.
    /// </summary>
    public const string SmaGeneratedCheckpointsJsonFileName = "checkpoints_SMA.json";

    /// <summary>
    /// The Import use UsagesInventory export file name.
    /// </summary>
    public const string ImportUsagesInventoryFileName = "ImportUsagesInventory.csv";

    /// <summary>
    /// The base file name for Issues.
    /// </summary>
    public const string IssuesFileName = "issues";

    /// <summary>
    /// The Issues csv file name.
    /// </summary>
    public const string IssuesCsvFileName = "Issues.csv";

    /// <summary>
    /// The Snowpark connect Issues csv file name
    /// </summary>
    public const string IssuesSnowparkConnectCsvFileName = "Issues_Connect.csv";

    /// <summary>
    /// The json file name for the Assessment Report
    /// </summary>
    public const string AssessmentReportJsonFileName = "AssessmentReport.json";

    /// <summary>
    /// The name of the custom export file.
    /// </summary>
    public const string CustomExecutionParamsFileName = "CustomExecutionParams.yml";

    /// <summary>
    /// Name of the entry point file
    /// </summary>
    public const string EntryPointFileName = "SProcEntryPoints.txt";

    /// <summary>
    /// Name of the setup procedures file
    /// </summary>
    public const string SetupProceduresFileName = "SProcSetupTemplate.sql";

    /// <summary>
    /// Name of the create procedures file
    /// </summary>
    public const string CreateProceduresFileName = "SProcCreateTemplate.sql";

    /// <summary>
    /// Name of the creates file
    /// </summary>
    public const string StoredProceduresFileName = "SetupProcedures.sql";

    /// <summary>
    /// Name of the detailed report file.
    /// </summary>
    public const string DetailedDocxReportFileName = "DetailedReport.docx";

    /// <summary>
    /// The execution info file name.
    /// </summary>
    public const string ExecutionInfoFileName = "ExecutionInfo.pam";

/// <summary>
/// Represents the file names used by the Assessment Model core.
/// </summary>
public static class AssessmentModel
{
/// <summary>
/// Name of the notifications PAM file.
/// </summary>
public const string NotificationsPamFileName = "notifications.pam";

/// <summary>
/// Name of the parse errors PAM file.
/// </summary>
public const string ParseErrorsPamFile = "parse_errors.pam";

/// <summary>
/// Name of the files PAM file.
/// </summary>
public const string FilesPamFile = "files.pam";

/// <summary>
/// Name of the conversion rates PAM file.
/// </summary>
public const string ConversionRatesPamFile = "conversion_rates.pam";    
}
    /// <summary>
    /// Represents the file names used by the Generic Scanner.
    /// </summary>
    public static class GenericScanner
    {
        /// <summary>
        /// Sits alongside the AssessmentModel names, but is grouped separately under
        /// GenericScanner.
        /// </summary>
        public const string LineCountsPamFileName = "line_counts.pam";
    }

    /// <summary>
    /// Represents the names of the inventory files used in the SnowConvert tool.
    /// </summary>
    public static class Inventories
    {
        /// <summary>
        /// The file name for the ArtifactDependencyInventory.
        /// </summary>
        public const string ArtifactDependencyInventoryName = "ArtifactDependencyInventory";

        /// <summary>
        /// The file name for the ArtifactDependencyInventory.csv file.
        /// </summary>
        public const string ArtifactDependencyInventoryCsvFileName = "ArtifactDependencyInventory.csv";

        /// <summary>
        /// The file name for the ArtifactDependencyInventory.json file.
        /// </summary>
        public const string ArtifactDependencyInventoryJsonFileName = "ArtifactDependencyInventory.json";

        /// <summary>
        /// The file name for the CheckpointsInventory.
        /// </summary>
        public const string CheckpointsInventoryName = "CheckpointsInventory";

        /// <summary>
        /// The file name for the CheckpointsInventory.csv file.
        /// </summary>
        public const string CheckpointsInventoryCsvFileName = "CheckpointsInventory.csv";

        /// <summary>
        /// The file name for the CheckpointsInventory.json file.
        /// </summary>
        public const string CheckpointsInventoryJsonFileName = "CheckpointsInventory.json";
    
        /// <summary>
        /// The file name for the DataFramesInventory.
        /// </summary>
        public const string DataFramesInventoryName = "DataFramesInventory";

        /// <summary>
        /// The file name for the ExecutionFlowInventory.
        /// </summary>
        public const string ExecutionFlowInventory = "ExecutionFlowInventory";

        /// <summary>
        /// The file name for the DataFramesInventory.csv file.
        /// </summary>
        public const string DataFramesInventoryCsvFileName = "DataFramesInventory.csv";
        
        /// <summary>
        /// The file name for the ExecutionFlowInventory.csv file.
        /// </summary>
        public const string ExecutionFlowInventoryCsvFileName = "ExecutionFlowInventory.csv";

        /// <summary>
        /// The file name for the IOFilesInventory.
        /// </summary>
        public const string IOFilesInventoryFileName = "IOFilesInventory";

        /// <summary>
        /// The file name for the IOFilesInventory.csv file.
        /// </summary>
        public const string IOFilesInventoryCsvFileName = "IOFilesInventory.csv";

        /// <summary>
        /// The file name for the TechnicalDiscoveryInventory.
        /// </summary>
        public const string TechnicalDiscoveryInventoryName = "TechnicalDiscoveryInventory";
        
        /// <summary>
        /// The file name for the TechnicalDiscoveryInventory.csv file.
        /// </summary>
        public const string TechnicalDiscoveryInventoryCsvFileName = "TechnicalDiscoveryInventory.csv";
        
                
        /// <summary>
        /// The file name for the TechnicalDiscoveryInventory.json file.
        /// </summary>
        public const string TechnicalDiscoveryInventoryJsonFileName = "TechnicalDiscoveryInventory.json";
    
        /// <summary>
        /// The file name for the DataFramesInventory.json file.
        /// </summary>
        public const string DataFramesInventoryJsonFileName = "DataFramesInventory.json";
        
        /// <summary>
        /// The file name for the ExecutionFlowInventory.json file.
        /// </summary>
        public const string ExecutionFlowInventoryJsonFileName = "ExecutionFlowInventory.json";

        /// <summary>
        /// The file name for the DbxElementsInventory
        /// </summary>
        public const string DbxElementsInventoryName = "DbxElementsInventory";

        /// <summary>
        /// The file name for the DbxElementsInventory.csv file.
        /// </summary>
        public const string DbxElementsInventoryCsvFileName = "DbxElementsInventory.csv";

        /// <summary>
        /// The file name for the DbxElementsInventory.json file.
        /// </summary>
        public const string DbxElementsInventoryJsonFileName = "DbxElementsInventory.json";

        /// <summary>
        /// The file name for the InputFilesInventory.
        /// </summary>
        public const string InputFilesInventoryName = "InputFilesInventory";

        /// <summary>
        /// The file name for the InputFilesInventory.csv file.
        /// </summary>
        public const string InputFilesInventoryCsvFileName = "InputFilesInventory.csv";

        /// <summary>
        /// The file name for the InputFilesInventory.json file.
        /// </summary>
        public const string InputFilesInventoryJsonFileName = "InputFilesInventory.json";

        /// <summary>
        /// The file name for the InputFilesInventory.pam file.
        /// </summary>
        public const string InputFilesInventoryPamFileName = "InputFilesInventory.pam";

        /// <summary>
        /// The file name for the JoinsInventory.
        /// </summary>
        public const string JoinsInventoryName = "JoinsInventory";

        /// <summary>
        /// The file name for the JoinsInventory.csv file.
        /// </summary>
        public const string JoinsInventoryCsvFileName = "JoinsInventory.csv";

        /// <summary>
        /// The file name for the JoinsInventory.json file.
        /// </summary>
        public const string JoinsInventoryJsonFileName = "JoinsInventory.json";

        /// <summary>
        /// The file name for the JoinsInventory.pam file.
        /// </summary>
        public const string JoinsInventoryPamFileName = "JoinsInventory.pam";

        /// <summary>
        /// The file name for the NotebookCellsInventory.
        /// </summary>
        public const string NotebookCellsInventoryName = "NotebookCellsInventory";

        /// <summary>
        /// The file name for the NotebookCellsInventory.csv file.
        /// </summary>
        public const string NotebookCellsInventoryCsvFileName = "NotebookCellsInventory.csv";

        /// <summary>
        /// The file name for the NotebookCellsInventory.json file.
        /// </summary>
        public const string NotebookCellsInventoryJsonFileName = "NotebookCellsInventory.json";

        /// <summary>
        /// The file name for the NotebookCellsInventory.pam file.
        /// </summary>
        public const string NotebookCellsInventoryPamFileName = "NotebookCellsInventory.pam";

        /// <summary>
        /// The file name for the NotebookSizeInventory.
        /// </summary>
        public const string NotebookSizeInventoryName = "NotebookSizeInventory";

        /// <summary>
        /// The file name for the NotebookSizeInventory.csv file.
        /// </summary>
        public const string NotebookSizeInventoryCsvFileName = "NotebookSizeInventory.csv";

        /// <summary>
        /// The file name for the NotebookSizeInventory.json file.
        /// </summary>
        public const string NotebookSizeInventoryJsonFileName = "NotebookSizeInventory.json";

        /// <summary>
        /// The file name for the PackagesInventory.
        /// </summary>
        public const string PackagesInventoryName = "PackagesInventory";

        /// <summary>
        /// The file name for the PackagesInventory.csv file.
        /// </summary>
        public const string PackagesInventoryCsvFileName = "PackagesInventory.csv";

        /// <summary>
        /// The file name for the PackagesInventory.json file.
        /// </summary>
        public const string PackagesInventoryJsonFileName = "PackagesInventory.json";

        /// <summary>
        /// The file name for the PackagesInventory.pam file.
        /// </summary>
        public const string PackagesInventoryPamFileName = "PackagesInventory.pam";

        /// <summary>
        /// The file name for the PandasUsagesInventory
        /// </summary>
        public const string PandasUsagesInventoryName = "PandasUsagesInventory";

        /// <summary>
        /// The file name for the PandasUsagesInventory.csv file.
        /// </summary>
        public const string PandasUsagesInventoryCsvFileName = "PandasUsagesInventory.csv";

        /// <summary>
        /// The file name for the PandasUsagesInventory.json file.
        /// </summary>
        public const string PandasUsagesInventoryJsonFileName = "PandasUsagesInventory.json";

        /// <summary>
        /// The file name for the PandasUsagesInventory.pam file.
        /// </summary>
        public const string PandasUsagesInventoryPamFileName = "PandasUsagesInventory.pam";

        /// <summary>
        /// The file name for the SqlElementsInventory.
        /// </summary>
        public const string SqlElementsInventoryName = "SqlElementsInventory";

        /// <summary>
        /// The file name for the SqlElementsInventory.csv file.
        /// </summary>
        public const string SqlElementsInventoryCsvFileName = "SqlElementsInventory.csv";

        /// <summary>
        /// The file name for the SqlElementsInventory.json file.
        /// </summary>
        public const string SqlElementsInventoryJsonFileName = "SqlElementsInventory.json";

        /// <summary>
        /// The file name for the SqlEmbeddedUsageInventory
        /// </summary>
        public const string SqlEmbeddedUsageInventoryName = "SqlEmbeddedUsageInventory";

        /// <summary>
        /// The file name for the SqlEmbeddedUsageInventory.csv file.
        /// </summary>
        public const string SqlEmbeddedUsageInventoryCsvFileName = "SqlEmbeddedUsageInventory.csv";

        /// <summary>
        /// The file name for the SqlEmbeddedUsageInventory.json file.
        /// </summary>
        public const string SqlEmbeddedUsageInventoryJsonFileName = "SqlEmbeddedUsageInventory.json";

        /// <summary>
        /// The file name for the SqlFunctionsInventory.
        /// </summary>
        public const string SqlFunctionsInventoryName = "SqlFunctionsInventory";

        /// <summary>
        /// The file name for the SqlFunctionsInventory.csv file.
        /// </summary>
        public const string SqlFunctionsInventoryCsvFileName = "SqlFunctionsInventory.csv";

        /// <summary>
        /// The file name for the SqlFunctionsInventory.pam file.
        /// </summary>
        public const string SqlFunctionsInventoryPamFileName = "SqlFunctionsInventory.pam";

        /// <summary>
        /// The file name for the SqlFunctionsInventory.json file.
        /// </summary>
        public const string SqlFunctionsInventoryJsonFileName = "SqlFunctionsInventory.json";

        /// <summary>
        /// The file name for the ThirdPartyUsagesInventory.
        /// </summary>
        public const string ThirdPartyUsagesInventoryName = "ThirdPartyUsagesInventory";

        /// <summary>
        /// The file name for the ThirdPartyUsagesInventory.csv file.
        /// </summary>
        public const string ThirdPartyUsagesInventoryCsvFileName = "ThirdPartyUsagesInventory.csv";

        /// <summary>
        /// The file name for the ThirdPartyUsagesInventory.json file.
        /// </summary>
        public const string ThirdPartyUsagesInventoryJsonFileName = "ThirdPartyUsagesInventory.json";

        /// <summary>
        /// The file name for the ThirdPartyUsagesInventory.pam file.
        /// </summary>
        public const string ThirdPartyUsagesInventoryPamFileName = "ThirdPartyUsagesInventory.pam";
    }
}
