/*
 * Reads the worker's execution parameters and turns them into named and typed values in a MEF
 * CompositionContainer, so conversion components can import settings by contract name instead of
 * parsing parameters themselves. Configure is the single entry point: it resolves the table target
 * type once, hands it to the general and Teradata steps, runs each per-source step, then loads the
 * renaming and ODBC mapping files. Values are read through GetFlag, GetValue or the parameter
 * accessors with a default, so missing parameters become false, empty strings or a fixed fallback.
 * Several empty concurrent dictionaries are exported by type so that every importer shares one
 * mutable instance. Errors while reading optional JSON or list files are logged and turn into
 * absent or disabled exports instead of propagating.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition.Hosting;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils.LoggerUtils;
using System.Collections.Generic;
using Miberia.Snow.Arrange.Interfaces;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers.Renaming;
using Miberia.Snow.Common.Utils.Graph;
using Miberia.Snow.Configuration;
using Miberia.Snow.Constants;
using Miberia.Snow.SnowConvert.API;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using System.IO.Abstractions;
using System.Text.Json;

namespace Miberia.Snow.ConversionTool.Tasks.Builders;

/// <summary>
/// Builds and configures the CompositionContainer with all required exports.
/// This class contains the logic for setting up MEF container exports for:
/// - General settings (Snowflake credentials, paths, app version, etc.)
/// - Source language specific settings (Arrange, ExistingIssueResources, etc.)
/// - Source-specific flags and configurations
/// </summary>
internal sealed class ContainerConfigurationBuilder
{
    /// <summary>
    /// Only these file names are exported, under the "Issues" and "ObjectSize" contracts; nothing
    /// in this class opens them.
    /// </summary>
    private const string IssueResourcesFile = "IssueResources.json";
    private const string ObjectSizeResourcesFile = "ObjectSizeResources.json";

    private readonly WorkerExecutionParameters executionParameters;
    private readonly SnowConfiguration snowConfiguration;
    private readonly SourceLanguage sourceLanguage;
    private readonly string conversionRateMode;
    private readonly string sessionId;
    /// <summary>
    /// When null, no "WhereFilteredPaths" contract is exported at all, so importers of that name
    /// must cope with its absence.
    /// </summary>
    private readonly HashSet<string>? whereFilteredPaths;
    private readonly IExceptionsInventory? exceptionsInventory;
    /// <summary>
    /// customLogger is called without null checks throughout, while logger is only ever used
    /// through the null-conditional operator, so logger may be null but customLogger may not.
    /// </summary>
    private readonly LoggerAdapter customLogger;
    private readonly Miberia.Common.Utils.LoggerUtils.ILogger logger;

    public ContainerConfigurationBuilder(
        WorkerExecutionParameters executionParameters,
        SnowConfiguration snowConfiguration,
        SourceLanguage sourceLanguage,
        string conversionRateMode,
        string sessionId,
        HashSet<string>? whereFilteredPaths,
        IExceptionsInventory? exceptionsInventory,
        LoggerAdapter customLogger,
        Miberia.Common.Utils.LoggerUtils.ILogger logger)
    {
        this.executionParameters = executionParameters;
        this.snowConfiguration = snowConfiguration;
        this.sourceLanguage = sourceLanguage;
        this.conversionRateMode = conversionRateMode;
        this.sessionId = sessionId;
        this.whereFilteredPaths = whereFilteredPaths;
        this.exceptionsInventory = exceptionsInventory;
        this.customLogger = customLogger;
        this.logger = logger;
    }

    /// <summary>
    /// Configures the container with all required exports.
    /// </summary>
    public void Configure(CompositionContainer container)
    {
        // The target table type is parsed once here and shared by the general and Teradata steps.
        // An empty or unknown value falls back to Regular, and a hybrid-table target later forces
        // several datatype and collation options off. Calling Configure a second time on the same
        // container would register every contract again, and MEF single-value imports of any
        // duplicated contract would then fail the cardinality check.
        var tablesTargetType = GetTargetTableType(
            executionParameters.GetAdditionalParameter("TablesTransformationTarget", ""));

        // Configure common settings
        ConfigureGeneral(container, tablesTargetType);

        // Configure source-specific settings
        ConfigureTeradata(container, tablesTargetType);
        // The Oracle step also loads the data type customization file, so that file is read
        // whatever source language is selected.
        ConfigureOracle(container);
        ConfigureDruid(container);
        ConfigureTransact(container); // SQL Server and Synapse
        ConfigureRedshift(container);
        ConfigureEtlReplatform(container);

        // Load renaming data
        LoadRenamingData(container);
        // Runs last and exports nothing when the file is missing or invalid, so no later step can
        // rely on "OdbcDialectMappingData" being present.
        LoadOdbcDialectMappingData(container);
    }

    #region General Configuration

    /// <summary>
    /// Exports the settings shared by all source languages. Some values are derived rather than
    /// copied: the migration id, the absolute output path, the trimmed input path, the inverted
    /// built-in symbols flag and the hybrid-table-dependent datatype flags. It also calls
    /// ComposeHybridTableDependencies and PrepareProjectDirectories partway through, so it reads
    /// files and may create directories.
    /// </summary>
    private void ConfigureGeneral(CompositionContainer container, SfTableType tablesTargetType)
    {
        // These three fall back to the literal "NOT_PROVIDED" rather than an empty string, so
        // importers can tell an unset value from an empty one.
        var snowflakeUser = executionParameters.GetAdditionalParameter("SnowflakeUser", "NOT_PROVIDED");
        var snowflakeAccountId = executionParameters.GetAdditionalParameter("SnowflakeAccountId", "NOT_PROVIDED");
        var appType = executionParameters.GetAdditionalParameter("AppType", "NOT_PROVIDED");

        container.ComposeExportedValue("SnowflakeUser", snowflakeUser);
        container.ComposeExportedValue("SnowflakeAccountIdentifier", snowflakeAccountId);
        container.ComposeExportedValue("AppType", appType);
        // Migration Id represented by a 128-bit base64 encoded guid using version 7 variant
        var migrationId = System.Convert.ToBase64String(Guid.CreateVersion7().ToByteArray());
        container.ComposeExportedValue("MigrationId", migrationId);

        var globalProcedureCatalog = new ConcurrentDictionary<string, IDirectedGraph<string>>();

        var shouldAvoidLoadBuiltInSymbols = GetFlag("ShouldAvoidLoadBuiltInSymbols");
        var userProvidedSymbolsPath = GetValue("UserProvidedSymbolsPath");
        var projectContextPath = GetValue("ProjectContextPath");
        var targetLag = executionParameters.GetAdditionalParameter("TargetLag", "");
        var warehouse = executionParameters.GetAdditionalParameter("Warehouse", "");
        var transformExternalTablesToRegular = executionParameters.GetAdditionalFlagParameter("TransformExternalTablesToRegular", false);
        var addPartitionedColumnsToTableDefinition = executionParameters.GetAdditionalFlagParameter("AddPartitionedColumnsToTableDefinition", false);
        // Unlike most string settings here, a missing project name defaults to "CUSTOMER" instead
        // of an empty string.
        var projectName = executionParameters.GetAdditionalParameter("ProjectName", "CUSTOMER");
        // The default passed in is the SnowScript enum name, so without a parameter the helper
        // receives that text and returns the matching target language.
        var plTargetLanguage = ConversionParameterHelpers.GetTargetLanguage(executionParameters.GetAdditionalParameter("PLTargetLanguage", TargetLanguages.SnowScript.ToString()));
        var appVersion = executionParameters.GetAdditionalParameter("AppVersion", "0.0.0");
        var ownerEmail = executionParameters.GetAdditionalParameter("OwnerEmail", "no-email@no-domain-provided.com");
        var workloadName = GetValue("WorkloadName");

        // Export configuration values
        var arrange = GetFlag("Arrange");
        var customSchema = GetValue("CustomSchema");
        var database = GetValue("Database");
        var useExistingNameQualification = GetFlag("UseExistingNameQualification");
        var commentIfMissingDependencies = GetFlag("CommentIfMissingDependencies");
        var createEstimationReports = GetFlag("CreateEstimationReports");
        var createExceptionReport = GetFlag("CreateExceptionReport");
        var generateLegacyTopLevelReports = GetFlag("GenerateLegacyTopLevelReports");
        var fileSystem = new System.IO.Abstractions.FileSystem();
        var serializeXmlValue = GetValue("SerializeXml");
        var encoding = GetEncodingEnumValue(GetValue("Encoding"));
        var disableEwisGeneration = GetFlag("DisableEWIsGeneration");
        // Anything that is not an integer, including the empty default, becomes 0; for example
        // "abc" gives 0 and "25" gives 25.
        var trialModeValue = int.TryParse(executionParameters.GetAdditionalParameter("trialModeValue", ""), out var tmValue) ? tmValue : 0;
        var trialModeEnabled = GetFlag("TrialModeEnabled");
        var avoidStringTokenizationComparisons = GetFlag("avoidStringTokenizationComparisons");
        var forcePrettyPrint = GetFlag("ForcePrettyPrint");
        var enableAITransformation = GetFlag("EnableAITransformation");
        var aiSkillsPath = GetValue("AiSkillsPath");
        var outputAiSkills = GetFlag("OutputAISkills");
        // A relative output path is resolved against the process's current directory, so "out" run
        // from /work becomes /work/out before it is exported.
        var outputPath = System.IO.Path.IsPathRooted(executionParameters.OutputPath)
            ? executionParameters.OutputPath
            : System.IO.Path.GetFullPath(executionParameters.OutputPath);
        var disableUseDatabaseGeneration = GetFlag("DisableUseDatabaseGeneration");
        var generateSnowflakeBindableFormat = GetFlag("GenerateSnowflakeBindableFormat");
        var generateSourceBindableFormat = GetFlag("GenerateSourceBindableFormat");
        var sourceBindablePath = GetValue("SourceBindablePath");
        var databaseBindingsPath = GetValue("DatabaseBindingsPath");
        // UseDatatypeForTarget returns false for a hybrid-table target even when the parameter is
        // true. Otherwise the parameter value is used, and it defaults to true.
        var useIntervalDatatype = UseDatatypeForTarget(
            tablesTargetType,
            executionParameters.GetAdditionalFlagParameter("UseIntervalDatatype", true));
        var usePeriodDatatype = UseDatatypeForTarget(
            tablesTargetType,
            executionParameters.GetAdditionalFlagParameter("UsePeriodDatatype", true));

        // The parameter is a negative "avoid" flag, so it is inverted here; a missing parameter
        // therefore means built-in symbols are loaded.
        container.ComposeExportedValue("shouldLoadBuiltInSymbols", !shouldAvoidLoadBuiltInSymbols);
        container.ComposeExportedValue("UserProvidedSymbolsPath", userProvidedSymbolsPath);
        container.ComposeExportedValue("ProjectContextPath", projectContextPath);
        container.ComposeExportedValue("PLTargetLanguage", plTargetLanguage);
        container.ComposeExportedValue("WorkloadName", workloadName);
        container.ComposeExportedValue("ConversionRateMode", conversionRateMode);
        // Exported twice, once by its enum type and once as its name string under
        // "SourceLanguage", so importers can take either form.
        container.ComposeExportedValue(sourceLanguage);
        container.ComposeExportedValue("SourceLanguage", sourceLanguage.ToString());
        container.ComposeExportedValue("PartitionKey", sessionId);
        // ExecutionMetadata may be null; in that case, or when it has no license id, the fixed
        // fallback text is exported instead.
        container.ComposeExportedValue("License", executionParameters.ExecutionMetadata?.LicenseId ?? "UserID not provided");
        container.ComposeExportedValue("Issues", IssueResourcesFile);
        container.ComposeExportedValue("ObjectSize", ObjectSizeResourcesFile);
        // TrimEnd strips every trailing platform directory separator, so "in//" becomes "in" on a
        // system where '/' is the separator, while a separator inside the path is kept.
        container.ComposeExportedValue("InputPath", executionParameters.InputPath.TrimEnd(System.IO.Path.DirectorySeparatorChar));
        container.ComposeExportedValue("ReportsPath", executionParameters.ReportsPath);
        container.ComposeExportedValue("LogsPath", executionParameters.LogsPath);
        container.ComposeExportedValue("AppVersion", appVersion);
        container.ComposeExportedValue("OwnerEmail", ownerEmail);
        // Local time with its UTC offset, for example hour without a leading zero followed by
        // minutes, seconds and an offset such as "+02:00".
        container.ComposeExportedValue("CreateSession", $"{DateTime.Now:yyyy/MM/dd H:mm:ss zzz}");
        container.ComposeExportedValue("ElementsCategorizer", ElementsCategorizerTypes.Attributes);
        container.ComposeExportedValue("Arrange", arrange);
        container.ComposeExportedValue("CustomSchema", customSchema);
        container.ComposeExportedValue("Database", database);
        container.ComposeExportedValue("UseExistingNameQualification", useExistingNameQualification);
        container.ComposeExportedValue("CommentIfMissingDependencies", commentIfMissingDependencies);
        container.ComposeExportedValue("CreateEstimationReports", createEstimationReports);
        container.ComposeExportedValue("CreateExceptionReport", createExceptionReport);
        container.ComposeExportedValue("GenerateLegacyTopLevelReports", generateLegacyTopLevelReports);
        container.ComposeExportedValue(globalProcedureCatalog);
        // Exported under the IFileSystem interface contract, so importers get the real disk-backed
        // file system unless something else registers a different implementation.
        container.ComposeExportedValue<IFileSystem>(fileSystem);
        container.ComposeExportedValue("OutputPath", outputPath);
        // Exported by the ExecutionMode type, not by name, so importers resolve it by type alone.
        container.ComposeExportedValue(executionParameters.ExecutionMode);
        container.ComposeExportedValue("Encoding", encoding);
        container.ComposeExportedValue("DisableEWIsGeneration", disableEwisGeneration);
        container.ComposeExportedValue("trialModeValue", trialModeValue);
        container.ComposeExportedValue("TrialModeEnabled", trialModeEnabled);
        container.ComposeExportedValue("TargetLag", targetLag);
        container.ComposeExportedValue("Warehouse", warehouse);
        container.ComposeExportedValue("AssessmentDatabase", GetValue("AssessmentDatabase"));
        container.ComposeExportedValue("AssessmentDatabaseConnection", GetValue("AssessmentDatabaseConnection"));
        container.ComposeExportedValue("ProjectName", projectName);
        container.ComposeExportedValue("SerializeTransformedCode", true);
        // WhereFilteredPaths for Exclude() support
        if (whereFilteredPaths != null)
        {
            container.ComposeExportedValue("WhereFilteredPaths", whereFilteredPaths);
        }
        container.ComposeExportedValue("TransformExternalTablesToRegular", transformExternalTablesToRegular);
        container.ComposeExportedValue("AddPartitionedColumnsToTableDefinition", addPartitionedColumnsToTableDefinition);
        container.ComposeExportedValue("avoidStringTokenizationComparisons", avoidStringTokenizationComparisons);
        container.ComposeExportedValue("ForcePrettyPrint", forcePrettyPrint);
        container.ComposeExportedValue("TablesTransformationTarget", tablesTargetType);
        // Hybrid table settings are composed before the remaining exports and read their own CLI
        // values and optional files. Their failures are logged and never stop the rest of this
        // method.
        ComposeHybridTableDependencies(container);
        container.ComposeExportedValue("EnableAITransformation", enableAITransformation);
        container.ComposeExportedValue("AiSkillsPath", aiSkillsPath);
        container.ComposeExportedValue("OutputAISkills", outputAiSkills);

        var projectPath = GetValue("ProjectPath");
        container.ComposeExportedValue("ProjectPath", projectPath);
        var artifactsPath = GetValue("ArtifactsPath");
        container.ComposeExportedValue("ArtifactsPath", artifactsPath);
        var workingDirectory = GetValue("WorkingDirectory");
        container.ComposeExportedValue("WorkingDirectory", workingDirectory);
        var etlTargetBasePath = GetValue("EtlTargetBasePath");
        container.ComposeExportedValue("EtlTargetBasePath", etlTargetBasePath);
        var taskScheduleTimezone = GetValue("TaskScheduleTimezone");
        container.ComposeExportedValue("TaskScheduleTimezone", taskScheduleTimezone);
        var overwriteWorkingDirectory = GetFlag("OverwriteWorkingDirectory");
        container.ComposeExportedValue("OverwriteWorkingDirectory", overwriteWorkingDirectory);
        var reSync = GetFlag("ReSync");
        container.ComposeExportedValue("ReSync", reSync);
        var midwayReSync = GetFlag("MidwayReSync");
        container.ComposeExportedValue("MidwayReSync", midwayReSync);
        var midwayMapping = GetFlag("MidwayMapping");
        container.ComposeExportedValue("MidwayMapping", midwayMapping);
        var midwayMappingFilePath = GetValue("MidwayMappingFilePath");
        container.ComposeExportedValue("MidwayMappingFilePath", midwayMappingFilePath);
        var midwayWorkflow = GetFlag("MidwayWorkflow");
        container.ComposeExportedValue("MidwayWorkflow", midwayWorkflow);
        var resyncChangesPath = GetValue("ResyncChangesPath");
        container.ComposeExportedValue("ResyncChangesPath", resyncChangesPath);
        var sourceId = GetValue("SourceId");
        container.ComposeExportedValue("SourceId", sourceId);
        var disableRegistry = GetFlag("DisableRegistry");
        container.ComposeExportedValue("DisableRegistry", disableRegistry);
        var skipReports = GetFlag("SkipReports");
        container.ComposeExportedValue("SkipReports", skipReports);
        // Must follow the reads of ProjectPath and ArtifactsPath above. With no project path
        // nothing is created, even if an artifacts path was given.
        PrepareProjectDirectories(projectPath, artifactsPath);
        container.ComposeExportedValue("DisableUseDatabaseGeneration", disableUseDatabaseGeneration);
        container.ComposeExportedValue("GenerateSnowflakeBindableFormat", generateSnowflakeBindableFormat);
        container.ComposeExportedValue("GenerateSourceBindableFormat", generateSourceBindableFormat);
        container.ComposeExportedValue("SourceBindablePath", sourceBindablePath);
        container.ComposeExportedValue("DatabaseBindingsPath", databaseBindingsPath);
        container.ComposeExportedValue("UseIntervalDatatype", useIntervalDatatype);
        container.ComposeExportedValue("UsePeriodDatatype", usePeriodDatatype);
        // The helper receives the whole parameter set rather than one key, so the exported flag
        // may depend on more than a single parameter.
        var dynamicSqlAnalysisEnabled = ConversionParameterHelpers.IsDynamicSqlAnalysisEnabled(executionParameters);
        container.ComposeExportedValue("EnableDynamicSqlAnalysis", dynamicSqlAnalysisEnabled);
        var ewiTicketCreation = GetValue("EwiTicketCreation");
        container.ComposeExportedValue("EwiTicketCreation", ewiTicketCreation);
        var emitTranslationMapping = GetFlag("EmitTranslationMapping");
        container.ComposeExportedValue("EmitTranslationMapping", emitTranslationMapping);
        var pbiMultiDb = GetFlag("PbiMultiDb");
        container.ComposeExportedValue("PbiMultiDb", pbiMultiDb);
        // Only a value bool.TryParse accepts as true, such as "true" or "TRUE", registers the XML
        // serializer factory; "1", "yes" or an empty value leave IAstSerializerFactory unexported.
        if (bool.TryParse(serializeXmlValue, out var serializeXml) && serializeXml)
        {
            container.ComposeExportedValue<IAstSerializerFactory>(new XmlAstSerializerFactory(executionParameters.OutputPath));
        }
    }

    #endregion

    #region Teradata Configuration

    /// <summary>
    /// Exports Teradata conversion options. Most are plain copies with format defaults; collation
    /// is the exception, because a hybrid-table target forces it off whatever the flag says.
    /// </summary>
    private void ConfigureTeradata(CompositionContainer container, SfTableType targetTableType)
    {
        var splitPeriodDataType = GetFlag("SplitPeriodDataType");
        var bteqTargetLanguage = ConversionParameterHelpers.GetTargetLanguage(
            executionParameters.GetAdditionalParameter("BteqTargetLanguage", TargetLanguages.StoredProcedure.ToString()));
        var replaceDeleteAllToTruncate = GetFlag("ReplaceDeleteAllToTruncate");
        // Kept and exported as a string, default "10"; it is not parsed into a number here, so an
        // invalid value reaches importers unchanged.
        var characterToApproximateNumber = executionParameters.GetAdditionalParameter("CharacterToApproximateNumber", "10");
        var defaultDateFormat = executionParameters.GetAdditionalParameter("DefaultDateFormat", "YYYY/MM/DD");
        var defaultTimeFormat = executionParameters.GetAdditionalParameter("DefaultTimeFormat", "HH:MI:SS.FF6");
        var defaultTimestampFormat = executionParameters.GetAdditionalParameter("DefaultTimestampFormat", "YYYY/MM/DD HH:MI:SS.FF6");
        var defaultTimezoneFormat = executionParameters.GetAdditionalParameter("DefaultTimezoneFormat", "GMT-5");
        var displaceDatabaseAsSchema = executionParameters.GetAdditionalFlagParameter("DisplaceDatabaseAsSchema", false);
        var generateStoredProcedureTags = executionParameters.GetAdditionalFlagParameter("GenerateStoredProcedureTags", false);
        var disableTopologicalLevelReorder = GetFlag("DisableTopologicalLevelReorder");
        var disableCollateForCaseSpecification =
            targetTableType == SfTableType.HybridTable ||
            GetFlag("DisableCollateForCaseSpecification");
        // The default is the Tera name, but GetSessionMode parses case-sensitively and falls back
        // to Ansi, so a value such as "tera" yields Ansi rather than Tera.
        var sessionMode = GetSessionMode(
            executionParameters.GetAdditionalParameter("SessionMode", TdSessionMode.Tera.ToString()));

        container.ComposeExportedValue("ReplaceDeleteAllToTruncate", replaceDeleteAllToTruncate);
        container.ComposeExportedValue("CharacterToApproximateNumber", characterToApproximateNumber);
        container.ComposeExportedValue("DefaultDateFormat", defaultDateFormat);
        container.ComposeExportedValue("DefaultTimeFormat", defaultTimeFormat);
        container.ComposeExportedValue("DefaultTimestampFormat", defaultTimestampFormat);
        container.ComposeExportedValue("DefaultTimezoneFormat", defaultTimezoneFormat);
        container.ComposeExportedValue("SplitPeriodDataType", splitPeriodDataType);
        container.ComposeExportedValue("BteqTargetLanguage", bteqTargetLanguage);
        container.ComposeExportedValue("DisplaceDatabaseAsSchema", displaceDatabaseAsSchema);
        container.ComposeExportedValue("GenerateStoredProcedureTags", generateStoredProcedureTags);
        container.ComposeExportedValue("DisableTopologicalLevelReorder", disableTopologicalLevelReorder);
        container.ComposeExportedValue("UseCollateForCaseSpecification", !disableCollateForCaseSpecification);
        container.ComposeExportedValue("SessionMode", sessionMode);
    }

    #endregion

    #region Oracle Configuration

    /// <summary>
    /// Exports Oracle options and two empty case-insensitive dictionaries, exported by type, that
    /// importers share and fill during conversion; it then loads the optional data type
    /// customization file.
    /// </summary>
    private void ConfigureOracle(CompositionContainer container)
    {
        var existingIssueResource = new ConcurrentDictionary<string, IList<string>>(StringComparer.OrdinalIgnoreCase);
        var outerJoinsToOnlyAnsiSyntax = GetFlag("OuterJoinsToOnlyAnsiSyntax");
        var disableDateAsTimestamp = GetFlag("DisableDateAsTimestamp");
        // The "Arrange" flag is read again here as the switch for the new splitting process; the
        // general step exports the same flag separately.
        var useNewSplittingProcess = GetFlag("Arrange");
        var splitPackages = GetFlag("SplitPackages");
        var isProjectBased = !string.IsNullOrEmpty(GetValue("ProjectPath"));
        // Package splitting needs both SplitPackages and Arrange, unless a project path is set,
        // which turns it on by itself. For example SplitPackages true with Arrange false and no
        // ProjectPath gives false, and any non-empty ProjectPath gives true.
        splitPackages = (splitPackages && useNewSplittingProcess) || isProjectBased;
        var disableSynonym = GetFlag("DisableSynonym");
        var disablePackagesAsSchemas = GetFlag("DisablePackagesAsSchemas");
        var enableRowIdConversion = GetFlag("EnableRowIdConversion");
        var customFunctionDefinition = new ConcurrentDictionary<string, FunctionTargetTransformation>(StringComparer.OrdinalIgnoreCase);

        container.ComposeExportedValue("SplitPackages", splitPackages);
        container.ComposeExportedValue("DisableDateAsTimestamp", disableDateAsTimestamp);
        container.ComposeExportedValue("OuterJoinsToOnlyAnsiSyntax", outerJoinsToOnlyAnsiSyntax);
        container.ComposeExportedValue("DisableSynonym", disableSynonym);
        container.ComposeExportedValue("DisablePackagesAsSchemas", disablePackagesAsSchemas);
        container.ComposeExportedValue("EnableRowIdConversion", enableRowIdConversion);
        container.ComposeExportedValue(customFunctionDefinition);
        container.ComposeExportedValue(existingIssueResource);

        // Oracle DataType Customization
        LoadDataTypeCustomization(container);
    }

    #endregion

    #region Druid Configuration

    /// <summary>
    /// Exports the single Druid option; it is always registered whether or not that source language
    /// is in use.
    /// </summary>
    private void ConfigureDruid(CompositionContainer container)
    {
        var druidTimeEpochMillis = GetFlag("DruidTimeEpochMillis");
        container.ComposeExportedValue("DruidTimeEpochMillis", druidTimeEpochMillis);
    }

    #endregion

    #region Transact Configuration

    /// <summary>
    /// Registers a new SqlUniqueNameGenerator under the IUniqueNameGenerator interface contract for
    /// the Transact-SQL based sources.
    /// </summary>
    private static void ConfigureTransact(CompositionContainer container)
    {
        container.ComposeExportedValue<IUniqueNameGenerator>(new SqlUniqueNameGenerator());
    }

    #endregion

    #region Redshift Configuration

    private static void ConfigureRedshift(CompositionContainer container)
    {
        // Used as a concurrent set: only the keys matter, the byte values carry no meaning. Keys
        // are compared ignoring case, so "Proc1" and "PROC1" are one entry.
        var proceduresWithTransactionControlStatements = new ConcurrentDictionary<string, byte>(StringComparer.OrdinalIgnoreCase);
        container.ComposeExportedValue("ProceduresWithTransactionControlStatements", proceduresWithTransactionControlStatements);
    }

    #endregion

    #region ETL Replatform Configuration

    /// <summary>
    /// ETL exports exist only when a sources path is given; with that path empty and only the
    /// repointing parameter set, just the ISnowConvertLight service is registered. With neither,
    /// none of these contracts appear in the container.
    /// </summary>
    private void ConfigureEtlReplatform(CompositionContainer container)
    {
        var etlReplatformSourcesPath = executionParameters.GetAdditionalParameter("EtlReplatformSourcesPath", "");
        var saveEtlDotDag = GetFlag("SaveEtlDotDag");
        var isSsisToSnowflakeScripting = GetFlag("SsisToSnowflakeScripting");
        var materializeAsDT = GetFlag("MaterializeAsDT");
        var consolidateAsSingleDbtProject = GetFlag("ConsolidateAsSingleDbtProject");
        // Asking for a single consolidated project implies consolidation, so
        // ConsolidateDbtProjects is exported true whenever ConsolidateAsSingleDbtProject is true.
        var consolidateDbtProjects =
            consolidateAsSingleDbtProject ||
            GetFlag("ConsolidateDbtProjects");
        var isInformaticaToSnowflakeScripting = GetFlag("InformaticaToSnowflakeScripting");
        var isDataStageToSnowflakeScripting = GetFlag("DataStageToSnowflakeScripting");

        if (!string.IsNullOrEmpty(etlReplatformSourcesPath))
        {
            container.ComposeExportedValue("EtlReplatformSourcesPath", etlReplatformSourcesPath);
            container.ComposeExportedValue("SaveEtlDotDag", saveEtlDotDag);
            container.ComposeExportedValue("SsisToSnowflakeScripting", isSsisToSnowflakeScripting);
            container.ComposeExportedValue("MaterializeAsDT", materializeAsDT);
            container.ComposeExportedValue("ConsolidateDbtProjects", consolidateDbtProjects);
            container.ComposeExportedValue("ConsolidateAsSingleDbtProject", consolidateAsSingleDbtProject);
            container.ComposeExportedValue("InformaticaToSnowflakeScripting", isInformaticaToSnowflakeScripting);
            container.ComposeExportedValue("DataStageToSnowflakeScripting", isDataStageToSnowflakeScripting);

            // SnowConvertLight receives the container itself, so it can see every export already
            // registered, including those composed just above.
            container.ComposeExportedValue<ISnowConvertLight>(new SnowConvertLight(sourceLanguage.ToString(), container));
            AddSsisConnectionManagerServiceDependency(container);
        }
        // Seldavex Server repointing does not use the ETL pipeline, but still needs to
        // register SnowConvert services for connection/logging mapping.
        else if (!string.IsNullOrWhiteSpace(executionParameters.GetAdditionalParameter("SeldavexRepointing", "")))
        {
            // Whitespace-only values count as absent here, unlike the IsNullOrEmpty check on the
            // sources path above.
            container.ComposeExportedValue<ISnowConvertLight>(new SnowConvertLight(sourceLanguage.ToString(), container));
        }
    }

    /// <summary>
    /// Builds the SSIS services in dependency order. Each GetExportedValue reads back an export
    /// composed just before it, so reordering these lines would make a lookup fail. It also needs
    /// an ILogger export already placed in the container by the caller, because MEF's
    /// GetExportedValue throws when no matching export exists.
    /// </summary>
    private static void AddSsisConnectionManagerServiceDependency(CompositionContainer container)
    {
        container.ComposeExportedValue<IFileSystemService>(new FileSystemService());
        var fileSystemService = container.GetExportedValue<IFileSystemService>();
        var logger = container.GetExportedValue<Microsoft.Extensions.Logging.ILogger>();
        container.ComposeExportedValue<ISsisProjectParameterService>(
            new SsisProjectParameterService(fileSystemService, logger));
        container.ComposeExportedValue<ISsisConnectionManagerService>(
            new SsisConnectionManagerService(fileSystemService, logger,
                container.GetExportedValue<ISsisProjectParameterService>()));
    }

    #endregion

    #region Renaming Data

    /// <summary>
    /// "RenamingEnabled" is always exported, true only when the file parsed to a non-null object. A
    /// JSON literal null still exports "RenamingData" as null with renaming disabled. Any read or
    /// parse error skips the "RenamingData" export entirely, and the exception itself is not
    /// logged.
    /// </summary>
    private void LoadRenamingData(CompositionContainer container)
    {
        var shouldApplyRenaming = false;
        var renamingPath = GetValue("RenamingFile");
        if (!string.IsNullOrEmpty(renamingPath))
        {
            try
            {
                var renamingData = JsonSerializer.Deserialize<RenamingDataObject>(File.ReadAllText(renamingPath));
                if (renamingData is not null)
                {
                    // Setting ShouldApply on the loaded object lets importers of "RenamingData"
                    // see it as active without also importing "RenamingEnabled".
                    renamingData.ShouldApply = true;
                    shouldApplyRenaming = true;
                }
                container.ComposeExportedValue("RenamingData", renamingData);
                customLogger.LogInformation("Loading renaming file from location '{PathParameter}'", renamingPath);
            }
            catch (Exception)
            {
                logger?.LogError("Error loading the renaming file {PathParameter}", renamingPath);
                shouldApplyRenaming = false;
            }
        }
        container.ComposeExportedValue("RenamingEnabled", shouldApplyRenaming);
    }

    /// <summary>
    /// Relative paths are resolved against the current directory. A missing file, a null result or
    /// an exception all leave "OdbcDialectMappingData" unexported, and no enabled flag is exported
    /// for this file.
    /// </summary>
    private void LoadOdbcDialectMappingData(CompositionContainer container)
    {
        var odbcMappingPath = GetValue("OdbcDialectMappingFile");
        if (!string.IsNullOrEmpty(odbcMappingPath))
        {
            try
            {
                var fullPath = Path.GetFullPath(odbcMappingPath);
                if (!File.Exists(fullPath))
                {
                    logger?.LogWarning("ODBC dialect mapping file not found: '{FullPath}'", fullPath);
                    return;
                }
                var mappingData = JsonSerializer.Deserialize<global::Snowflake.SnowConvert.EtlToDbt.Configuration.OdbcDialectMappingData>(File.ReadAllText(fullPath));
                if (mappingData is not null)
                {
                    container.ComposeExportedValue("OdbcDialectMappingData", mappingData);
                    // The count is the number of entries in OdbcDialects, such as 3 for a file
                    // listing three connection mappings.
                    customLogger.LogInformation("Loaded ODBC dialect mapping file from '{FullPath}' with {MappingCount} connection mapping(s)", fullPath, mappingData.OdbcDialects.Count);
                }
                else
                {
                    logger?.LogWarning("ODBC dialect mapping file '{FullPath}' is empty or invalid", fullPath);
                }
            }
            catch (Exception ex)
            {
                customLogger.LogError(ex, "Error loading ODBC dialect mapping file from '{PathParameter}'", odbcMappingPath);
            }
        }
    }

    #endregion

    #region Oracle DataType Customization

    /// <summary>
    /// With no path, neither contract is exported and the method returns. When a file loads, the
    /// data is exported even if it has no types or columns, but "DataTypeCustomizationEnabled" is
    /// true only when it has at least one of them. A failure exports only the false flag.
    /// </summary>
    private void LoadDataTypeCustomization(CompositionContainer container)
    {
        var dataTypeCustomizationPath = GetValue("DataTypeCustomizationFile");
        if (string.IsNullOrEmpty(dataTypeCustomizationPath))
        {
            return;
        }
        try
        {
            var dataTypeCustomizationData = JsonSerializer.Deserialize<DataTypeCustomizationObject>(
                File.ReadAllText(dataTypeCustomizationPath));
            var dataTypeCustomizationEnabled = false;
            if (dataTypeCustomizationData is not null)
            {
                // An object parsed from a file that lists no types and no columns stays with
                // ShouldApply unset, so an empty customization does not count as enabled.
                if (dataTypeCustomizationData.HasTypes() || dataTypeCustomizationData.HasColumns())
                {
                    dataTypeCustomizationData.ShouldApply = true;
                    dataTypeCustomizationEnabled = true;
                }
            }
            container.ComposeExportedValue("DataTypeCustomization", dataTypeCustomizationData);
            container.ComposeExportedValue("DataTypeCustomizationEnabled", dataTypeCustomizationEnabled);
            customLogger.LogInformation("Loading data type customization file from location '{PathParameter}'", dataTypeCustomizationPath);
        }
        catch (Exception)
        {
            logger?.LogError("Error loading the data type customization file {PathParameter}", dataTypeCustomizationPath);
            container.ComposeExportedValue("DataTypeCustomizationEnabled", false);
        }
    }

    #endregion

    #region Helper Methods

    /// <summary>
    /// Directory.CreateDirectory also creates missing parent folders and does nothing if the folder
    /// already exists. Its errors are not caught here, so they propagate out of Configure.
    /// </summary>
    private void PrepareProjectDirectories(string projectPath, string artifactsPath)
    {
        if (string.IsNullOrEmpty(projectPath))
        {
            return;
        }

        Directory.CreateDirectory(projectPath);

        if (!string.IsNullOrEmpty(artifactsPath))
        {
            Directory.CreateDirectory(artifactsPath);
        }
    }

    /// <summary>
    /// Missing flags read as false and missing values as the empty string; every caller of these
    /// two helpers depends on those defaults.
    /// </summary>
    private bool GetFlag(string key) => executionParameters.GetAdditionalFlagParameter(key, false);
    private string GetValue(string key) => executionParameters.GetAdditionalParameter(key, "");

    /// <summary>
    /// Internal and static so it can be used without building a container; a hybrid-table target
    /// always wins over the configured value.
    /// </summary>
    internal static bool UseDatatypeForTarget(SfTableType targetTableType, bool configuredValue)
    {
        if (targetTableType == SfTableType.HybridTable)
        {
            return false;
        }

        return configuredValue;
    }

    #endregion

    #region Enum Parsers

    /// <summary>
    /// Enum.TryParse without an ignore-case argument is case-sensitive, so only the exact member
    /// name, or a numeric string, parses; anything else becomes Ansi.
    /// </summary>
    private static TdSessionMode GetSessionMode(string mode)
    {
        if (!Enum.TryParse<TdSessionMode>(mode, out var result))
        {
            return TdSessionMode.Ansi; // Default to Ansi on parse failure
        }
        return result;
    }

    /// <summary>
    /// Parsing ignores case, so "hybridtable" matches HybridTable; null, empty or unknown text
    /// gives Regular.
    /// </summary>
    private static SfTableType GetTargetTableType(string? type)
    {
        if (!Enum.TryParse<SfTableType>(type, true, out var result))
        {
            return SfTableType.Regular;
        }
        return result;
    }

    /// <summary>
    /// Case-sensitive like GetSessionMode; the empty default from GetValue therefore yields
    /// Standard.
    /// </summary>
    private static SupportedEncodings GetEncodingEnumValue(string encodingValue)
    {
        if (!Enum.TryParse<SupportedEncodings>(encodingValue, out var encodingType))
        {
            return SupportedEncodings.Standard;
        }
        return encodingType;
    }

    #endregion

    #region Hybrid Table Configuration

    /// <summary>
    /// Composes Hybrid-table CLI/config-file settings into the MEF container.
    /// CLI settings apply first; config-file settings remain fallback/augmentation.
    /// </summary>
    private void ComposeHybridTableDependencies(CompositionContainer container)
    {
        // Four table sources are merged: the HybridTables CLI list, the config file's Tables, the
        // CLI list file and the list file named in the config file. The config file's list path is
        // resolved against the current directory, not the config file's folder.
        var configFile = ReadHybridTableConfigFile(GetValue("HybridConfigFile"));
        var tableListLines = ReadHybridTableListFile(GetValue("HybridTableList"));
        var configFileTableListLines = ReadHybridTableListFile(configFile?.TableListFile);

        // A CLI value of "Standard" is treated as unset, so a non-standard mode from the config
        // file can still apply.
        var conversionMode = GetHybridTableConversionMode(GetValue("HybridTableConversionMode"), configFile?.Mode);
        var hybridTables = GetHybridTables(
            GetValue("HybridTables"),
            configFile?.Tables,
            tableListLines,
            configFileTableListLines);
        var includePatterns = MergeHybridPatternSet(GetValue("HybridInclude"), configFile?.IncludePatterns);
        var excludePatterns = MergeHybridPatternSet(GetValue("HybridExclude"), configFile?.ExcludePatterns);
        // null is passed for the CLI side, so source comment patterns come only from the config
        // file and the set is empty without one.
        var sourceCommentPatterns = MergeHybridPatternSet(null, configFile?.SourceCommentPatterns);
        var enableSecondaryIndexes = GetFlag("EnableHybridSecondaryIndexes");

        container.ComposeExportedValue("HybridTableConversionMode", conversionMode);
        container.ComposeExportedValue("HybridTables", hybridTables);
        container.ComposeExportedValue("HybridInclude", includePatterns);
        container.ComposeExportedValue("HybridExclude", excludePatterns);
        container.ComposeExportedValue("HybridSourceCommentPatterns", sourceCommentPatterns);
        container.ComposeExportedValue("EnableHybridSecondaryIndexes", enableSecondaryIndexes);
    }

    /// <summary>
    /// Order of precedence: a parsable, non-Standard CLI mode; then a parsable config file mode;
    /// then Standard. For example CLI "standard" with a config mode naming another valid member
    /// returns the config mode, and an empty CLI value also falls through to the config file.
    /// </summary>
    private HybridTableConversionMode GetHybridTableConversionMode(string? cliMode, string? configFileMode)
    {
        if (!string.Equals(cliMode, nameof(HybridTableConversionMode.Standard), StringComparison.OrdinalIgnoreCase) &&
            Enum.TryParse<HybridTableConversionMode>(cliMode, true, out var parsedCliMode))
        {
            return parsedCliMode;
        }

        if (Enum.TryParse<HybridTableConversionMode>(configFileMode, true, out var parsedConfigMode))
        {
            return parsedConfigMode;
        }

        return HybridTableConversionMode.Standard;
    }

    /// <summary>
    /// Union of all sources in a case-insensitive set. CLI entries are added first, so when
    /// "Orders" from the CLI and "ORDERS" from a list file collide, the CLI spelling is kept. Blank
    /// entries are dropped and the rest trimmed.
    /// </summary>
    private IReadOnlySet<string> GetHybridTables(
        string? cliHybridTables,
        IEnumerable<string>? configFileTables,
        IEnumerable<string>? cliTableListLines,
        IEnumerable<string>? configFileTableListLines)
    {
        var result = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var table in SplitHybridCommaList(cliHybridTables)
                               .Concat(configFileTables ?? [])
                               .Concat(FilterHybridTableListLines(cliTableListLines))
                               .Concat(FilterHybridTableListLines(configFileTableListLines)))
        {
            if (!string.IsNullOrWhiteSpace(table))
            {
                result.Add(table.Trim());
            }
        }

        return result;
    }

    /// <summary>
    /// Same merging as GetHybridTables but with two sources: CLI comma list first, then config file
    /// values, deduplicated ignoring case.
    /// </summary>
    private IReadOnlySet<string> MergeHybridPatternSet(string? cliValue, IEnumerable<string>? configFileValues)
    {
        var result = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var item in SplitHybridCommaList(cliValue).Concat(configFileValues ?? []))
        {
            if (!string.IsNullOrWhiteSpace(item))
            {
                result.Add(item.Trim());
            }
        }

        return result;
    }

    /// <summary>
    /// Splits on commas and drops empty pieces, so "a, ,b," gives "a" and "b"; null or whitespace
    /// input gives an empty sequence.
    /// </summary>
    private static IEnumerable<string> SplitHybridCommaList(string? raw)
    {
        if (string.IsNullOrWhiteSpace(raw))
        {
            return [];
        }

        return raw.Split(',')
            .Select(value => value.Trim())
            .Where(value => value.Length > 0);
    }

    /// <summary>
    /// Each line is trimmed before testing, so an indented "  # note" is dropped as a comment; only
    /// a leading '#' counts, and "t1 # x" is kept whole as a table name.
    /// </summary>
    private static IEnumerable<string> FilterHybridTableListLines(IEnumerable<string>? lines)
    {
        if (lines is null)
        {
            return [];
        }

        return lines
            .Select(line => line?.Trim())
            .Where(line => !string.IsNullOrEmpty(line) && line[0] != '#');
    }

    /// <summary>
    /// Returns null for an empty path, a missing file, a JSON null or any read or parse error, so
    /// callers must use null-conditional access on the result as ComposeHybridTableDependencies
    /// does.
    /// </summary>
    private HybridTableConfigFileData? ReadHybridTableConfigFile(string? pathParameter)
    {
        if (string.IsNullOrEmpty(pathParameter))
        {
            return null;
        }

        try
        {
            var fullPath = Path.GetFullPath(pathParameter);
            if (!File.Exists(fullPath))
            {
                logger?.LogWarning("Hybrid Table config file not found: '{FullPath}'", fullPath);
                return null;
            }

            var configFile = JsonSerializer.Deserialize<HybridTableConfigFileData>(File.ReadAllText(fullPath));
            if (configFile is null)
            {
                logger?.LogWarning("Hybrid Table config file '{FullPath}' is empty or invalid", fullPath);
            }
            else
            {
                customLogger.LogInformation("Loading Hybrid Table config file from location '" + fullPath + "'");
            }

            return configFile;
        }
        catch (Exception ex)
        {
            logger?.LogError(ex, "Error loading Hybrid Table config file from '" + pathParameter + "'");
            return null;
        }
    }

    /// <summary>
    /// Returns the raw lines unfiltered; blank and comment lines are removed later by
    /// FilterHybridTableListLines. Null means no path, a missing file or a read error.
    /// </summary>
    private string[]? ReadHybridTableListFile(string? pathParameter)
    {
        if (string.IsNullOrEmpty(pathParameter))
        {
            return null;
        }

        try
        {
            var fullPath = Path.GetFullPath(pathParameter);
            if (!File.Exists(fullPath))
            {
                logger?.LogWarning("Hybrid Table list file not found: '{FullPath}'", fullPath);
                return null;
            }

            customLogger.LogInformation("Loading Hybrid Table list file from location '" + fullPath + "'");
            return File.ReadAllLines(fullPath);
        }
        catch (Exception ex)
        {
            logger?.LogError(ex, "Error loading Hybrid Table list file from '" + pathParameter + "'");
            return null;
        }
    }

    #endregion
}
