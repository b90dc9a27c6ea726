// Written from its callers (SnowCodeProcessor and ParameterValidator in this folder): the named
// keys, folder names, extensions, language names and messages that they read. No file of the first
// commit holds this class. The hidden table Strings.ValidationStrings (src/Strings) is a different
// class and is left untouched: not read, not decoded, not used here.
// Values come from the program's other parts:
// - folder names: 011 ExecutionParametersManager (Output, Logs, Reports), as the controller reads them back;
//   the hidden helper folder: 014 ProjectPaths.EngineOutput (".snowconvert");
// - parameter keys: the keys 120 (ContainerConfigurationBuilder, SessionDataBuilder) and 125 SnowConstants
//   read from WorkerExecutionParameters.AdditionalParameters (CustomSchema, Encoding, IsInputDirectory,
//   HybridTableConversionMode); keys that no other part reads are named after the member;
// - extensions: the dotted forms that 011 FileSystemManager.NormalizeExtensions and Path.GetExtension compare;
// - language names: 125 SourceLanguage spellings (Teradata, Hive, Druid, Databricks, Spark);
// - log file: 014 RustArguments.EngineLogFile ("ConversionLog.<yyyyMMdd.HHmmss>.log");
// - units type: 096 LegacySessionlessTelemetrySender.IsLineUnitsType ("Lines").
namespace ParameterValidation
{
    internal static class ValidationStrings
    {
        // Folders under the product output path.
        public static string OutputFolderName() => "Output";
        public static string LogsFolderName() => "Logs";
        public static string ReportsFolderName() => "Reports";
        public static string OutputSubfolderName() => ".snowconvert";
        public static string SqlFolderName() => "Sql";
        public static string ProjectTemplateFolderName() => "ProjectTemplate";

        // Keys of WorkerExecutionParameters.AdditionalParameters.
        public static string DefaultParameterValue() => "";
        public static string ConversionSettingsParameter() => "ConversionSettings";
        public static string UnparsedConversionSettingsParameter() => "UnparsedConversionSettings";
        public static string ExecutionIsDirectoryParameter() => "IsInputDirectory";
        public static string ExecutionModeParameter() => "ExecutionMode";
        public static string OutputSqlPathParameter() => "OutputSqlPath";
        public static string CustomSchemaParameter() => "CustomSchema";
        public static string PackageNameParameter() => "PackageName";
        public static string ProjectTemplateParameter() => "ProjectTemplateFilePath";
        public static string RequirementsFileParameter() => "SnowflakeRequirements";
        public static string DmlExcludeModeParameter() => "DmlExcludeMode";
        public static string StoredProceduresEncodingParameter() => "Encoding";
        public static string HybridTableConversionModeParameter() => "HybridTableConversionMode";
        public static string HybridTableTargetRoleParameter() => "HybridTableTargetRole";
        public static string HybridTableServiceAccountParameter() => "HybridTableServiceAccount";
        public static string HybridTablesSchemaParameter() => "HybridTablesSchema";
        public static string HybridTableWarehouseParameter() => "HybridTableWarehouse";
        public static string AdditionalHybridTablesPropertiesParameter() => "AdditionalHybridTablesProperties";

        // Parameter values.
        public static string PackageOutputMode() => "Package";
        public static string SnowPackageExtension() => ".snowpkg";
        public static string DefaultHybridTableConversionMode() => "Standard";
        public static string IdentifierPattern() => "^[A-Za-z_][A-Za-z0-9_$]*$";

        // Source language names.
        public static string TeradataLanguage() => "Teradata";
        public static string TeradataSourceLanguage() => "Teradata";
        public static string HiveLanguage() => "Hive";
        public static string HiveSourceLanguage() => "Hive";
        public static string DruidLanguage() => "Druid";
        public static string DatabricksLanguage() => "Databricks";
        public static string PySparkLanguage() => "Spark";

        // File extensions and file types.
        public static string ConfigurationFileName() => ".sql";
        public static string TeradataDdlFileExtension() => ".ddl";
        public static string BteqFileExtension() => ".bteq";
        public static string ShellFileExtension() => ".sh";
        public static string PythonFileExtension() => ".py";
        public static string FastloadFileExtension() => ".fload";
        public static string MloadFileExtension() => ".mload";
        public static string TptFileExtension() => ".tpt";
        public static string BatFileExtension() => ".bat";
        public static string CmdFileExtension() => ".cmd";
        public static string CshFileExtension() => ".csh";
        public static string KshFileExtension() => ".ksh";
        public static string ZshFileExtension() => ".zsh";
        public static string HqlFileExtension() => ".hql";
        public static string YmlExtension() => ".yml";
        public static string SnowConfigurationFileType() => "SQL";
        public static string UtilityFileType() => "Utility";

        // Code descriptor, progress and log.
        public static string CodeDescriptorName() => "Lines";
        public static string ReferenceLoadingProgressText() => "Loading references";
        public static string FileEnumerationProgressText() => "Enumerating files";
        public static string ConversionMappingsProgressText() => "Loading conversion mappings";
        public static string FunctionalEquivalenceProgressText() => "Converting code";
        public static string ScopeValidationProgressText() => "Validating scope";
        public static string UtilityFilesProgressText() => "Processing utility files";
        public static string ConversionProgressText() => "Conversion";
        public static string LogTimestampFormat() => "yyyyMMdd.HHmmss";
        public static string LogFilePrefix() => "ConversionLog.";
        public static string LogFileExtension() => ".log";

        // Messages; the callers append the offending value.
        public static string InvalidInputPathMessage() => "The input path does not exist or is not a supported file: ";
        public static string FolderNotCreatedMessage() => "The folder could not be created: ";
        public static string ExceptionSeparator() => ". ";
        public static string InvalidSchemaLanguageMessage() => "A custom schema cannot be used together with a project template.";
        public static string InvalidSchemaPackageMessage() => "A custom schema cannot be used together with a package name.";
        public static string InvalidSchemaFormatMessage() => "The custom schema is not a valid identifier: ";
        public static string InvalidExcludeModeMessage() => "The DML exclude mode needs a custom schema or a package name.";
        public static string InvalidStoredProceduresEncodingMessage() => "The stored procedures encoding is not supported: ";
        public static string InvalidProjectTemplatePathMessage() => "The project template file does not exist or is not a .yml file: ";
        public static string InvalidRequirementsPathMessage() => "The Snowflake requirements file does not exist or is not a .yml file: ";
        public static string InvalidPackageNameMessage() => "The package name is not a valid identifier: ";
        public static string InvalidHybridTableConversionModeMessage() => "The hybrid table conversion mode is not valid: ";
        public static string HybridTableConversionModePropertiesDependencyMessage() => "The procedural call hybrid table conversion mode needs a target role, schema, warehouse or additional properties file.";
        public static string InvalidHybridTableExtendedInputMessage() => "The hybrid table target role, service account, schema and warehouse can only be given with the procedural call conversion mode.";
        public static string InvalidHybridTableDependingPropertiesMessage() => "The additional hybrid table properties file can only be given with the default or the procedural call conversion mode.";
        public static string InvalidHybridTableTargetRoleMessage() => "The hybrid table target role file does not exist: ";
        public static string InvalidHybridTablePropertiesMessage() => "The additional hybrid table properties file does not exist or is not a .yml file: ";
    }
}
