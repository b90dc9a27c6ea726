/*
 * Holds key strings for migration settings and run state. Most values come from nameof and so
 * equal their member names, but several are literals whose spelling or casing differs from the
 * member, and a few values repeat ones found in other classes. Because these are const, each value
 * is copied into referencing code when that code is compiled, so a changed value takes effect
 * there only after a rebuild.
 */
namespace Miberia.Snow.Constants;

public static class MigrationVariableKey
{
    /// <summary>
    /// A nameof value changes when its member is renamed, and a literal value does not, so renaming
    /// a nameof member also renames its key.
    /// </summary>
    public const string SessionTimestamp = nameof(SessionTimestamp);
    /// <summary>
    /// TopLevelColumnName.PartitionKey has the same value, and so do SourceLanguage and
    /// MigrationId, further down.
    /// </summary>
    public const string PartitionKey = nameof(PartitionKey);
    public const string InputPath = nameof(InputPath);
    public const string InputFileCount = nameof(InputFileCount);
    public const string ReportsPath = nameof(ReportsPath);
    public const string AssessmentMode = nameof(AssessmentMode);
    public const string AppVersion = nameof(AppVersion);
    public const string SnowflakeAccountIdentifier = nameof(SnowflakeAccountIdentifier);
    public const string SnowflakeUser = nameof(SnowflakeUser);
    public const string AppType = nameof(AppType);
    public const string License = nameof(License);
    public const string CreateSession = nameof(CreateSession);
    public const string ElementsCategorizer = nameof(ElementsCategorizer);
    public const string OutputPath = nameof(OutputPath);
    public const string CreateEstimationReports = nameof(CreateEstimationReports);
    public const string CreateExceptionReport = nameof(CreateExceptionReport);
    public const string InputRepointing = nameof(InputRepointing);
    public const string SeldavexRepointing = nameof(SeldavexRepointing);
    /// <summary>
    /// This literal has a lowercase first letter, so it differs from "TrialModeValue" under an
    /// ordinal comparison; TrialModeEnabled, next, keeps the member's casing.
    /// </summary>
    public const string TrialModeValue = "trialModeValue";
    public const string TrialModeEnabled = nameof(TrialModeEnabled);
    public const string SerializeTransformedCode = nameof(SerializeTransformedCode);
    public const string GenerateLegacyTopLevelReports = nameof(GenerateLegacyTopLevelReports);
    public const string SourceLanguage = nameof(SourceLanguage);
    public const string RenamingData = nameof(RenamingData);
    public const string OwnerEmail = nameof(OwnerEmail);
    /// <summary>
    /// Has the same value as OraConversionOption.DataTypeCustomization;
    /// DataTypeCustomizationEnabled, further down, is a separate key.
    /// </summary>
    public const string DataTypeCustomization = nameof(DataTypeCustomization);
    public const string ConnectionMappingsFilePath = nameof(ConnectionMappingsFilePath);
    public const string GenerateFunctionsInventory = nameof(GenerateFunctionsInventory);
    /// <summary>
    /// Also begins with a lowercase letter, unlike the nameof keys around it.
    /// </summary>
    public const string ShouldLoadBuiltInSymbols = "shouldLoadBuiltInSymbols";
    public const string UserProvidedSymbolsPath = nameof(UserProvidedSymbolsPath);
    public const string ProjectContextPath = nameof(ProjectContextPath);
    public const string IsLightWeightVersion = nameof(IsLightWeightVersion);
    public const string EtlReplatformSourcesPath = nameof(EtlReplatformSourcesPath);
    public const string SaveEtlDotDag = nameof(SaveEtlDotDag);
    public const string SsisToSnowflakeScripting = nameof(SsisToSnowflakeScripting);
    public const string MaterializeAsDT = nameof(MaterializeAsDT);
    public const string ConsolidateDbtProjects = nameof(ConsolidateDbtProjects);
    public const string ConsolidateAsSingleDbtProject = nameof(ConsolidateAsSingleDbtProject);
    public const string InformaticaToSnowflakeScripting = nameof(InformaticaToSnowflakeScripting);
    public const string DataStageToSnowflakeScripting = nameof(DataStageToSnowflakeScripting);
    public const string PreviewFeatures = nameof(PreviewFeatures);
    public const string MigrationId = nameof(MigrationId);
    public const string PrintDelegatesVisited = nameof(PrintDelegatesVisited);
    /// <summary>
    /// Another literal that begins with a lowercase letter, so matching must keep its exact
    /// spelling.
    /// </summary>
    public const string AvoidStringTokenizationComparisons = "avoidStringTokenizationComparisons";
    public const string ForcePrettyPrint = nameof(ForcePrettyPrint);
    public const string DataTypeCustomizationEnabled = nameof(DataTypeCustomizationEnabled);
    public const string LogsPath = nameof(LogsPath);
    public const string EnableAITransformation = nameof(EnableAITransformation);
    public const string AiSkillsPath = nameof(AiSkillsPath);
    public const string OutputAISkills = nameof(OutputAISkills);
    public const string ProjectPath = nameof(ProjectPath);
    public const string ArtifactsPath = nameof(ArtifactsPath);
    public const string WorkingDirectory = nameof(WorkingDirectory);
    public const string EtlTargetBasePath = nameof(EtlTargetBasePath);
    public const string TaskScheduleTimezone = nameof(TaskScheduleTimezone);
    /// <summary>
    /// Has the same text as the EngineWorkFlow member ParseAndAssess; the enum member and this
    /// string are separate values, linked only by spelling.
    /// </summary>
    public const string ParseAndAssess = nameof(ParseAndAssess);
    public const string SaveCheckpointAfterSymbols = nameof(SaveCheckpointAfterSymbols);
    public const string SaveCheckpointAfterLineage = nameof(SaveCheckpointAfterLineage);
    public const string ResumeRepository = nameof(ResumeRepository);
    public const string ResumeFrom = nameof(ResumeFrom);
    public const string LineageCheckpointLoaded = nameof(LineageCheckpointLoaded);
    /// <summary>
    /// This literal is uppercase with underscores, unlike its member name, so it cannot be found by
    /// the member's spelling.
    /// </summary>
    public const string EfPostgresConnection = "SNOWCONVERT_EF_POSTGRES";
    /// <summary>
    /// ReSync has a capital S, while EngineWorkFlow spells Resync; "ReSync" and "Resync" differ
    /// under an ordinal comparison, and the same holds for MidwayReSync and MidwayResync.
    /// </summary>
    public const string ReSync = nameof(ReSync);
    public const string MidwayReSync = nameof(MidwayReSync);
    public const string MidwayMapping = nameof(MidwayMapping);
    public const string MidwayMappingFilePath = nameof(MidwayMappingFilePath);
    public const string MidwayWorkflow = nameof(MidwayWorkflow);
    public const string OverwriteWorkingDirectory = nameof(OverwriteWorkingDirectory);
    /// <summary>
    /// WhereFilter is a prefix of WhereFilteredPaths and MidwayMapping is a prefix of
    /// MidwayMappingFilePath, so prefix tests would match both keys of each pair.
    /// </summary>
    public const string WhereFilter = nameof(WhereFilter);
    public const string WhereFilteredPaths = nameof(WhereFilteredPaths);
    public const string WhereIncludeDependencies = nameof(WhereIncludeDependencies);
    public const string SourceId = nameof(SourceId);
    public const string ResyncChangesPath = nameof(ResyncChangesPath);
    public const string DisableRegistry = nameof(DisableRegistry);
    public const string SkipReports = nameof(SkipReports);
    public const string EwiTicketCreation = nameof(EwiTicketCreation);
    /// <summary>
    /// A display default rather than a key name; its value is a customer label that contains
    /// spaces.
    /// </summary>
    public const string EwiTicketCreationDefaultCustomer = "SnowConvert AI Customer";
    public const string EmitTranslationMapping = nameof(EmitTranslationMapping);
    public const string PbiMultiDb = nameof(PbiMultiDb);
    public const string PLTargetLanguage = nameof(PLTargetLanguage);
    /// <summary>
    /// RenamingOption is built from nameof(RenamingData), so its value is "RenamingData", the same
    /// as the RenamingData key; the two members name one key.
    /// </summary>
    public const string RenamingOption = nameof(RenamingData);
    public const string RenamingEnabled = nameof(RenamingEnabled);
    /// <summary>
    /// The value spells "EWIs" with capitals, so it differs from the member name
    /// "DisableEwisGeneration".
    /// </summary>
    public const string DisableEwisGeneration = "DisableEWIsGeneration";
    /// <summary>
    /// The value ends in "DataType" with a capital T, unlike the member name, and equals
    /// TdConversionOption.SplitPeriodDataType.
    /// </summary>
    public const string SplitPeriodDatatype = "SplitPeriodDataType";
    /// <summary>
    /// Has the same value as TdConversionOption.DisableTopologicalLevelReorder.
    /// </summary>
    public const string DisableTopologicalLevelReorder = nameof(DisableTopologicalLevelReorder);
    public const string WorkloadName = nameof(WorkloadName);
    public const string ConversionRateMode = nameof(ConversionRateMode);
    public const string Arrange = nameof(Arrange);
    /// <summary>
    /// EtlArrange is a prefix of EtlArrangeOnly; the two keys differ only in the Only suffix.
    /// </summary>
    public const string EtlArrange = nameof(EtlArrange);
    public const string EtlArrangeOnly = nameof(EtlArrangeOnly);
    public const string Strict = nameof(Strict);
    public const string ResolveInformaticaParametersPmRoot = nameof(ResolveInformaticaParametersPmRoot);
    public const string CustomSchema = nameof(CustomSchema);
    /// <summary>
    /// CustomDatabase maps to the plain value "Database", not to its member name.
    /// </summary>
    public const string CustomDatabase = "Database";
    public const string UseExistingNameQualification = nameof(UseExistingNameQualification);
    public const string CommentIfMissingDependencies = nameof(CommentIfMissingDependencies);
    public const string SerializeXml = nameof(SerializeXml);
    public const string Encoding = nameof(Encoding);
    public const string OutputEncryptionKey = nameof(OutputEncryptionKey);
    public const string TargetLag = nameof(TargetLag);
    public const string Warehouse = nameof(Warehouse);
    /// <summary>
    /// ConfigDefaultValues.ProjectName holds the default value "CUSTOMER", while this member holds
    /// the key "ProjectName".
    /// </summary>
    public const string ProjectName = nameof(ProjectName);
    public const string TransformExternalTablesToRegular = nameof(TransformExternalTablesToRegular);
    public const string AddPartitionedColumnsToTableDefinition = nameof(AddPartitionedColumnsToTableDefinition);
    public const string TablesTransformationTarget = nameof(TablesTransformationTarget);
    public const string DisableUseDatabaseGeneration = nameof(DisableUseDatabaseGeneration);
    public const string GenerateSnowflakeBindableFormat = nameof(GenerateSnowflakeBindableFormat);
    public const string GenerateSourceBindableFormat = nameof(GenerateSourceBindableFormat);
    public const string SourceBindablePath = nameof(SourceBindablePath);
    public const string DatabaseBindingsPath = nameof(DatabaseBindingsPath);
    public const string UseIntervalDatatype = nameof(UseIntervalDatatype);
    public const string UsePeriodDatatype = nameof(UsePeriodDatatype);
    public const string EnableDynamicSqlAnalysis = nameof(EnableDynamicSqlAnalysis);
    /// <summary>
    /// The value adds a "Data" suffix that the member name lacks.
    /// </summary>
    public const string OdbcDialectMapping = "OdbcDialectMappingData";
    /// <summary>
    /// nameof gives "HybridTableConversionMode" here, the same text as the enum type name, so the
    /// key and the type are spelled alike.
    /// </summary>
    public const string HybridTableConversionMode = nameof(HybridTableConversionMode);
    public const string HybridTables = nameof(HybridTables);
    public const string EnableHybridSecondaryIndexes = nameof(EnableHybridSecondaryIndexes);
    public const string HybridTableList = nameof(HybridTableList);
    public const string HybridInclude = nameof(HybridInclude);
    public const string HybridExclude = nameof(HybridExclude);
    public const string HybridConfigFile = nameof(HybridConfigFile);
    public const string HybridSourceCommentPatterns = nameof(HybridSourceCommentPatterns);
    public const string DbtPreprocessing = nameof(DbtPreprocessing);
    public const string Dbt = nameof(Dbt);
    public const string AssessmentDatabase = nameof(AssessmentDatabase);
    public const string AssessmentDatabaseConnection = nameof(AssessmentDatabaseConnection);
}
