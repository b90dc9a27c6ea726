using Miberia.Snow.Constants;
using Miberia.Snow.Configuration;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Snow.Assessment;
/// <summary>
/// Run settings for a migration: paths, session and account, target options and feature switches.
/// </summary>
public interface IMigrationDataService
{
    /// <summary>
    /// Flags that select the run's workflow mode.
    /// </summary>
    bool ParseAndAssess { get; }
    bool ReSync { get; }
    bool MidwayReSync { get; }
    bool MidwayMapping { get; }
    /// <summary>
    /// File path used when MidwayMapping is set.
    /// </summary>
    string MidwayMappingFilePath { get; }
    /// <summary>
    /// Fully-automatic MidwayMode: baseline PhCall assessment + assessor-aided mapping + ReSync + regeneration.
    /// </summary>
    bool MidwayWorkflow { get; }
    bool OverwriteWorkingDirectory { get; }
    EngineWorkFlow EngineWorkFlow { get; }
    string ProjectPath { get; }
    string ArtifactsPath { get; }
    string WorkingDirectory { get; }
    string EtlTargetBasePath { get; }
    string AppVersion { get; }
    string SnowflakeAccountIdentifier { get; }
    string SnowflakeUser { get; }
    string AppType { get; }  
    string ProductName { get; }  
    string LicenseData { get; }  
    bool SnowScript { get; }
    string ConversionCore { get; }
    /// <summary>
    /// Used as the session id, for example by ExceptionsCalculator.
    /// </summary>
    string PartitionKey { get; }
    string WorkloadName { get; }
    string CreateSession { get; }
    string SystemRam { get; }
    string SystemCpu { get; }
    string RunAsAdmin { get; }
    bool Preprocessed { get; }
    string SessionTimestamp { get; }
    /// <summary>
    /// Name and connection string of the assessment database.
    /// </summary>
    string AssessmentDatabase { get; }
    string AssessmentDatabaseConnection { get; }
    string WarehouseName { get; }
    string TargetLagValue { get; }
    string ProjectName { get; }
    string SourceLanguage { get; }
    string InputPath { get; }
    string OutputPath { get; }
    string EtlInputPath { get; }
    bool TransformExternalTablesToRegular { get; }
    bool AddPartitionedColumnsToTableDefinition { get; }

    bool EnableDynamicSqlAnalysis { get; }
    string MigrationId { get; }
    /// <summary>
    /// Target table type; the hybrid settings below pick which tables become hybrid.
    /// </summary>
    SfTableType TargetTableType { get; }
    HybridTableConversionMode HybridTableConversionMode { get; }
    IReadOnlySet<string> HybridTables { get; }
    /// <summary>
    /// Include and exclude name patterns for selecting hybrid tables.
    /// </summary>
    IReadOnlySet<string> HybridIncludePatterns { get; }
    IReadOnlySet<string> HybridExcludePatterns { get; }
    /// <summary>
    /// Comparer used to match hybrid table names.
    /// </summary>
    IdentifierNameComparer HybridTableNameComparer { get; }
    IReadOnlySet<string> HybridSourceCommentPatterns { get; }
    bool EnableHybridSecondaryIndexes { get; }
    bool DisableUseDatabaseGeneration { get; }
    bool GenerateSnowflakeBindableFormat { get; }
    bool GenerateSourceBindableFormat { get; }
    string SourceBindablePath { get; }
    string ReportsPath { get; }
    string DatabaseBindingsPath { get; }
    /// <summary>
    /// Paths to which a WHERE filter applies.
    /// </summary>
    HashSet<string> WhereFilteredPaths { get; }
    string SourceId { get; }
    string ResyncChangesPath { get; }
    bool DisableRegistry { get; }
    bool UseIntervalDatatype { get; }
    bool UsePeriodDatatype { get; }
    TargetLanguages ProcedureTargetLanguage { get; }
    string CustomSchema { get; }
    string CustomDatabase { get; }
    bool UseExistingNameQualification { get; }
    /// <summary>
    /// When dependency resolution fails, comment out only the assigned transformation
    /// with a MissingDependency marker instead of throwing an exception.
    /// </summary>
    bool CommentIfMissingDependencies { get; }
    bool AvoidStringTokenizationComparisons { get; }
    bool SerializeTransformedCode { get; }
    string ProjectContextPath { get; }
    /// <summary>
    /// Kept as a raw string here; the ConversionRateMode enum has the parsed values.
    /// </summary>
    string ConversionRateMode { get; }
    /// <summary>
    /// Disables generation of the EWIS component. When true, EWI generation
    /// and reporting will be bypassed for the current migration run.
    /// </summary>
    bool DisableEwisGeneration { get; }
    /// <summary>
    /// Splits PERIOD(...) columns into sibling _START/_END columns.
    /// </summary>
    bool SplitPeriodDatatype { get; }
    /// <summary>
    /// Disables topological-level reordering for execution script and report outputs.
    /// </summary>
    bool DisableTopologicalLevelReorder { get; }
    /// <summary>
    /// Encoding type for source and generated files.
    /// Defaults to UTF-8.
    /// </summary>
    SupportedEncodings Encoding { get; }
    /// <summary>
    /// Enables Informatica to Snowflake conversion via SC Scripting (WriteCode/uws compilation).
    /// Auto-enabled when SourceLanguage=InformaticaToSnowflake and true by default.
    /// </summary>
    bool InformaticaToSnowflakeScripting { get; }
    /// <summary>
    /// Enables SSIS to Snowflake conversion via SC Scripting (WriteCode/uws compilation).
    /// Auto-enabled when SourceLanguage=SSISToSnowflake and true by default.
    /// </summary>
    bool SsisToSnowflakeScripting { get; }
    /// <summary>
    /// Enables DataStage to Snowflake conversion via SC Scripting (WriteCode/uws compilation).
    /// Auto-enabled when SourceLanguage=DataStageToSnowflake and true by default.
    /// </summary>
    bool DataStageToSnowflakeScripting { get; }
    /// <summary>
    /// When true, KnimeToDbt per-workflow projects are merged into shared snowconvert/{dbtModelsDir}, seeds, and macros at the project root.
    /// </summary>
    bool ConsolidateDbtProjects { get; }

    /// <summary>
    /// When true, KnimeToDbt per-workflow projects are merged into one valid dbt project at the root (single dbt_project.yml and one models/, seeds/, analyses/). Implies consolidated output.
    /// </summary>
    bool ConsolidateAsSingleDbtProject { get; }

    /// <summary>
    /// Switch for multi-database PBI output.
    /// </summary>
    bool PbiMultiDb { get; }

    /// <summary>
    /// When false, naming standardization is skipped entirely.
    /// ENTITY/field naming transformations are replaced with identity and reserved-keyword / type quoting is
    /// applied on every consumer code path.
    /// Defaults to true. Any config value other than "false" is treated as true.
    /// </summary>
    bool RenamingEnabled { get; }

    /// <summary>
    /// When true, the AI transformation pipeline runs against conversion-unit output folders
    /// after the host pipeline finishes.
    /// </summary>
    bool EnableAiTransformation { get; }

    /// <summary>
    /// Relative path (under ProjectContextPath) where .snowskill custom skill files live.
    /// When null or empty, only built-in skills are used.
    /// </summary>
    string AiCustomSkillsPath { get; }

    /// <summary>
    /// When true, the built-in .snowskill skill files are extracted to the
    /// reports directory inside an "installed-skills" folder. The customer can
    /// copy this folder into their project and point AiCustomSkillsPath at it.
    /// </summary>
    bool OutputAiSkills { get; }
}
