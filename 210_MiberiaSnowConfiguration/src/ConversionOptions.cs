/*
 * Declares the command-line options for a conversion run, bound by the CommandLine parser library.
 * Each public property carries an OptionAttribute that gives its short letter and/or long name,
 * whether it is required, its default and its help text. The parser creates an instance, sets each
 * property from the matching argument or from its Default, and hands the object to later code.
 * Input and output are the only required options. The dialect subclasses at the end inherit every
 * base option and add their own. Rules between options, such as customschema versus RenamingFile
 * or HybridTables with Selective mode, appear only in help text, and nothing in these classes
 * checks them.
 */
using System.Text;
using CommandLine;
using Miberia.Snow.Constants;

namespace Miberia.Snow.Configuration;

/// <summary>
/// Holds data only, with no logic. The parser fills public settable properties, so a new option
/// needs a public get/set property with an Option attribute. The single-letter names used here (d,
/// w, s, g, l, e, i, r, z, b, o, t, m, c, p) are all distinct, so a new short name must avoid them.
/// </summary>
public class ConversionOptionsCmd
{
    private const string RenamingFileHelpText = "The path to the JSON file that specifies new names for objects (Databases, Schemas, Tables, Views, …) and, for Druid native-query conversion, optional table-scoped Columns maps (and ColumnsRegex). This parameter can't be used with the customSchema argument";

    private const string OdbcDialectMappingFileHelpText = "The path to the JSON file that maps ODBC connection names (DBDNAME) to SQL dialects. Used when Informatica sources have DATABASETYPE='ODBC' to determine which dialect-specific SQL converter to use.";

    /// <summary>
    /// This is a const because attribute arguments must be compile-time constants. The customschema
    /// option below takes its HelpText from it.
    /// </summary>
    private const string CustomSchemaHelpText = "The custom schema name to apply. If not specified, either PUBLIC or the original database name will be used. Example: db1.MyCustomSchema.Table1. This parameter can't be used with the RenamingFile argument";

    /// <summary>
    /// There is no Default, so this stays null when -d is absent. Per its help text, it works
    /// together with useExistingNameQualification.
    /// </summary>
    [Option('d', "database", Required = false, HelpText = "The custom database name to apply. Example: MyCustomDataBase.PUBLIC.Table1")]
    public string? Database { get; set; }

    /// <summary>
    /// The default name is also written out inside the help text, so changing Default means editing
    /// both strings.
    /// </summary>
    [Option('w', "warehouse", Required = false, Default = "UPDATE_DUMMY_WAREHOUSE", HelpText = "Specifies the name of the warehouse that provides the compute resources for refreshing the dynamic table. Default value is UPDATE_DUMMY_WAREHOUSE.")]
    public string? DynamicTableWarehouseValue { get; set; }

    /// <summary>
    /// This option has a long name only. The value "1 day" is kept as raw text; nothing here parses
    /// it as a duration.
    /// </summary>
    [Option("targetlag", Required = false, Default = "1 day", HelpText = "Specifies the lag for the dynamic table. Default value is '1 day'.")]
    public string? DynamicTableTargetLagValue { get; set; }

    /// <summary>
    /// The help text says this option excludes RenamingFile. Neither attribute sets a SetName or
    /// Group, so the parser itself accepts both together.
    /// </summary>
    [Option('s', "customschema", Required = false, HelpText = CustomSchemaHelpText)]
    public string? CustomSchema { get; set; }

    /// <summary>
    /// This is a plain switch, false unless given. The help text ties its meaning to -d or -s being
    /// set as well.
    /// </summary>
    [Option("useExistingNameQualification", Required = false, HelpText = @"This flag must be used in conjunction with the -d or -s parameters. Preserves the existing name qualification coming from the input code when previous parameters use.", Default = false)]
    public bool UseExistingNameQualification { get; set; }

    /// <summary>
    /// Unlike most switches in this class, its Default is true.
    /// </summary>
    [Option('g', "debuginfo", Required = false, HelpText = @"Flag to indicate whether or not to generate debug information. By default it's set to TRUE.", Default = true)]
    public bool DebugInfo { get; set; }

    /// <summary>
    /// This is free text rather than an enum, so the parser accepts any spelling. A name outside
    /// the listed languages passes parsing unchanged.
    /// </summary>
    [Option('l', "language", Required = false, HelpText = "The language of the input code. Currently supported are: Teradata, Oracle, Transact, DB2, Greenplum, Vertica, BigQuery, Hive, RedShift and PostgreSQL", Default = "Teradata")]
    public string? Language { get; set; }

    /// <summary>
    /// The argument is converted to a SupportedEncodings value. LegacyAutodetect applies only when
    /// -e is absent.
    /// </summary>
    [Option('e', "Encoding", Required = false, HelpText = "The encoding code page number used for parsing the source files. We only accept encodings supported by .NET CORE.", Default = SupportedEncodings.LegacyAutodetect)]
    public SupportedEncodings Encoding { get; set; }

    /// <summary>
    /// Because Required is true, parsing reports an error when -i is missing. The type stays
    /// nullable because an instance built with new, without the parser, leaves it null.
    /// </summary>
    [Option('i', "input", Required = true, HelpText = "The path to the folder or file containing the input source code.")]
    public string? Input { get; set; }

    [Option('r', "InputRepointing", Required = false, HelpText = "The path to the folder or file containing the input repointing source code.")]
    public string? InputRepointing { get; set; }

    /// <summary>
    /// The hidden -z alias below is a separate property, and the parser fills the two
    /// independently. Code that honours either spelling has to read both.
    /// </summary>
    [Option("seldavexRepointing", Required = false, HelpText = "Optional. Path to Seldavex workbooks (.twb / .tds) for opt-in repointing. Omit this flag to skip Seldavex repointing.")]
    public string? SeldavexRepointing { get; set; }

    /// <summary>
    /// Hidden <c>-z</c> alias of <see cref="SeldavexRepointing"/>.
    /// </summary>
    [Option('z', Required = false, Hidden = true)]
    public string? SeldavexRepointingHiddenAlias { get; set; }

    /// <summary>
    /// This is a switch with no Default, so it is false when --terms is absent.
    /// </summary>
    [Option("terms", Required = false, HelpText = "Show license information")]
    public bool Terms { get; set; }

    [Option('b', "dashboard", Required = false, HelpText = @"Flag to indicate whether or not to generate the dashboard.csv file. By default it's set to FALSE.", Default = false)]
    public bool DashboardMode { get; set; }

    /// <summary>
    /// This is the second of the two Required options. Parsing fails without -o.
    /// </summary>
    [Option('o', "output", Required = true, HelpText = "The path to the output folder where the converted code and reports will be stored.")]
    public string? OutputDirectory { get; set; }

    /// <summary>
    /// The help text offers LoC or Character, but the value is kept as text and is not checked
    /// against those two.
    /// </summary>
    [Option("rate", Required = false, HelpText = "The conversion rate mode to show in the reports. Choose between LoC or Character conversion rate. LoC is used by default.", Default = "LoC")]
    public string? ConversionRateMode { get; set; }

    /// <summary>
    /// Like debuginfo, this defaults to true.
    /// </summary>
    [Option("logConsole", Required = false, HelpText = "Flag to indicate whether or not to log to console. By default it's set to TRUE.", Default = true)]
    public bool LogConsole { get; set; }

    /// <summary>
    /// The value is converted to the TargetLanguages enum, defaulting to SnowScript. The help text
    /// repeats that default by hand.
    /// </summary>
    [Option('t', "PLTargetLanguage", Required = false, HelpText = "(Default: SnowScript) The target language for Procedures and Macros. Currently supported are: SnowScript and JavaScript", Default = TargetLanguages.SnowScript)]
    public TargetLanguages PLTargetLanguage { get; set; }

    [Option("disableEWIsGeneration", Required = false, HelpText = "Flag to indicate whether EWIs comments (Errors, Warnings and Issues) will be generated on the converted code.", Default = false)]
    public bool DisableEWIsGeneration { get; set; }

    /// <summary>
    /// The help text pairs this switch with database-bindings-path below, which chooses where the
    /// side-file goes.
    /// </summary>
    [Option("generate-snowflake-bindable-format", Required = false, HelpText = "Flag to indicate whether database-name identifiers in the converted output should be replaced with a bindable <%name%> token, emitting a database-bindings.yaml side-file.", Default = false)]
    public bool GenerateSnowflakeBindableFormat { get; set; }

    /// <summary>
    /// The help text pairs this switch with source-bindable-path below, which chooses the base
    /// folder for the copies.
    /// </summary>
    [Option("generate-source-bindable-format", Required = false, HelpText = "Flag to indicate whether a copy of the source code should be emitted in its own dialect with database usages replaced by a bindable ${name} token.", Default = false)]
    public bool GenerateSourceBindableFormat { get; set; }

    /// <summary>
    /// This is a non-nullable string with no initializer. The parser sets it to "" through Default,
    /// but an instance made with new leaves it null. The same holds for the other non-nullable
    /// string options below.
    /// </summary>
    [Option("source-bindable-path", Required = false, HelpText = "The base directory where the bindable source copies will be written. Defaults to a source-bindable folder under the artifacts path.", Default = "")]
    public string SourceBindablePath { get; set; }

    [Option("database-bindings-path", Required = false, HelpText = "The base directory where the database-bindings.yaml side-file will be written. Defaults to the reports path.", Default = "")]
    public string DatabaseBindingsPath { get; set; }

    /// <summary>
    /// Hidden = true keeps this option out of the generated help screen, but it can still be passed
    /// on the command line.
    /// </summary>
    [Option("disableDynamicSqlAnalysis", Required = false,
        HelpText = "Internal use only. Disables the dynamic SQL analysis that is enabled by default, falling back to the legacy embedded-SQL conversion path.", Default = false, Hidden = true)]
    public bool DisableDynamicSqlAnalysis { get; set; }

    /// <summary>
    /// The property name CommentIfMissingDependencies differs from the long name comments. Search
    /// by either when tracing its use.
    /// </summary>
    [Option('m', "comments", Required = false, HelpText = "Flag to indicate if user wants to comment nodes that have missing dependencies", Default = false)]
    public bool CommentIfMissingDependencies { get; set; }

    [Option("additionalRulesPath", Required = false, HelpText = "Path where additional translation rules are located")]
    public string? AdditionalRulesPath { get; set; }

    /// <summary>
    /// The option -c/--migrationContextPath binds to a property named UserProvidedSymbolsPath, so
    /// grep for the long name will not find its consumers.
    /// </summary>
    [Option('c', "migrationContextPath", Required = false, HelpText = "Path to the directory containing migration context files (.json, .csv)")]
    public string? UserProvidedSymbolsPath { get; set; }

    /// <summary>
    /// The help text says this path receives a generated project context file, whereas -c is read
    /// as input.
    /// </summary>
    [Option('p', "projectContextPath", Required = false, HelpText = "Path to the directory where the migration project context file (.json) will be generated")]
    public string? ProjectContextPath { get; set; }

    /// <summary>
    /// The default is a fixed text, so this is never empty unless a caller passes an empty value
    /// explicitly.
    /// </summary>
    [Option("workloadName", Required = false, HelpText = "The workload name", Default = "Not Provided")]
    public string WorkloadName { get; set; }

    [Option("ShouldAvoidLoadBuiltInSymbols", Required = false, HelpText = "Flag to indicate whether Built-in symbols should be loaded or not",
        Default = false)]
    public bool ShouldAvoidLoadBuiltInSymbols { get; set; }

    /// <summary>
    /// When the caller passes no value, this falls back to the Default literal.
    /// </summary>
    [Option("AppVersion", Required = false, HelpText = "String value to indicate the app version using the conversion core.", Default = "0.0.0")]
    public string AppVersion { get; set; }

    /// <summary>
    /// The long name RenamingFile binds to a property named Renaming. The customschema exclusion is
    /// described only in this help text.
    /// </summary>
    [Option("RenamingFile", Required = false, HelpText = "The path to the JSON file that specifies new names for objects (Databases, Schemas, Tables, Views, …) and, for Druid native-query conversion, optional table-scoped Columns maps (and ColumnsRegex). This parameter can't be used with the customSchema argument")]
    public string? Renaming { get; set; }

    [Option("OdbcDialectMappingFile", Required = false, HelpText = "The path to the JSON file that maps ODBC connection names (DBDNAME) to SQL dialects. Used when Informatica sources have DATABASETYPE='ODBC' to determine which dialect-specific SQL converter to use.")]
    public string? OdbcDialectMappingFile { get; set; }

    /// <summary>
    /// There is no Default, so this is false when absent. It carries no Hidden flag, even though
    /// its help text calls it internal.
    /// </summary>
    [Option("SerializeXml", Required = false, HelpText = "Internal flag that indicates that the AST input should be serialized into an XML file for each input file.")]
    public bool SerializeXml { get; set; }

    [Option("CreateEstimationReports", Required = false, HelpText = @"Indicate whether or not estimation reports should be generated. By default it's set to FALSE.", Default = false)]
    public bool CreateEstimationReports { get; set; }

    [Option("CreateExceptionsReport", Required = false, HelpText = @"Indicate whether or not the Exceptions report should be generated. By default it's set to FALSE.", Default = false)]
    public bool CreateExceptionsReport { get; set; }

    [Option("GenerateLegacyTopLevelReports", Required = false, HelpText = @"Indicate whether or not the legacy top-level reports should be generated. By default it's set to FALSE.", Default = false)]
    public bool GenerateLegacyTopLevelReports { get; set; }

    /// <summary>
    /// The argument must parse as an int, otherwise the parser reports an error. When the option is
    /// absent, the value is 0.
    /// </summary>
    [Option("trialModeValue", Required = false, HelpText = @"Execute the tool in Trial Mode, only the best n objects will be added to the output and encrypted.", Default = 0)]
    public int TrialMode { get; set; }

    /// <summary>
    /// The long name ConnectionMappings binds to the property ConnectionMappingsFilePath.
    /// </summary>
    [Option("ConnectionMappings", Required = false, HelpText = @"The path to the file that specifies mappings for SSIS connections to Snowflake connections.", Default = "")]
    public string ConnectionMappingsFilePath { get; set; }

    /// <summary>
    /// The help text pairs this value with trialModeValue.
    /// </summary>
    [Option("OutputEncryptionKey", Required = false, HelpText = @"Key for generating the top n objects from Trial Mode encrypted.", Default = "")]
    public string OutputEncryptionKey { get; set; }

    [Option("EtlReplatformSourcesPath", Required = false, HelpText = "The path to the directory with ETL projects to replatform.", Default = "")]
    public string EtlReplatformSourcesPath { get; set; }

    [Option("SaveEtlDotDag", Required = false, HelpText = @"If set, the ETL DAGs will be saved as .dot files using Graphviz.", Default = false)]
    public bool SaveEtlDotDag { get; set; }

    /// <summary>
    /// The whole behavioural contract of this opt-in lives in its help text. The class stores only
    /// the switch, which is off by default.
    /// </summary>
    [Option("materializeAsDT", Required = false, HelpText = @"Opt in to materialize SSIS dbt marts as Snowflake Dynamic Tables (refresh_mode AUTO) when the package empties the destination table with TRUNCATE TABLE or an unfiltered DELETE before one data flow reloads it. The emptying statement is removed from the converted orchestration. All other destinations, including append and upsert loads, stay incremental without a diagnostic. Off by default; OLE DB destinations and dbt output only. Requires dbt-snowflake 1.11.5 or later. dbt-snowflake 1.11.5 writes the warehouse clause from snowflake_warehouse, so set that before dbt run, and writes scheduler DISABLE when target_lag is omitted. AUTO may require ownership of source tables to enable change tracking.", Default = false)]
    public bool MaterializeAsDT { get; set; }

    [Option("print-delegates-visited", Required = false, HelpText = @"If set, the rules visited will be printed in the console.", Default = false)]
    public bool PrintDelegatesVisited { get; set; }

    [Option("avoidStringTokenizationComparisons", Required = false, HelpText = @"If set, the comparisons between LOWER or UPPER should be replaced with SEARCH function.", Default = false)]
    public bool AvoidStringTokenizationComparisons { get; set; }

    [Option("ForcePrettyPrint", Required = false, HelpText = @"If set, the pretty print will be forced.", Default = false)]
    public bool ForcePrettyPrint { get; set; }

    /// <summary>
    /// This is a single string. The format of the flags it lists is not defined in this class.
    /// </summary>
    [Option("PreviewFlags", Required = false, HelpText = @"If set, the preview features will be enabled based on the flags provided.", Default = "")]
    public string PreviewFlags { get; set; }

    /// <summary>
    /// This is kept as text with default "Regular". The help text names the accepted values, and
    /// the parser does not restrict them.
    /// </summary>
    [Option("TablesTransformationTarget", Required = false, HelpText = @"Indicates to which Snowflake table type the tables in the source code will be transformed to, current options: Regular (Snowflake FDN), SnowflakeIceberg (Snowflake-managed iceberg tables). Default: Regular", Default = "Regular")]
    public string TablesTransformationTarget { get; set; }

    /// <summary>
    /// The four modes named in the help text are compared as text by whatever reads this; the
    /// parser does not restrict them. The Hybrid* options below matter only when this is Selective.
    /// </summary>
    [Option("HybridTableConversionMode", Required = false, HelpText = @"Controls which source tables are converted to Snowflake Hybrid Tables, current options: Standard (no hybrid conversion), Hybrid (convert every eligible table), Selective (convert only the tables listed in --HybridTables), Auto (SnowConvert decides per table). Default: Standard", Default = "Standard")]
    public string HybridTableConversionMode { get; set; }

    /// <summary>
    /// The help text calls this required for Selective mode, but Required is false, so parsing
    /// succeeds without it.
    /// </summary>
    [Option("HybridTables", Required = false, HelpText = @"Comma-separated list of source qualified table names (as they appear in the input DDL) to convert to Snowflake Hybrid Tables. Only used, and required, when --HybridTableConversionMode is set to Selective.", Default = "")]
    public string HybridTables { get; set; }

    /// <summary>
    /// This is one of the few switches that defaults to true.
    /// </summary>
    [Option("EnableHybridSecondaryIndexes", Required = false, HelpText = "Flag to indicate whether secondary indexes should be generated for foreign key columns on Hybrid Table conversions. By default it's set to TRUE.", Default = true)]
    public bool EnableHybridSecondaryIndexes { get; set; }

    /// <summary>
    /// This is one of several Selective-mode inputs, alongside HybridTables, HybridInclude,
    /// HybridExclude and HybridConfigFile. The class does not say how they combine.
    /// </summary>
    [Option("HybridTableList", Required = false, HelpText = @"Path to a flat text file with one source qualified table name (as in the input DDL) per line to convert to Snowflake Hybrid Tables. Only used when --HybridTableConversionMode is set to Selective.", Default = "")]
    public string HybridTableList { get; set; }

    /// <summary>
    /// This holds comma-separated wildcard patterns as one unsplit string. Splitting and matching
    /// happen outside this class.
    /// </summary>
    [Option("HybridInclude", Required = false, HelpText = @"Comma-separated wildcard patterns of source qualified table names (as in the input DDL) to convert to Snowflake Hybrid Tables, e.g. ORDERS*,CUSTOMER*. Only used when --HybridTableConversionMode is set to Selective.", Default = "")]
    public string HybridInclude { get; set; }

    /// <summary>
    /// This holds exclusion patterns in the same comma-separated form as HybridInclude.
    /// </summary>
    [Option("HybridExclude", Required = false, HelpText = @"Comma-separated wildcard patterns of source qualified table names (as in the input DDL) to exclude from Snowflake Hybrid Table conversion, e.g. *_STAGING,TMP_*. Only used when --HybridTableConversionMode is set to Selective.", Default = "")]
    public string HybridExclude { get; set; }

    [Option("HybridConfigFile", Required = false, HelpText = @"Path to a JSON file with Hybrid Table selection settings (mode, include/exclude patterns, tables, table-list file, source comment patterns). Only used when --HybridTableConversionMode is set to Selective.", Default = "")]
    public string HybridConfigFile { get; set; }

    [Option("SsisToSnowflakeScripting", Required = false, HelpText = @"If set, SSIS data flows will be converted to inline Snowflake SQL in Task bodies instead of dbt projects.", Default = false)]
    public bool SsisToSnowflakeScripting { get; set; }

    [Option("ConsolidateDbtProjects", Required = false, HelpText = @"If set, ETL pipelines consolidate dbt projects and redundant models.", Default = false)]
    public bool ConsolidateDbtProjects { get; set; }

    /// <summary>
    /// The help text says this implies ConsolidateDbtProjects, but the two are independent
    /// properties here. Setting this one leaves ConsolidateDbtProjects false unless it is passed as
    /// well.
    /// </summary>
    [Option("ConsolidateAsSingleDbtProject", Required = false, HelpText = @"If set, ETL conversion writes a single dbt project for the whole workload instead of one per data flow, package or folder; it applies to SSIS and Informatica PowerCenter (implies ConsolidateDbtProjects).", Default = false)]
    public bool ConsolidateAsSingleDbtProject { get; set; }

    [Option("InformaticaToSnowflakeScripting", Required = false, HelpText = @"If set, Informatica PowerCenter mappings will be converted to inline Snowflake SQL in Task bodies instead of dbt projects.", Default = false)]
    public bool InformaticaToSnowflakeScripting { get; set; }

    [Option("DataStageToSnowflakeScripting", Required = false, HelpText = @"If set, DataStage parallel jobs are converted to Snowflake stored procedures that sequence-job Tasks call, instead of dbt projects.", Default = false)]
    public bool DataStageToSnowflakeScripting { get; set; }

    /// <summary>
    /// This is a plain switch, off by default. AiSkillsPath and OutputAISkills below relate to the
    /// same AI step per their help text.
    /// </summary>
    [Option("EnableAITransformation", Required = false, HelpText = "If set, runs a new instance of Cortex CLI to resolve transformed code with EWIs with AI", Default = false)]
    public bool EnableAITransformation { get; set; }

    [Option("AiSkillsPath", Required = false, HelpText = @"If set, a folder of AI skills will be used to solve EWIs with a non-deterministic transformation.", Default = "")]
    public string AiSkillsPath { get; set; }

    [Option("OutputAISkills", Required = false, HelpText = @"If set, outputs AI skills and EWI fix files to the Output_AI/Skills folder for inspection.", Default = false)]
    public bool OutputAISkills { get; set; }

    /// <summary>
    /// This switch has no Default, so it is false when absent. arrange-only and etl-arrange below
    /// are separate switches.
    /// </summary>
    [Option("arrange", Required = false, HelpText = "Flag to indicate whether the tool needs to arrange the code before its translation")]
    public bool Arrange { get; set; }

    [Option("etl-arrange", Required = false, HelpText = "Flag to trigger ETL source arrangement without running SQL arrange. Safe for any SQL dialect.")]
    public bool EtlArrange { get; set; }

    [Option("dbt", Required = false, HelpText = "Enable dbt Jinja repointing: tokenizes {{ ref() }} / {{ source() }} calls before SQL conversion and restores them in the output.", Default = false)]
    public bool Dbt { get; set; }

    /// <summary>
    /// The extension method IsEtlArrangeOnlyMode reads a key named EtlArrangeOnly through
    /// GetAdditionalFlagParameter, which accepts any casing that bool.TryParse accepts.
    /// </summary>
    [Option("etl-arrange-only", Required = false, HelpText = "Flag to arrange ETL sources (SSIS/InfPc) and stop before the SQL conversion pipeline")]
    public bool EtlArrangeOnly { get; set; }

    /// <summary>
    /// The extension method IsStrictMode reads a key named Strict through the same boolean parsing,
    /// defaulting to false when the key is missing, empty or unparsable.
    /// </summary>
    [Option("strict", Required = false, HelpText = "Exit with code 4 when the conversion completed but lost work: too many files failed pre-processing, files were dropped for their encoding, or no code unit was converted")]
    public bool Strict { get; set; }

    /// <summary>
    /// The attribute spans several lines but is a single declaration. With etl-arrange or
    /// etl-arrange-only, the help text says referenced parameter files supply values.
    /// </summary>
    [Option("resolve-informatica-parameters-pm-root", Required = false,
        HelpText = "Directory substituted for $PMRootDir. With --etl-arrange or --etl-arrange-only, Parameter Filename references are read first and those files supply the values baked into the arranged Informatica XML.",
        Default = "")]
    public string ResolveInformaticaParametersPmRoot { get; set; }

    /// <summary>
    /// The extension method IsArrangeOnlyMode checks a key named ArrangeOnly by exact comparison
    /// with "True", so "true" or "TRUE" stored there does not count, unlike the flags read through
    /// GetAdditionalFlagParameter.
    /// </summary>
    [Option("arrange-only", Required = false, HelpText = "Flag to indicate whether the tool should ONLY arrange the code without running the full conversion/migration process")]
    public bool ArrangeOnly { get; set; }

    [Option("parse-and-assess", Required = false, HelpText = "Flag to enable parse-and-assess mode - runs parsing, symbol table filling, lineage analysis, and assessment without code transformation", Default = false)]
    public bool ParseAndAssess { get; set; }

    /// <summary>
    /// This can be combined with the lineage checkpoint below. Each switch is independent, so both,
    /// either or neither may be set.
    /// </summary>
    [Option("save-checkpoint-after-symbols", Required = false,
        HelpText = "Checkpoint the parsed repository after symbols (CommonEF-symbols), then continue the conversion. Combinable with --save-checkpoint-after-lineage.",
        Default = false)]
    public bool SaveCheckpointAfterSymbols { get; set; }

    [Option("save-checkpoint-after-lineage", Required = false,
        HelpText = "Checkpoint the repository after SQL lineage and ETL lineage/embedded/NonAst (when present) into CommonEF-lineage, then continue the conversion. Combinable with --save-checkpoint-after-symbols.",
        Default = false)]
    public bool SaveCheckpointAfterLineage { get; set; }

    /// <summary>
    /// An empty value, the default, means no resume. The help text describes how the checkpoint is
    /// chosen together with resume-from.
    /// </summary>
    [Option("resume-repository", Required = false,
        HelpText = "Output folder of a save-checkpoint run. Prefers CommonEF-lineage when present, else CommonEF-symbols (see --resume-from). Loads stored trees/symbols (and object references when present) and does not parse. When --where is set, only matching converted files are written.",
        Default = "")]
    public string ResumeRepository { get; set; }

    /// <summary>
    /// The help text accepts 'lineage' or 'symbols'. The default "" asks for lineage first and then
    /// symbols.
    /// </summary>
    [Option("resume-from", Required = false,
        HelpText = "Checkpoint to resume with --resume-repository: 'lineage' (CommonEF-lineage, skips lineage) or 'symbols' (CommonEF-symbols, re-runs lineage). Fails when that checkpoint is missing. Default prefers lineage, then symbols.",
        Default = "")]
    public string ResumeFrom { get; set; }

    /// <summary>
    /// The help text says a value here overrides an environment variable for this run only. An
    /// empty value keeps the built-in store.
    /// </summary>
    [Option("ef-storage", Required = false,
        HelpText = "Postgres connection string for the EF repository (.miberia/CommonEF). Omit to keep the default SQLite store. Overrides SNOWCONVERT_EF_POSTGRES for this run when set.",
        Default = "")]
    public string EfStorage { get; set; }

    /// <summary>
    /// This is hidden from the help screen like disableDynamicSqlAnalysis, and defaults to false.
    /// </summary>
    [Option("skip-reports", Required = false, Hidden = true,
        HelpText = "Internal flag to skip assessment report generation (CSV, JSON, DOCX) after conversion.",
        Default = false)]
    public bool SkipReports { get; set; }

    [Option("project-path", Required = false, HelpText = "The path to the project root directory that contains input, output, and artifacts subdirectories.", Default = "")]
    public string ProjectPath { get; set; }

    [Option("artifacts-path", Required = false, HelpText = "The path to the directory where all generated artifacts during the conversion will be stored.", Default = "")]
    public string ArtifactsPath { get; set; }

    [Option("working-directory", Required = false, HelpText = "The directory where converted output files are also placed when running in artifacts mode. If not set, the output path is used instead.", Default = "")]
    public string WorkingDirectory { get; set; }

    /// <summary>
    /// The HelpText joins literals with +, which still forms a compile-time constant and is
    /// therefore allowed inside an attribute.
    /// </summary>
    [Option("etl-target-base-path", Required = false,
        HelpText = "Optional base directory where ETL package folders will live after the conversion engine relocates them. " +
            "When set, the SSIS code-unit registry stamps converted paths under it (flat layout, no source-dir nesting). " +
            "When unset, the registry leaves files.converted and per-part target.path absent.",
        Default = "")]
    public string EtlTargetBasePath { get; set; }

    /// <summary>
    /// An empty value, the default, means no timezone was passed. The help text describes the
    /// assumed fallback and the diagnostic raised.
    /// </summary>
    [Option("task-schedule-timezone", Required = false,
        HelpText = "Timezone appended to the SCHEDULE = 'USING CRON ...' clause emitted on the root Snowflake TASK for Informatica workflows that define a SCHEDULER (Informatica STARTTIME has no timezone). When omitted, America/Toronto is assumed and flagged with an NORVEVEX.", Default = "")]
    public string TaskScheduleTimezone { get; set; }

    [Option("re-sync", Required = false, HelpText = "Flag to enable re-sync mode - re-synchronizes the code unit registry with the current state of the source files.", Default = false)]
    public bool ReSync { get; set; }

    /// <summary>
    /// The long name override-working-directory binds to a property spelled
    /// OverwriteWorkingDirectory.
    /// </summary>
    [Option("override-working-directory", Required = false, HelpText = "Forces overwriting the working directory contents and updating the registry during conversion.", Default = false)]
    public bool OverwriteWorkingDirectory { get; set; }

    /// <summary>
    /// The clause is stored as raw text, and nothing here parses or validates it.
    /// </summary>
    [Option("where", Required = false, HelpText = "SQL-like WHERE clause to filter which code units to convert based on registry metadata. Only source files belonging to matching code units are processed.", Default = "")]
    public string RegistryWhere { get; set; }

    /// <summary>
    /// This only matters with --where. Without it, dependencies are parsed but not converted, per
    /// the help text.
    /// </summary>
    [Option("where-include-dependencies", Required = false,
        HelpText = "With --where, also convert the transitive dependencies of the matching code units. By default only the matching code units are converted; their dependencies are still parsed for context.",
        Default = false)]
    public bool RegistryWhereIncludeDependencies { get; set; }

    [Option("resync-changes-path", Required = false, HelpText = "The path to a JSON file containing the list of changes to process during re-sync.", Default = "")]
    public string ResyncChangesPath { get; set; }

    /// <summary>
    /// The help text says project-path is ignored when this is set. The two properties are still
    /// both filled independently.
    /// </summary>
    [Option("disable-registry", Required = false, HelpText = "Disables all code unit registry operations (create, update, re-sync). The --project-path argument is ignored when this flag is set.", Default = false)]
    public bool DisableRegistry { get; set; }

    /// <summary>
    /// The help text names a fallback customer label for an empty value. The Default itself is "".
    /// </summary>
    [Option("ewi-ticket-creation", Required = false, HelpText = "Customer name to enable EWI ticket creation. Generates a conversion_issues.csv and pivot_data.json. Defaults to 'SnowConvert AI Customer' if empty.", Default = "")]
    public string EwiTicketCreation { get; set; }

    [Option("emit-translation-mapping", Required = false, HelpText = "Emit one translation mapping JSON artifact per converted source file (T-SQL, Redshift, Oracle and Teradata SQL; not Teradata scripts).", Default = false)]
    public bool EmitTranslationMapping { get; set; }

    [Option("pbi-multi-db", Required = false, HelpText = "Detect additional (non-primary) source databases referenced inside a Power BI embedded native query and splice an extra SF_DB_<NAME> parameter for each (Teradata Power BI repointing only).", Default = false)]
    public bool PbiMultiDb { get; set; }

    /// <summary>
    /// The help text lets assessment-connection below pick postgres when this is left empty.
    /// </summary>
    [Option("assessment-database", Required = false, HelpText =
        "Assessment store: sqlite or postgres. Default is sqlite. When omitted, a connection string selects postgres.",
        Default = "")]
    public string AssessmentDatabase { get; set; }

    [Option("assessment-connection", Required = false, HelpText =
        "Connection string for the assessment database. Required for postgres. Omit to keep the built-in sqlite store.",
        Default = "")]
    public string AssessmentDatabaseConnection { get; set; }
}

/// <summary>
/// Adds one option on top of every inherited one. Parsing into this type accepts the base flags
/// plus druidTimeEpochMillis.
/// </summary>
public class ConversionOptionsCmdDr : ConversionOptionsCmd
{
    /// <summary>
    /// When set, the help text says native-query time references convert the column with a
    /// precision argument of 3, that is, milliseconds.
    /// </summary>
    [Option("druidTimeEpochMillis", Required = false,
        HelpText = "Flag to indicate that the Snowflake column for the Druid __time column holds epoch milliseconds. Native-query time references read it with TO_TIMESTAMP(<column>, 3).", Default = false)]
    public bool DruidTimeEpochMillis { get; set; }
}

/// <summary>
/// Extends the base options with two switches for external tables, both off by default.
/// </summary>
public class ConversionOptionsCmdHv : ConversionOptionsCmd
{
    [Option("TransformExternalTablesToRegular", Required = false, HelpText = @"Flag to indicate whether or not External Tables should be transformed to Regular Tables. By default it's set to false.", Default = false)]
    public bool TransformExternalTablesToRegular { get; set; }

    /// <summary>
    /// Per its help text, this relates to external tables like TransformExternalTablesToRegular,
    /// but the parser sets the two independently.
    /// </summary>
    [Option("AddPartitionedColumnsToTableDefinition", Required = false, HelpText = @"Flag to indicate whether or not the partitioned columns of an external tables should be added to the definition. By default it's set to false.", Default = false)]
    public bool AddPartitionedColumnsToTableDefinition { get; set; }
}

/// <summary>
/// Extends the base options with a single switch controlling USE DATABASE output.
/// </summary>
public class ConversionOptionsCmdNz : ConversionOptionsCmd
{
    [Option("disable-use-database-generation", Required = false, HelpText = "Flag to indicate whether USE DATABASE statements should be suppressed in the converted output.", Default = false)]
    public bool DisableUseDatabaseGeneration { get; set; }
}
