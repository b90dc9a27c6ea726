/*
 * Holds the settings of one migration run, received through MEF as named imports on a single
 * constructor and exposed as properties. Most values are copied as given, but a few are
 * normalized: missing hybrid-table sets become empty case-insensitive sets, and a missing source
 * language or workload name gets a placeholder. Product name and version are read from the
 * executing assembly's file version. The constructor derives the engine workflow from five flags,
 * so those flags must be assigned before that step. The identifier comparer for hybrid table names
 * is built lazily from the source language and an optional symbol table provider.
 */
using Miberia.Snow.Constants;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Reflection;
using Miberia.Snow.Configuration;

namespace Miberia.Snow.Assessment;

[Export(typeof(IMigrationDataService))]
public class MigrationDataService: IMigrationDataService
{
    /// <summary>
    /// Fallback text for values that may be absent (product name, product version, workload name)
    /// and the fixed answer for system RAM, CPU and admin status.
    /// </summary>
    private const string NotProvided="Data not provided";

    /// <summary>
    /// Kept as imported, possibly null; WorkloadName substitutes the fallback on read.
    /// </summary>
    private readonly string workloadName;
    /// <summary>
    /// Version resource of the assembly running this code, read once in the constructor;
    /// ProductName and ConversionCore come from it.
    /// </summary>
    private readonly FileVersionInfo fileVersionInfo;
    /// <summary>
    /// Deferred, so the comparer is created only when HybridTableNameComparer is first read, not
    /// during composition.
    /// </summary>
    private readonly Lazy<IdentifierNameComparer> hybridTableNameComparer;

    /// <summary>
    /// MEF calls this constructor with one value per named contract. Imports without AllowDefault
    /// must have a matching export, or composition of this part fails; imports with AllowDefault
    /// may be missing.
    /// </summary>
    [ImportingConstructor]
    public MigrationDataService(
        [Import("AppVersion")] string appVersion, 
        [Import("PLTargetLanguage")] TargetLanguages pLTargetLanguage, 
        [Import("PartitionKey")] string partitionKey, 
        [Import("License")] string licenseData,
        [Import("CreateSession")] string createSession,
        [Import("Arrange")] bool preprocessed,
        [Import("SessionTimestamp")] string sessionTimestamp,
        [Import("Warehouse")] string warehouseName,
        [Import("TargetLag")] string targetLagValue,
        [Import("ProjectName")] string projectName,
        [Import("InputPath")] string inputPath,
        [Import("ParseAndAssess", AllowDefault = true)] bool parseAndAssess = false,
        [Import("ReSync", AllowDefault = true)] bool reSync = false,
        [Import("MidwayReSync", AllowDefault = true)] bool midwayReSync = false,
        [Import("MidwayMapping", AllowDefault = true)] bool midwayMapping = false,
        [Import("MidwayMappingFilePath", AllowDefault = true)] string? midwayMappingFilePath = null,
        [Import("MidwayWorkflow", AllowDefault = true)] bool midwayWorkflow = false,
        [Import("OverwriteWorkingDirectory", AllowDefault = true)] bool overwriteWorkingDirectory = false,
        [Import("ProjectPath", AllowDefault = true)] string? projectPath = null,
        [Import("ArtifactsPath", AllowDefault = true)] string? artifactsPath = null,
        [Import("WorkingDirectory", AllowDefault = true)] string? workingDirectory = null,
        [Import("EtlTargetBasePath", AllowDefault = true)] string? etlTargetBasePath = null,
        [Import("SourceLanguage", AllowDefault = true)] string? sourceLanguage = null,
        [Import("WorkloadName", AllowDefault = true)] string? workloadName = null,
        [Import("EtlReplatformSourcesPath", AllowDefault = true)] string? etlInputPath = null,
        [Import("TransformExternalTablesToRegular", AllowDefault = true)] bool transformExternalTablesToRegular = false,
        [Import("AddPartitionedColumnsToTableDefinition", AllowDefault = true)] bool addPartitionedColumnsToTableDefinition = false,
        [Import("MigrationId", AllowDefault = true)] string migrationId = "Not Provided",
        [Import("OutputPath", AllowDefault = true)] string outputpath ="",
        [Import("TablesTransformationTarget", AllowDefault = true)] SfTableType targetTableType = SfTableType.HybridTable,
        [Import("HybridTableConversionMode", AllowDefault = true)] HybridTableConversionMode hybridTableConversionMode = HybridTableConversionMode.Auto,
        [Import("HybridTables", AllowDefault = true)] IReadOnlySet<string>? hybridTables = null,
        [Import("HybridInclude", AllowDefault = true)] IReadOnlySet<string>? hybridIncludePatterns = null,
        [Import("HybridExclude", AllowDefault = true)] IReadOnlySet<string>? hybridExcludePatterns = null,
        [Import("HybridSourceCommentPatterns", AllowDefault = true)] IReadOnlySet<string>? hybridSourceCommentPatterns = null,
        [Import(AllowDefault = true)] ISymbolTableProvider? symbolTableProvider = null,
        [Import("EnableHybridSecondaryIndexes", AllowDefault = true)] bool enableHybridSecondaryIndexes = true,
        [Import("SnowflakeAccountIdentifier", AllowDefault = true)] string snowflakeAccountIdentifier = "ACCOUNT_NOT_PROVIDED",
        [Import("SnowflakeUser", AllowDefault = true)] string snowflakeUser = "USER_NOT_PROVIDED",
        [Import("AppType", AllowDefault = true)] string appType = "APP_TYPE_NOT_PROVIDED",
        [Import("DisableUseDatabaseGeneration", AllowDefault = true)] bool disableUseDatabaseGeneration = false,
        [Import("GenerateSnowflakeBindableFormat", AllowDefault = true)] bool generateSnowflakeBindableFormat = false,
        [Import("GenerateSourceBindableFormat", AllowDefault = true)] bool generateSourceBindableFormat = false,
        [Import("SourceBindablePath", AllowDefault = true)] string sourceBindablePath = null,
        [Import("ReportsPath", AllowDefault = true)] string? reportsPath = null,
        [Import("DatabaseBindingsPath", AllowDefault = true)] string? databaseBindingsPath = null,
        [Import("WhereFilteredPaths", AllowDefault = true)] HashSet<string>? whereFilteredPaths = null,
        [Import("SourceId", AllowDefault = true)] string? sourceId = null,
        [Import("ResyncChangesPath", AllowDefault = true)] string? resyncChangesPath = null,
        [Import("DisableRegistry", AllowDefault = true)] bool disableRegistry = false,
        [Import("UseIntervalDatatype", AllowDefault = true)] bool useIntervalDatatype = true,
        [Import("UsePeriodDatatype", AllowDefault = true)] bool usePeriodDatatype = true,
        [Import("EnableDynamicSqlAnalysis", AllowDefault = true)] bool enableDynamicSqlAnalysis = false,
        [Import("CustomSchema", AllowDefault = true)] string customSchema = "",
        [Import("Database", AllowDefault = true)] string customDatabase = "",
        [Import("UseExistingNameQualification", AllowDefault = true)] bool useExistingNameQualification = false,
        [Import("CommentIfMissingDependencies", AllowDefault = true)] bool commentIfMissingDependencies = false,
        [Import("avoidStringTokenizationComparisons", AllowDefault = true)] bool avoidStringTokenizationComparisons = false,
        [Import("SerializeTransformedCode", AllowDefault = true)] bool serializeTransformedCode = true,
        [Import("ProjectContextPath", AllowDefault = true)] string projectContextPath = null,
        [Import("ConversionRateMode", AllowDefault = true)] string conversionRateMode = "",
        [Import("DisableEWIsGeneration", AllowDefault = true)] bool disableEwisGeneration = false,
        [Import("SplitPeriodDataType", AllowDefault = true)] bool splitPeriodDatatype = false,
        [Import("DisableTopologicalLevelReorder", AllowDefault = true)] bool disableTopologicalLevelReorder = false,
        [Import("Encoding", AllowDefault = true)] SupportedEncodings encoding = SupportedEncodings.UTF8NoBom,
        [Import("InformaticaToSnowflakeScripting", AllowDefault = true)] bool informaticaToSnowflakeScripting = false,
        [Import("SsisToSnowflakeScripting", AllowDefault = true)] bool ssisToSnowflakeScripting = false,
        [Import("ConsolidateDbtProjects", AllowDefault = true)] bool consolidateDbtProjects = false,
        [Import("RenamingEnabled", AllowDefault = true)] bool renamingEnabled = false,
        [Import("EnableAITransformation", AllowDefault = true)] bool enableAiTransformation = false,
        [Import("AiSkillsPath", AllowDefault = true)] string aiCustomSkillsPath = null,
        [Import("OutputAISkills", AllowDefault = true)] bool outputAiSkills = false,
        [Import("PbiMultiDb", AllowDefault = true)] bool pbiMultiDb = false,
        [Import("AssessmentDatabase", AllowDefault = true)] string? assessmentDatabase = null,
        [Import("AssessmentDatabaseConnection", AllowDefault = true)] string? assessmentDatabaseConnection = null,
        [Import("ConsolidateAsSingleDbtProject", AllowDefault = true)] bool consolidateAsSingleDbtProject = false,
        [Import("DataStageToSnowflakeScripting", AllowDefault = true)] bool dataStageToSnowflakeScripting = false
    ) 
    {
        // These five flags feed DetermineEngineWorkFlow, which reads the properties rather than
        // the parameters, so they have to be set before that call.
        ParseAndAssess = parseAndAssess;
        ReSync = reSync;
        MidwayReSync = midwayReSync;
        // MidwayMapping outranks MidwayReSync and ReSync in the workflow choice even though it is
        // assigned after them. The order among the five assignments does not matter; they only
        // need to come before DetermineEngineWorkFlow.
        MidwayMapping = midwayMapping;
        MidwayMappingFilePath = midwayMappingFilePath;
        MidwayWorkflow = midwayWorkflow;
        OverwriteWorkingDirectory = overwriteWorkingDirectory;
        // WorkingDirectory and EtlTargetBasePath are stored as given, and are null when not
        // imported.
        WorkingDirectory = workingDirectory;
        EtlTargetBasePath = etlTargetBasePath;
        // Example: ParseAndAssess false, MidwayMapping true and ReSync true gives MidwayMapping,
        // because MidwayMapping is tested before ReSync. If this line moved above the flag
        // assignments, every flag would still read false and the result would always be
        // RegularConversion.
        EngineWorkFlow = DetermineEngineWorkFlow();
        // The file version resource at the executing assembly's location supplies the product name
        // and version.
        fileVersionInfo =
            FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
        AppVersion = appVersion;
        // True only for the SnowScript target; the full target value is kept in
        // ProcedureTargetLanguage.
        SnowScript = pLTargetLanguage == TargetLanguages.SnowScript;
        LicenseData = licenseData;
        PartitionKey = partitionKey;
        this.workloadName = workloadName;
        CreateSession = createSession;
        Preprocessed = preprocessed;
        SessionTimestamp = sessionTimestamp;
        AssessmentDatabase = assessmentDatabase;
        AssessmentDatabaseConnection = assessmentDatabaseConnection;
        // WarehouseName and TargetLagValue are required imports, but their properties stay
        // writable afterwards.
        WarehouseName = warehouseName;
        TargetLagValue = targetLagValue;
        ProjectName = projectName;
        // A null source language becomes the text "Not Provided", which is not the NotProvided
        // constant's text; the lazy comparer below reads this substituted value.
        SourceLanguage =  sourceLanguage ?? "Not Provided";
        InputPath = inputPath;
        EtlInputPath = etlInputPath;
        TransformExternalTablesToRegular = transformExternalTablesToRegular;
        AddPartitionedColumnsToTableDefinition = addPartitionedColumnsToTableDefinition;
        MigrationId = migrationId;
        OutputPath = outputpath;
        // TargetTableType starts from the import but, like the two external-table settings, can be
        // changed later through its setter.
        TargetTableType = targetTableType;
        HybridTableConversionMode = hybridTableConversionMode;
        // Missing sets are replaced by empty sets that compare names ignoring case; a supplied set
        // is kept as passed, with whatever comparer it was built with.
        HybridTables = hybridTables ?? new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        HybridIncludePatterns = hybridIncludePatterns ?? new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        HybridExcludePatterns = hybridExcludePatterns ?? new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        HybridSourceCommentPatterns = hybridSourceCommentPatterns ?? new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // The factory runs on the first read of HybridTableNameComparer. It uses SourceLanguage as
        // set above and the symbol table provider, which is null when no provider is imported.
        // Lazy's default mode runs it at most once, even across threads.
        hybridTableNameComparer = new Lazy<IdentifierNameComparer>(() => IdentifierNameComparerFactory.Create(SourceLanguage, symbolTableProvider));
        EnableHybridSecondaryIndexes = enableHybridSecondaryIndexes;
        SnowflakeAccountIdentifier = snowflakeAccountIdentifier;
        SnowflakeUser = snowflakeUser;
        AppType = appType;
        ArtifactsPath = artifactsPath;  
        ProjectPath= projectPath;
        DisableUseDatabaseGeneration = disableUseDatabaseGeneration;
        GenerateSnowflakeBindableFormat = generateSnowflakeBindableFormat;
        GenerateSourceBindableFormat = generateSourceBindableFormat;
        SourceBindablePath = sourceBindablePath;
        ReportsPath = reportsPath;
        DatabaseBindingsPath = databaseBindingsPath;
        // Unlike the hybrid sets, a missing WhereFilteredPaths stays null.
        WhereFilteredPaths = whereFilteredPaths;
        SourceId = sourceId;
        ResyncChangesPath = resyncChangesPath;
        DisableRegistry = disableRegistry;
        UseIntervalDatatype = useIntervalDatatype;
        UsePeriodDatatype = usePeriodDatatype;
        EnableDynamicSqlAnalysis = enableDynamicSqlAnalysis;
        ProcedureTargetLanguage  = pLTargetLanguage;
        CustomSchema = customSchema;
        CustomDatabase = customDatabase;
        UseExistingNameQualification = useExistingNameQualification;
        CommentIfMissingDependencies = commentIfMissingDependencies;
        AvoidStringTokenizationComparisons = avoidStringTokenizationComparisons;
        SerializeTransformedCode = serializeTransformedCode;
        ProjectContextPath = projectContextPath;
        ConversionRateMode = conversionRateMode;
        DisableEwisGeneration = disableEwisGeneration;
        SplitPeriodDatatype = splitPeriodDatatype;
        DisableTopologicalLevelReorder = disableTopologicalLevelReorder;
        Encoding = encoding;
        InformaticaToSnowflakeScripting = informaticaToSnowflakeScripting;
        SsisToSnowflakeScripting = ssisToSnowflakeScripting;
        DataStageToSnowflakeScripting = dataStageToSnowflakeScripting;
        ConsolidateDbtProjects = consolidateDbtProjects;
        ConsolidateAsSingleDbtProject = consolidateAsSingleDbtProject;
        RenamingEnabled = renamingEnabled;
        EnableAiTransformation = enableAiTransformation;
        AiCustomSkillsPath = aiCustomSkillsPath;
        OutputAiSkills = outputAiSkills;
        PbiMultiDb = pbiMultiDb;
    }

    /// <summary>
    /// Falls back to the NotProvided text when the version resource has no product name.
    /// </summary>
    public string ProductName => fileVersionInfo.ProductName ?? NotProvided;

    public string LicenseData { get; }

    public bool SnowScript { get; }

    /// <summary>
    /// Product version from the same resource, with the same fallback.
    /// </summary>
    public string ConversionCore => fileVersionInfo.ProductVersion ?? NotProvided;

    public string PartitionKey { get; }

    public string WorkloadName => workloadName ?? NotProvided;

    public bool ParseAndAssess { get; }

    public bool ReSync { get; }

    public bool MidwayReSync { get; }

    public bool MidwayMapping { get; }

    public string? MidwayMappingFilePath { get; }

    public bool MidwayWorkflow { get; }

    public bool OverwriteWorkingDirectory { get; }

    /// <summary>
    /// Set once in the constructor from the workflow flags; DetermineEngineWorkFlow gives the
    /// priority order.
    /// </summary>
    public EngineWorkFlow EngineWorkFlow { get; }

    public string? ProjectPath { get; }

    public string? ArtifactsPath { get; }

    public string? WorkingDirectory { get; }

    public string? EtlTargetBasePath { get; }

    public string AppVersion { get; }

    public string CreateSession { get; }

    /// <summary>
    /// These three always return the NotProvided text; no system information is read.
    /// </summary>
    public string SystemRam => NotProvided;

    public string SystemCpu => NotProvided;

    public string RunAsAdmin => NotProvided;

    public bool Preprocessed { get; }

    public string SessionTimestamp { get; }

    public string? AssessmentDatabase { get; }

    public string? AssessmentDatabaseConnection { get; }

    /// <summary>
    /// WarehouseName and TargetLagValue can be reassigned after construction, unlike most settings
    /// here.
    /// </summary>
    public string WarehouseName { get; set; }

    public string TargetLagValue { get; set; }

    public string ProjectName { get; }

    public string SourceLanguage { get; }

    public string InputPath { get; }

    public string? OutputPath { get; }

    public string SnowflakeAccountIdentifier { get; }
    
    public string SnowflakeUser { get; }
    
    public string AppType { get; }
    
    public string? EtlInputPath { get; }


    /// <summary>
    /// These three table settings are also writable after construction, so readers may see values
    /// that differ from the imports.
    /// </summary>
    public bool TransformExternalTablesToRegular { get; set; }

    public bool AddPartitionedColumnsToTableDefinition { get; set; }
    public string MigrationId { get; }
    
    public SfTableType TargetTableType { get; set; }

    public HybridTableConversionMode HybridTableConversionMode { get; }

    /// <summary>
    /// Never null after construction: it holds either the imported set or an empty case-insensitive
    /// one.
    /// </summary>
    public IReadOnlySet<string> HybridTables { get; }

    /// <summary>
    /// The include, exclude and comment pattern sets follow the same rule: imported as given, or
    /// empty and case-insensitive.
    /// </summary>
    public IReadOnlySet<string> HybridIncludePatterns { get; }

    public IReadOnlySet<string> HybridExcludePatterns { get; }

    public IReadOnlySet<string> HybridSourceCommentPatterns { get; }

    /// <summary>
    /// Reading this triggers the deferred comparer creation; later reads return the same instance.
    /// </summary>
    public IdentifierNameComparer HybridTableNameComparer => hybridTableNameComparer.Value;

    public bool EnableHybridSecondaryIndexes { get; }

    public bool DisableUseDatabaseGeneration { get; }

    public bool GenerateSnowflakeBindableFormat { get; }

    public bool GenerateSourceBindableFormat { get; }

    public string? SourceBindablePath { get; }

    public string? ReportsPath { get; }

    public string? DatabaseBindingsPath { get; }

    public HashSet<string>? WhereFilteredPaths { get; }

    public string? SourceId { get; }

    public string? ResyncChangesPath { get; }

    public bool DisableRegistry { get; }

    public bool UseIntervalDatatype { get; }

    public bool UsePeriodDatatype { get; }
    public bool EnableDynamicSqlAnalysis { get; }

    /// <summary>
    /// The full target language passed to the constructor; SnowScript is the boolean view of the
    /// same value.
    /// </summary>
    public TargetLanguages ProcedureTargetLanguage { get; }

    public string CustomSchema { get; }

    public string CustomDatabase { get; }

    public bool UseExistingNameQualification { get; }

    public bool CommentIfMissingDependencies { get; }

    public bool AvoidStringTokenizationComparisons { get; }
    public bool SerializeTransformedCode { get; }

    public string? ProjectContextPath { get; }

    public string ConversionRateMode { get; }

    public bool DisableEwisGeneration { get; }

    public bool SplitPeriodDatatype { get; }

    public bool DisableTopologicalLevelReorder { get; }

    public SupportedEncodings Encoding { get; }

    public bool InformaticaToSnowflakeScripting { get; }

    public bool SsisToSnowflakeScripting { get; }

    public bool DataStageToSnowflakeScripting { get; }

    public bool ConsolidateDbtProjects { get; }

    public bool ConsolidateAsSingleDbtProject { get; }

    public bool PbiMultiDb { get; }

    public bool RenamingEnabled { get; }

    public bool EnableAiTransformation { get; }

    public string? AiCustomSkillsPath { get; }

    public bool OutputAiSkills { get; }

    /// <summary>
    /// Picks one workflow by fixed priority: ParseAndAssess, then MidwayMapping, MidwayReSync,
    /// ReSync and OverwriteWorkingDirectory. The first true flag wins, so combining flags never
    /// produces a mixed mode. MidwayWorkflow and the other flags take no part in the choice.
    /// </summary>
    private EngineWorkFlow DetermineEngineWorkFlow()
    {
        if (ParseAndAssess)
        {
            return EngineWorkFlow.ParseAndAssess;
        }
        if (MidwayMapping)
        {
            return EngineWorkFlow.MidwayMapping;
        }
        if (MidwayReSync)
        {
            return EngineWorkFlow.MidwayResync;
        }
        if (ReSync)
        {
            return EngineWorkFlow.Resync;
        }
        if (OverwriteWorkingDirectory)
        {
            // OverwriteWorkingDirectory yields an override conversion only when no resync, mapping
            // or parse-and-assess flag is set.
            return EngineWorkFlow.OverrideConversion;
        }
        // Reached only when all five flags are false.
        return EngineWorkFlow.RegularConversion;
    }
}
