using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Snowflake.SnowConvertDesktop.Common.Constants;

namespace Snowflake.SnowConvert.Results;

/// <summary>
/// Provides central error definitions for Snowflake Convert error handling.
/// It organizes errors into nested classes, each focusing on a specific exception area. Each error includes:
///
/// - Error code (unique identifier)
/// - Error category
/// - Technical message template
/// - Suggested action (optional)
/// - Documentation URL (optional)
///
/// Registering an error also derives the resource keys for its user message and suggestions.
/// </summary>
public static class ScErrors
{
    private static readonly bool s_initialized;

    static ScErrors()
    {
        RegisterAll();
        s_initialized = true;
    }

    internal static void EnsureInitialized()
    {
        _ = s_initialized;
    }

    private static void RegisterAll()
    {
        RegisterProjectErrors();
        RegisterConversionErrors();
        RegisterExtractionErrors();
        RegisterAddErrors();
        RegisterCodeDeploymentErrors();
        RegisterYamlWriterErrors();
        RegisterYamlReaderErrors();
        RegisterGitErrors();
        RegisterFileOperationsErrors();
        RegisterSnowflakeAuthenticationErrors();
        RegisterConnectionErrors();
        RegisterTomlServiceErrors();
        RegisterInternalErrors();
        RegisterDataMigrationErrors();
        RegisterDataValidationErrors();
        RegisterCloudDataValidationErrors();
        RegisterCloudDataWorkflowErrors();
        RegisterJobErrors();
        RegisterLicensingErrors();
        RegisterReportsErrors();
        RegisterSettingsErrors();
        RegisterProfileErrors();
        RegisterObjectSelectorErrors();
        RegisterTermsErrors();
        RegisterQueryErrors();
        RegisterTestingErrors();
        RegisterTestbedErrors();
        RegisterCodeAcceptErrors();
        RegisterCodeRegistryErrors();
        RegisterCodeSyncErrors();
        RegisterCodeAdoptErrors();
        RegisterAssessmentErrors();
        RegisterUpdateErrors();
        RegisterFeatureFlagsErrors();
        RegisterDataDoctorErrors();
        RegisterSandboxErrors();
    }

    public const string SourcePlatformRequiredHint =
        "Add `sourcePlatform: <platform>` to the workflow config, pass `--source-language <platform>` to scai (or `--source-platform` to the orchestrator CLI), or run the command inside a scai project.";
    public const string SourcePlatformRequiredSuggestion =
        "Pass -l|--source-language <platform>, set sourcePlatform in the migration YAML, or run the command from a scai project initialized with that dialect.";

    private static void RegisterAssessmentErrors()
    {
        Register(
            Assessment.NoInputProvided,
            ErrorCategory.Assessment,
            "No input provided for assessment. Specify either --project-dir or --csv-dir.",
            "Run 'scai assessment object-exclusion --help' to see available options.",
            docsUrl: "");

        Register(
            Assessment.AssessmentFailed,
            ErrorCategory.Assessment,
            "Object exclusion analysis failed.",
            "Check the error message for details. Verify input directory exists and contains valid files.",
            docsUrl: "");

        Register(
            Assessment.RegistryLoadFailed,
            ErrorCategory.Assessment,
            "Failed to load data from the code registry.",
            "Verify the project directory contains a valid .scai/registry database.",
            docsUrl: "");

        Register(
            Assessment.CsvLoadFailed,
            ErrorCategory.Assessment,
            "Failed to load data from CSV report files.",
            "Verify the directory contains valid SnowConvert report CSV files (TopLevelCodeUnits.csv, ObjectReferences.csv).",
            docsUrl: "");

        Register(
            Assessment.NoValidInputProvided,
            ErrorCategory.Assessment,
            "No valid input directory provided.",
            "Specify either --project-dir with a SnowConvert project or --csv-dir with report CSV files.",
            docsUrl: "");

        Register(
            Assessment.SqlDynamicNoInputProvided,
            ErrorCategory.Assessment,
            "No input provided for dynamic SQL analysis. Specify either --project-dir or --csv-dir.",
            "Run 'scai assessment sql-dynamic generate --help' to see available options.",
            docsUrl: "");

        Register(
            Assessment.SqlDynamicGenerationFailed,
            ErrorCategory.Assessment,
            "Dynamic SQL analysis generation failed.",
            "Check the error message for details. Verify input directory exists and contains valid files.",
            docsUrl: "");

        Register(
            Assessment.SqlDynamicRecordNotFound,
            ErrorCategory.Assessment,
            "Dynamic SQL occurrence record not found.",
            "Verify the record ID exists in the analysis JSON file.",
            docsUrl: "");

        Register(
            Assessment.SqlDynamicUpdateFailed,
            ErrorCategory.Assessment,
            "Failed to update dynamic SQL occurrence.",
            "Check the error message for details. Verify the JSON file is writable.",
            docsUrl: "");

        Register(
            Assessment.SqlDynamicLoadFailed,
            ErrorCategory.Assessment,
            "Failed to load dynamic SQL analysis file.",
            "Verify the JSON file exists and is a valid dynamic SQL analysis file.",
            docsUrl: "");

        Register(
            Assessment.WavesInputResolutionFailed,
            ErrorCategory.Assessment,
            "Unable to resolve inputs for waves analysis.",
            "Run this command from a SCAI project directory with an initialized registry (scai project init / scai code convert).",
            docsUrl: "");

        Register(
            Assessment.WavesProcessingFailed,
            ErrorCategory.Assessment,
            "Waves analysis could not be computed.",
            "Check the error message for details. A residual cycle in the SCC-DAG may indicate corrupted dependency data.",
            docsUrl: "");

        Register(
            Assessment.WavesGenerationFailed,
            ErrorCategory.Assessment,
            "Waves analysis generation failed.",
            "Check the error message for details. Verify the project registry is intact.",
            docsUrl: "");

        Register(
            Assessment.EtlInputResolutionFailed,
            ErrorCategory.Assessment,
            "Unable to resolve inputs for ETL assessment.",
            "Run this command from a SCAI project directory whose code unit registry lists SSIS packages or Informatica workflows and mappings ('scai code add' registers them). ETL.Elements/Issues CSV reports from 'scai code convert' are optional enrichment.",
            docsUrl: "");

        Register(
            Assessment.EtlGenerationFailed,
            ErrorCategory.Assessment,
            "ETL assessment generation failed.",
            "Check the error message for details. Verify the project has converted ETL output and that source/_etl contains the SSIS packages.",
            docsUrl: "");

        Register(
            Assessment.EtlLoadFailed,
            ErrorCategory.Assessment,
            "Failed to load ETL assessment file.",
            "Verify a generated etl_assessment_analysis_*.json exists under artifacts/assessment/etl/ and is a valid ETL assessment JSON.",
            docsUrl: "");

        Register(
            Assessment.EtlSaveFailed,
            ErrorCategory.Assessment,
            "Failed to write ETL assessment file.",
            "Verify artifacts/assessment/etl/ is writable.",
            docsUrl: "");

        Register(
            Assessment.EtlPackageNotFound,
            ErrorCategory.Assessment,
            "ETL package not found in the assessment file.",
            "Run 'scai assessment etl pending' to list packages still needing analysis.",
            docsUrl: "");

        Register(
            Assessment.EtlAnalysisValidationFailed,
            ErrorCategory.Assessment,
            "ETL package analysis text failed validation.",
            "Ensure the analysis has all four required sections separated by blank lines: Classification, Sources & Destinations, Purpose, Conversion.",
            docsUrl: "");

        Register(
            Assessment.EtlIssueLookupFailed,
            ErrorCategory.Assessment,
            "Failed to load issue severity catalog.",
            "Verify the engine's IssueResources.json ships alongside the CLI executable.",
            docsUrl: "");

        Register(
            Assessment.EtlDtsxParseFailed,
            ErrorCategory.Assessment,
            "Failed to parse SSIS .dtsx file(s).",
            "Verify source/_etl contains valid SSIS packages. Per-file failures are logged and skipped; this error fires only if all files fail.",
            docsUrl: "");

        Register(
            Assessment.AntiPatternsInputResolutionFailed,
            ErrorCategory.Assessment,
            "Unable to resolve inputs for anti-patterns analysis.",
            "Run this command from a SCAI project directory with an initialized registry (scai project init / scai code convert).",
            docsUrl: "");

        Register(
            Assessment.AntiPatternsGenerationFailed,
            ErrorCategory.Assessment,
            "Anti-patterns analysis generation failed.",
            "Check the error message for details. Verify the project registry is intact.",
            docsUrl: "");

        Register(
            Assessment.AntiPatternsUnsupportedDialect,
            ErrorCategory.Assessment,
            "Anti-patterns analysis is not available for this source dialect.",
            "This assessment currently supports SQL Server, Redshift, Oracle, and Teradata source dialects. Support for other dialects is planned.",
            docsUrl: "");

        Register(
            Assessment.ExclusionRegistryWriteFailed,
            ErrorCategory.Assessment,
            "Failed to write object exclusion findings to the code unit registry.",
            "Verify the project registry is initialized and writable. The JSON report was still written successfully.",
            docsUrl: "");

        Register(
            Assessment.ObjectExclusionInputResolutionFailed,
            ErrorCategory.Assessment,
            "Unable to resolve inputs for object exclusion analysis.",
            "Run this command from a SCAI project directory with an initialized registry (scai project init / scai code convert).",
            docsUrl: "");

        Register(
            Assessment.ReportInputResolutionFailed,
            ErrorCategory.Assessment,
            "Unable to resolve inputs for the assessment report.",
            "Verify the output directory is writable and that any explicit override paths (--*-json, --*-dir) exist when provided.",
            docsUrl: "");

        Register(
            Assessment.ReportGenerationFailed,
            ErrorCategory.Assessment,
            "Assessment report generation failed.",
            "Check the error message for details. Ensure the project has a registry and that assessment artifacts are readable.",
            docsUrl: "");

        Register(
            Assessment.EffortEstimateInputResolutionFailed,
            ErrorCategory.Assessment,
            "Unable to resolve inputs for effort estimate analysis.",
            "Run `scai code convert` from a SCAI project first, then retry.",
            docsUrl: "");

        Register(
            Assessment.EffortEstimateGenerationFailed,
            ErrorCategory.Assessment,
            "Effort estimate generation failed.",
            "Check the error message for details. Verify the project registry is intact.",
            docsUrl: "");

        Register(
            Assessment.EffortEstimateUnsupportedDialect,
            ErrorCategory.Assessment,
            "Effort estimate analysis is not available for this source dialect.",
            "SQL Server, Redshift, Teradata, and Oracle only.",
            docsUrl: "");

        Register(
            Assessment.WorkloadInsightsInputResolutionFailed,
            ErrorCategory.Assessment,
            "Unable to resolve inputs for workload insights analysis.",
            "Pass `--input` with SQL Server .xel, Teradata .csv, or a .csv extract from SYS_QUERY_HISTORY. The option is repeatable and files are read in place.",
            docsUrl: "");

        Register(
            Assessment.WorkloadInsightsGenerationFailed,
            ErrorCategory.Assessment,
            "Workload insights generation failed.",
            "Verify every .xel or .csv file is readable and matches the project dialect. Run `scai assessment workload-insights --help` for usage.",
            docsUrl: "");

        Register(
            Assessment.WorkloadInsightsUnsupportedDialect,
            ErrorCategory.Assessment,
            "Workload insights analysis is not available for this source dialect.",
            "Supported source dialects: SQL Server, Teradata, and Redshift.",
            docsUrl: "");

        Register(
            Assessment.DataLineageInputResolutionFailed,
            ErrorCategory.Assessment,
            "Unable to resolve inputs for data lineage analysis.",
            "Run this command from a SCAI project directory with an initialized registry (scai project init / scai code convert).",
            docsUrl: "");

        Register(
            Assessment.DataLineageGenerationFailed,
            ErrorCategory.Assessment,
            "Data lineage analysis generation failed.",
            "Check the error message for details. Verify the project registry is intact and artifacts/assessment/ is writable.",
            docsUrl: "");

        Register(
            Assessment.PowerBiInputResolutionFailed,
            ErrorCategory.Assessment,
            "Unable to resolve inputs for Power BI extraction.",
            "Run from a SCAI project with an initialized registry and stage .pbit files under source/BI/PowerBI.",
            docsUrl: "");

        Register(
            Assessment.PowerBiArchiveRejected,
            ErrorCategory.Assessment,
            "A Power BI template archive failed security validation.",
            "Export a fresh .pbit template and retry. .pbix files are not supported.",
            docsUrl: "");

        Register(
            Assessment.PowerBiNoUsableInput,
            ErrorCategory.Assessment,
            "No usable Power BI template was found.",
            "Stage at least one valid .pbit under source/BI/PowerBI. .pbix files are unsupported.",
            docsUrl: "");

        Register(
            Assessment.PowerBiExtractionFailed,
            ErrorCategory.Assessment,
            "Power BI extraction failed.",
            "Verify the project registry and artifacts/assessment/powerbi directory are readable and writable.",
            docsUrl: "");

        Register(
            Assessment.PowerBiEnrichmentInputResolutionFailed,
            ErrorCategory.Assessment,
            "Unable to resolve inputs for Power BI registry enrichment.",
            "Pass --manifest with a readable file inside the project, and run 'scai assessment powerbi extract' first.",
            docsUrl: "");

        Register(
            Assessment.PowerBiManifestInvalid,
            ErrorCategory.Assessment,
            "The Power BI enrichment manifest failed validation; the registry was not modified.",
            "Fix the reported manifest entries and rerun. Every dependency needs either an existing code unit id or a full missing-object identity.",
            docsUrl: "");

        Register(
            Assessment.PowerBiEnrichmentRegistryWriteFailed,
            ErrorCategory.Assessment,
            "Writing Power BI code units to the registry failed; the batch may have been applied in part.",
            "Fix the reported per-unit failures and rerun the same manifest. The batch is not atomic, but rerunning is idempotent and repairs a partial write.",
            docsUrl: "");

        Register(
            Assessment.PowerBiEnrichmentFailed,
            ErrorCategory.Assessment,
            "Power BI registry enrichment failed.",
            "Verify the project registry and artifacts/assessment/powerbi directory are readable and writable.",
            docsUrl: "");

        Register(
            Assessment.ConversionIssuesInputResolutionFailed,
            ErrorCategory.Assessment,
            "The project registry is missing or unreadable.",
            "Run conversion so the registry exists, then rerun `scai assessment conversion-issues`.",
            docsUrl: "");

        Register(
            Assessment.ConversionIssuesGenerationFailed,
            ErrorCategory.Assessment,
            "Conversion issue generation failed.",
            "Verify the project registry and converted files are readable, then rerun `scai assessment conversion-issues`.",
            docsUrl: "");

        Register(
            Assessment.ReportPdfGenerationFailed,
            ErrorCategory.Assessment,
            "Assessment report PDF generation failed.",
            "Install Google Chrome, Microsoft Edge, or Chromium and rerun the report. The HTML report is still written.",
            docsUrl: "");

        Register(
            Assessment.WavesQueryInvalid,
            ErrorCategory.Assessment,
            "The waves query could not be answered.",
            "Check the operation and its arguments. Look up code unit ids with 'scai assessment waves query find --name <TEXT>'.",
            docsUrl: "");

        Register(
            Assessment.WavesGraphEnrichmentInvalid,
            ErrorCategory.Assessment,
            "artifacts/assessment/waves/graph-enrichment.json failed validation; waves commands fail until it is fixed.",
            "Every edge needs an existing fromId and toId, 1-5 relation types and evidence. Fix the listed edges, or delete the file.",
            docsUrl: "");

        Register(
            Assessment.WavesUseCasesInvalid,
            ErrorCategory.Assessment,
            "artifacts/assessment/waves/business-use-cases.json is missing or failed validation.",
            "Fix every listed field and rerun. Copy code unit ids from 'scai assessment waves candidates' or 'waves query'; never invent them.",
            docsUrl: "");

        Register(
            Assessment.WavesPlanInvalid,
            ErrorCategory.Assessment,
            "The wave plan could not be built from the requested use cases or objects.",
            "Pass rated use case ids from artifacts/assessment/waves/use-cases.json or existing code unit ids, each once. A use case with nothing deployable cannot be a wave.",
            docsUrl: "");

        Register(
            Assessment.WavesCandidatesInvalid,
            ErrorCategory.Assessment,
            "The waves candidates arguments are not valid.",
            "Pass --limit between 1 and 500, and --max-downstream as zero or greater. Run 'scai assessment waves candidates --help'.",
            docsUrl: "");

        Register(
            Assessment.WavesCoverageInvalid,
            ErrorCategory.Assessment,
            "The waves coverage or cluster arguments are not valid.",
            "Pass an existing --use-cases file, --max-roots between 1 and the contract's seeds plus members, and --max-cases between 1 and 100. Run 'scai assessment waves coverage --help'.",
            docsUrl: "");

        Register(
            Assessment.WavesCatalogInvalid,
            ErrorCategory.Assessment,
            "The business use case catalog draft is missing or not valid.",
            "Run 'scai assessment waves anchors', write artifacts/assessment/waves/catalog-draft.json from its groups, fix every listed field and rerun 'scai assessment waves catalog'. Copy group keys and anchor ids from anchors.json; never invent them.",
            docsUrl: "");

        Register(
            Assessment.EtlPlatformAmbiguous,
            ErrorCategory.Assessment,
            "The project has both an SSIS and an Informatica ETL assessment.",
            "Pass --platform ssis or --platform informatica to choose the assessment to use.",
            docsUrl: "");
    }

    private static void RegisterDataValidationErrors()
    {
        Register(
            DataValidation.NoTablesFound,
            ErrorCategory.DataValidation,
            "No tables found for validation",
            "Ensure that the selector file or TopLevelCodeUnits report contains table objects. Use 'scai object-selector create --type table' to create a selector file with tables.",
            docsUrl: "");

        Register(
            DataValidation.ConfigFileNotFound,
            ErrorCategory.DataValidation,
            "Config file not found",
            "Ensure the config file exists at the specified path.",
            docsUrl: "");

        Register(
            DataValidation.ConfigFileInvalidFormat,
            ErrorCategory.DataValidation,
            "Config file must be a YAML file (.yaml or .yml)",
            "Provide a valid YAML config file with .yaml or .yml extension.",
            docsUrl: "");

        Register(
            DataValidation.ConfigFileMissingOutputPath,
            ErrorCategory.DataValidation,
            "Config file is missing required 'output_directory_path' property",
            "Ensure the config file contains a valid 'output_directory_path' property.",
            docsUrl: "");

        Register(
            DataValidation.ConfigFileParseError,
            ErrorCategory.DataValidation,
            "Failed to parse config file",
            "Ensure the config file contains valid YAML syntax.",
            docsUrl: "");

        Register(
            DataValidation.UnsupportedSourceLanguage,
            ErrorCategory.DataValidation,
            $"Data validation is not supported for source language '{{SourceLanguage}}'",
            $"Data validation requires a supported source language. Supported: {{SupportedLanguages}}",
            docsUrl: "");

        Register(
            DataValidation.LocalEngineUnsupportedSource,
            ErrorCategory.DataValidation,
            "The local validation engine does not support '{SourceLanguage}' sources",
            "Use cloud data validation ('scai data validate') for this source. The local engine supports: {SupportedLanguages}",
            docsUrl: "");

        Register(
            DataValidation.LocalEngineRouteToDea,
            ErrorCategory.DataValidation,
            "Use Data Exchange Agent for '{dialect}' sources",
            "This dialect does not run in the local validation engine. Use the Data Exchange Agent via cloud data validation ('scai data validate create-workflow'). Doc anchor: {docAnchor}.",
            docsUrl: "data-validation-source-routing");
    }

    private static void RegisterExtractionErrors()
    {
        Register(
            Extraction.SourceLanguageNotSet,
            ErrorCategory.Extraction,
            "Source language not set in project metadata",
            "Code extraction requires a source language that supports direct database connections. Run 'scai connection --help' to see supported languages.",
            docsUrl: "");

        Register(
            Extraction.InvalidObjectType,
            ErrorCategory.Extraction,
            "Invalid object type(s) specified for extraction",
            "Provide one or more valid object types as comma-separated values (e.g., TABLE,VIEW,PROCEDURE). Run 'scai code extract -h' to see all supported object types.",
            docsUrl: "");

        Register(
            Extraction.UnsupportedSourceLanguage,
            ErrorCategory.Extraction,
            "Code extraction is not supported for this source language",
            "Code extraction requires a source language that supports direct database connections. Run 'scai connection --help' to see supported languages.",
            docsUrl: "");

        Register(
            Extraction.UnsupportedObjectTypeForPlatform,
            ErrorCategory.Extraction,
            "Object type not supported for this platform",
            "Run 'scai code extract -h' to see supported object types per platform.",
            docsUrl: "");

        Register(
            Extraction.DatabaseOverrideNotSupported,
            ErrorCategory.Extraction,
            "The --database override is not supported for this source language",
            "Omit --database and extract from the connection's own database.",
            docsUrl: "");

        Register(
            Extraction.InteractiveMultiDatabaseNotSupported,
            ErrorCategory.Extraction,
            "Interactive mode supports only one database at a time",
            "Omit --interactive or pass a single database with --database.",
            docsUrl: "");

        Register(
            Extraction.EmptyDatabaseList,
            ErrorCategory.Extraction,
            "The --database list is empty after trimming",
            "Pass one or more database names as a comma-separated list (e.g., Sales,Inventory).",
            docsUrl: "");

        Register(
            Extraction.RegistryUpdateCancelled,
            ErrorCategory.Extraction,
            "The code unit registry update was cancelled before it finished, so the registry may be incomplete.",
            "Run 'scai code extract' again with the same filters and --overwrite to rebuild the registry. A plain re-run skips the objects already extracted, so it does not rebuild it.",
            docsUrl: "");
    }

    private static void RegisterAddErrors()
    {
        Register(
            Add.InputPathRequired,
            ErrorCategory.Add,
            "Input path is required",
            "Specify the path to the source code to add");

        Register(
            Add.InputPathNotFound,
            ErrorCategory.Add,
            "Input path does not exist: {InputPath}",
            "Verify the path exists and is accessible");

        Register(
            Add.InputPathInvalid,
            ErrorCategory.Add,
            "Invalid input path: {InputPath}",
            "Provide a valid file or directory path");

        Register(
            Add.AccessDenied,
            ErrorCategory.Add,
            "Access denied to path: {SourcePath}",
            "Check that you have read permissions for the source files");

        Register(
            Add.CopyFailed,
            ErrorCategory.Add,
            "Failed to copy files from {SourcePath} to {DestinationPath}: {Error}",
            "Check disk space and write permissions");

        Register(
            Add.DestinationNotWritable,
            ErrorCategory.Add,
            "Cannot write to destination: {DestinationPath}",
            "Check that you have write permissions for the project's source folder");

        Register(
            Add.DestinationHasConflicts,
            ErrorCategory.Add,
            "Source folder already contains files that would be overwritten",
            "Use --overwrite to replace existing files, or remove them first");

        Register(
            Add.CodeAlreadySplitRequiresInputPath,
            ErrorCategory.Add,
            "--code-already-split requires an input code path to be specified",
            "Provide an input code path with -i/--input-code-path when using --code-already-split");

        Register(
            Add.InputFileEmpty,
            ErrorCategory.Add,
            "Input file is empty: {InputPath}",
            "Provide a non-empty source code file");

        Register(
            Add.MissingScTags,
            ErrorCategory.Add,
            "Source files must contain paired SC tags (e.g. /* <sc-table> table_name </sc-table> */) for the arrange step to work. {TotalCount} file(s) lack tags:\n{FilesWithoutTags}",
            "Add paired SC tags to identify code objects, or use --code-already-split if your code is already split and does not require arrangement.");

        Register(
            Add.ArrangeFailedOnNewStructure,
            ErrorCategory.Add,
            "The arrange step failed to process the source files. Source code was not added to the project.",
            "Ensure your files contain paired SC tags (e.g. /* <sc-table> table_name </sc-table> */), or use --code-already-split if the code is already split. Then try again.");

        Register(
            Add.EtlCopyFailed,
            ErrorCategory.Add,
            "Failed to copy ETL files to {DestinationPath}: {Error}",
            "Check disk space and write permissions on the project's source/_etl folder");

        Register(
            Add.EtlValidationFileNotFound,
            ErrorCategory.Add,
            "ETL file not found: {Path}",
            "Verify the file exists and is accessible.");

        Register(
            Add.EtlValidationMissingXmlRoot,
            ErrorCategory.Add,
            "ETL file has no XML root element.",
            "Ensure the file is a valid XML document.");

        Register(
            Add.EtlValidationMissingSsisNamespace,
            ErrorCategory.Add,
            "ETL file does not declare the SSIS DTSX namespace (www.microsoft.com/SqlServer/Dts).",
            "Only SSIS DTSX packages are supported. Re-export the file from SQL Server Data Tools.");

        Register(
            Add.EtlValidationXmlError,
            ErrorCategory.Add,
            "ETL file is not valid XML: {Details}",
            "Repair the XML syntax or re-export the package.");

        Register(
            Add.EtlValidationIoError,
            ErrorCategory.Add,
            "I/O error while reading ETL file: {Details}",
            "Confirm the file is not locked by another process and try again.");

        Register(
            Add.EtlValidationAccessDenied,
            ErrorCategory.Add,
            "Access denied while reading ETL file: {Details}",
            "Verify file system permissions on the ETL file.");

        Register(
            Add.DuplicatesAlreadyInProject,
            ErrorCategory.Add,
            "Cannot choose which file of {Object} to keep: these files were already in the project: {Files}",
            "Remove the extra copies from source/ yourself, then run the add again.");

        Register(
            Add.DuplicateRemovalFailed,
            ErrorCategory.Add,
            "Could not leave the duplicate file {Path} out of source/: {Reason}",
            "Nothing was added. Check that source/ is writable, then run the add again.");

        Register(
            Add.DuplicateOriginUnknown,
            ErrorCategory.Add,
            "Cannot choose which file of {Object} to keep: no input file holds these copies: {Files}",
            "Remove the extra copies from the input yourself, then run the add again.");

        Register(
            Add.InformaticaParameterRootNotFound,
            ErrorCategory.Add,
            "Informatica parameter root does not exist: {Path}",
            "Pass an existing directory for --resolve-informatica-parameters-pm-root. That directory is substituted for $PMRootDir.");

        Register(
            Add.DatabasePlaceholdersUnreadable,
            ErrorCategory.Add,
            "Could not read database placeholders from {Path}: {Error}",
            "The file is malformed. Fix or delete it, then re-run code add.");

        Register(
            Add.DatabasePlaceholdersWriteFailed,
            ErrorCategory.Add,
            "Could not write database placeholders at {Path}: {Error}",
            "Check write permissions on {Path}, then re-run code add.");

        Register(
            Add.DatabaseMapInvalid,
            ErrorCategory.Add,
            "Could not read the database map {Path}: {Reason}",
            "Nothing was added. Write the map as {\"databases\": [{\"path\": \"<pattern>\", \"database\": \"<name>\"}]}, with paths relative to the input root, then run the add again.");

        Register(
            Add.DatabaseMapRuleUnmatched,
            ErrorCategory.Add,
            "The database map rule {Pattern} -> {Database} matches no input file",
            "Nothing was added. Fix the pattern (it is relative to the input root; * and ? stay in one folder, ** spans folders) or remove the rule, then run the add again.");

        Register(
            Add.DatabaseMapRuleShadowed,
            ErrorCategory.Add,
            "The database map rule {Pattern} -> {Database} assigns no file: every file it matches is taken by the earlier rule {EarlierPattern}",
            "Nothing was added. Rules are tried in order and the first match wins: put the narrower rule first, or remove it, then run the add again.");

        Register(
            Add.DatabaseNameInvalid,
            ErrorCategory.Add,
            "Invalid database name '{Database}': it must be 1 to {MaxLength} characters with no control characters",
            "Nothing was added. Pass the database name as the source system spells it.");

        Register(
            Add.DatabaseOptionUnsupported,
            ErrorCategory.Add,
            "{Option} cannot be used here: {Reason}",
            "Nothing was added. Run the add without the option.");

        Register(
            Add.DuplicateDatabaseUnknown,
            ErrorCategory.Add,
            "The database of these files is unknown, so their objects were all placed in defaultdb and collide: {Objects}",
            "Nothing was added. If the copies belong to different databases, say which: --database <NAME> for the whole input, or --database-map <FILE> per path. If they are versions of one object in one database, keep one with --keep <INPUT_PATH>.");

        Register(
            Add.KeepChoiceInvalid,
            ErrorCategory.Add,
            "--keep {Keep} cannot be applied: {Reason}",
            "Nothing was added. Pass --keep with the input path (relative to the input root) of the copy to keep, one per duplicated object, or source/<path> for a copy already in the project.");

        Register(
            Add.DatabaseHeaderWriteFailed,
            ErrorCategory.Add,
            "Could not give {Path} its database: {Error}",
            "Nothing was added. Check that artifacts/ is writable, then run the add again.");

        Register(
            Add.DecisionRecordWriteFailed,
            ErrorCategory.Add,
            "Could not record this add's database assignments and duplicate choices at {Path}: {Error}",
            "Nothing was added. Check that .scai/ is writable, then run the add again.");

        Register(
            Add.NoSupportedSourceFiles,
            ErrorCategory.Add,
            "No supported source files in {InputPath}. {Dialect} reads: {SupportedExtensions}",
            "Point the input path at source files or a folder that holds them. Archives such as .zip are not extracted: unzip them first");

        Register(
            Add.SqlArrangeFailed,
            ErrorCategory.Add,
            "The SQL split failed: {Details}",
            "Nothing was added. Check that the input is readable and that the project folder is writable, then run the add again. SCAI_SQL_ARRANGER=engine splits with the conversion engine instead.");
    }

    private static void RegisterCloudDataValidationErrors()
    {
        Register(
            CloudDataValidation.ConfigPathRequired,
            ErrorCategory.CloudDataValidation,
            "Configuration file path is required",
            "Provide a path to a configuration file for Cloud Data Validation",
            docsUrl: "");

        Register(
            CloudDataValidation.ConfigFileNotFound,
            ErrorCategory.CloudDataValidation,
            "Configuration file not found: {path}",
            "Verify the path to the configuration file exists or run 'scai data validate generate-config' to generate a new configuration file",
            docsUrl: "");

        Register(
            CloudDataValidation.ConfigFileInvalidFormat,
            ErrorCategory.CloudDataValidation,
            "Configuration file must be a JSON file: {path}",
            "Provide a .json file as configuration",
            docsUrl: "");

        Register(
            CloudDataValidation.ConfigFileInvalidSchema,
            ErrorCategory.CloudDataValidation,
            "Configuration file has invalid schema",
            "Fix the configuration file to match the expected schema. Check for missing required fields and correct data types.",
            docsUrl: "");

        Register(
            CloudDataValidation.WorkflowNotFound,
            ErrorCategory.CloudDataValidation,
            "Workflow not found: {workflowName}",
            $"Verify the workflow name exists in the {SnowConvertMetadata.DatabaseName}.DATA_VALIDATION.WORKFLOW table",
            docsUrl: "");

        Register(
            CloudDataValidation.ComputePoolRequired,
            ErrorCategory.CloudDataValidation,
            "Compute pool name is required",
            "Provide a compute pool name",
            docsUrl: "");

        Register(
            CloudDataValidation.WarehouseRequired,
            ErrorCategory.CloudDataValidation,
            "No warehouse specified in the Snowflake connection",
            "Add a warehouse to your Snowflake connection in connections.toml (e.g. warehouse = \"MY_WAREHOUSE\").",
            docsUrl: "");

        Register(
            CloudDataValidation.NoTablesFoundForConfig,
            ErrorCategory.CloudDataValidation,
            "No objects to validate found for the validation config",
            "When running inside a project, ensure the Code Unit Registry contains TABLE- or VIEW-type code units (run 'scai code add' first). With --source-language only source tables are listed, never views: verify the source connection is reachable and the database contains tables.",
            docsUrl: "");

        Register(
            CloudDataValidation.InvalidStatusFilter,
            ErrorCategory.CloudDataValidation,
            "Invalid status filter: '{status}'",
            "Valid status values are: {validValues}",
            docsUrl: "");

        Register(
            CloudDataValidation.UnsupportedSourceLanguage,
            ErrorCategory.CloudDataValidation,
            $"Cloud data validation is not supported for source language '{{SourceLanguage}}'",
            $"Cloud data validation supports: {{SupportedLanguages}}.",
            docsUrl: "");

        Register(
            CloudDataValidation.InvalidParentWorkflowId,
            ErrorCategory.CloudDataValidation,
            "Parent workflow name is required.",
            "Provide the workflow name from 'scai data validate list' or the original validation run.",
            docsUrl: "");

        Register(
            CloudDataValidation.ParentWorkflowNotFound,
            ErrorCategory.CloudDataValidation,
            "Parent workflow not found: {workflowName}",
            "Verify the workflow name exists in the WORKFLOW metadata table. Use 'scai data validate list' to see workflow names.",
            docsUrl: "");

        Register(
            CloudDataValidation.ParentWorkflowNotFinished,
            ErrorCategory.CloudDataValidation,
            "Parent workflow is not finished: {workflowName}",
            "Wait until the parent validation workflow has status 'finished' before re-validating.",
            docsUrl: "");

        Register(
            CloudDataValidation.InvalidParentWorkflowType,
            ErrorCategory.CloudDataValidation,
            "Parent workflow type is not eligible for re-validation: {workflowName}",
            "Only finished data-validation or data-re-validate workflows can be used as a re-validation parent.",
            docsUrl: "");

        Register(
            CloudDataValidation.RevalidationChainError,
            ErrorCategory.CloudDataValidation,
            "Re-validation chain could not be resolved",
            "Wait for in-progress re-validation child workflows to finish, then retry.",
            docsUrl: "");

        Register(
            CloudDataValidation.RevalidationFailed,
            ErrorCategory.CloudDataValidation,
            "Failed to create re-validation workflow for parent {workflowName}",
            "Review the error message and verify Snowflake metadata permissions.",
            docsUrl: "");

        Register(
            CloudDataValidation.PreflightNotSupported,
            ErrorCategory.CloudDataValidation,
            "Preflight is not yet supported for data validation.",
            $"Preflight currently covers data migration only ('scai data migrate start --preflight'). Validation preflight is coming in a follow-up.",
            docsUrl: "");

        Register(
            CloudDataValidation.UnboundTargetDatabaseTokens,
            ErrorCategory.CloudDataValidation,
            "Database-name token(s) with no binding: {Tokens}",
            "Add the listed name(s) to the 'snow:' section of the --database-bindings file, or omit --database-bindings to keep the names recorded in the Code Unit Registry.",
            docsUrl: "");

        Register(
            CloudDataValidation.UnboundSourceDatabaseTokens,
            ErrorCategory.CloudDataValidation,
            "Source database-name token(s) with no binding: {Tokens}",
            "Add the listed name(s) to the 'source:' section of the --database-bindings file, or omit --database-bindings to keep the names recorded in the Code Unit Registry.",
            docsUrl: "");

        Register(
            CloudDataValidation.AllTablesSkipped,
            ErrorCategory.CloudDataValidation,
            "Validation workflow '{workflowName}' was skipped: it validated no table.",
            "Every configured table is already being validated by another active workflow. Re-run once that workflow finishes.",
            docsUrl: "");

        Register(
            CloudDataValidation.InvalidSyncStrategy,
            ErrorCategory.CloudDataValidation,
            "Invalid synchronization strategy '{Strategy}' for --sync-strategy",
            "Use 'none' (validate every partition), 'checksum' (re-validate partitions whose checksum changed) or 'watermark' (re-validate partitions past --watermark-column; also needs --track-modifications and --track-deletions).",
            docsUrl: "");

        Register(
            CloudDataValidation.InvalidSyncOptions,
            ErrorCategory.CloudDataValidation,
            "Invalid synchronization options: {Detail}",
            "--checksum-expression goes with --sync-strategy checksum. --watermark-column, --track-modifications true|false and --track-deletions true|false go with --sync-strategy watermark, which requires all three.",
            docsUrl: "");

        Register(
            CloudDataValidation.WorkerNotRequired,
            ErrorCategory.CloudDataValidation,
            "A Data Exchange worker is not required for Snowflake-to-Snowflake data validation.",
            "Hybrid L3 runs in-warehouse. Skip 'scai data worker generate-config' and 'scai data worker start'. Use 'scai data validate generate-config' then 'scai data validate create-workflow' or 'start'.",
            docsUrl: "");
    }

    private static void RegisterCloudDataWorkflowErrors()
    {
        Register(
            CloudDataWorkflow.InvalidStatusFilter,
            ErrorCategory.CloudDataWorkflow,
            "Invalid status filter: '{status}'",
            "Valid status values are: {validValues}",
            docsUrl: "");

        Register(
            CloudDataWorkflow.WarehouseRequired,
            ErrorCategory.CloudDataWorkflow,
            "No warehouse specified in the Snowflake connection",
            "Add a warehouse to your Snowflake connection in connections.toml (e.g. warehouse = \"MY_WAREHOUSE\").",
            docsUrl: "");

        Register(
            CloudDataWorkflow.DirectPreflightNotSupported,
            ErrorCategory.CloudDataWorkflow,
            "Preflight is not supported with Direct Mode",
            "Remove --preflight (and --keep-preflight-schema) when using --direct, or run without --direct.",
            docsUrl: "");

        Register(
            CloudDataWorkflow.DirectModeSyncOnly,
            ErrorCategory.CloudDataWorkflow,
            "Direct Mode only supports the synchronous '{command}' run",
            "Run '{command}' (requires --watch). Direct Mode cannot submit a workflow and check its status later.",
            docsUrl: "");

        Register(
            CloudDataWorkflow.WorkflowTableCheckFailed,
            ErrorCategory.CloudDataWorkflow,
            "Could not check whether the WORKFLOW table exists in {Location}: {Details}",
            "Check the Snowflake connection and retry.",
            docsUrl: "");

        Register(
            CloudDataWorkflow.UnfinishedWorkflowCountFailed,
            ErrorCategory.CloudDataWorkflow,
            "Could not count the unfinished workflows in {Location}: {Details}",
            "Check the Snowflake connection and retry.",
            docsUrl: "");

        Register(
            CloudDataWorkflow.WorkflowAffinityReadFailed,
            ErrorCategory.CloudDataWorkflow,
            "Could not read the affinity stored on workflow {WorkflowName}: {Details}",
            "Check the Snowflake connection and retry.",
            docsUrl: "");
    }

    private static void RegisterCodeAcceptErrors()
    {
        Register(
            CodeAccept.ArtifactsDirectoryNotFound,
            ErrorCategory.CodeAccept,
            "Artifacts directory not found: {ArtifactsPath}",
            "Run 'scai code convert' first to generate artifacts");

        Register(
            CodeAccept.NoArtifactVersionsFound,
            ErrorCategory.CodeAccept,
            "No timestamped artifact versions found in: {ArtifactsPath}",
            "Run 'scai code convert' to generate artifact versions before accepting the changes");

        Register(
            CodeAccept.CopyFailed,
            ErrorCategory.CodeAccept,
            "Failed to copy artifact to snowflake folder: {Error}",
            "Check disk space and write permissions for the snowflake folder");

        Register(
            CodeAccept.ResolveFailed,
            ErrorCategory.CodeAccept,
            "Failed to resolve artifact files: {Error}",
            "Verify that the artifacts directory is accessible and not corrupted");
    }

    private static void RegisterCodeAdoptErrors()
    {
        Register(
            CodeAdopt.RegistryNotInitialized,
            ErrorCategory.CodeRegistry,
            "Code unit registry is not initialized at {ProjectPath}",
            "Run this command inside a SnowConvert project created by code convert");

        Register(
            CodeAdopt.InvalidInput,
            ErrorCategory.CodeRegistry,
            "Invalid adopt input: {Detail}",
            "Check the command arguments and the review files under .midway");

        Register(
            CodeAdopt.ProposalMissing,
            ErrorCategory.CodeRegistry,
            "Adopt proposal was not found at {Path}",
            "Run the matching propose command before apply");

        Register(
            CodeAdopt.ApplyFailed,
            ErrorCategory.CodeRegistry,
            "Adopt apply failed: {Detail}",
            "Review the registry message and run propose again before retrying apply");

        Register(
            CodeAdopt.InventoryFailed,
            ErrorCategory.CodeRegistry,
            "dbt inventory failed: {Detail}",
            "Point --dbt at a directory that contains dbt_project.yml");

        Register(
            CodeAdopt.NotADbtProject,
            ErrorCategory.CodeRegistry,
            "Expected a dbt project directory (with dbt_project.yml): {Path}",
            "Point --dbt at the folder that holds dbt_project.yml. Archives such as .zip are not extracted: unzip them first");
    }

    private static void RegisterCodeDeploymentErrors()
    {
        Register(
            CodeDeployment.NoDeployableObjects,
            ErrorCategory.Deployment,
            "No deployable objects found",
            "Ensure code conversion completed successfully and state management files have been created and updated",
            docsUrl: "");

        Register(
            CodeDeployment.CredentialsNotFound,
            ErrorCategory.Deployment,
            "Snowflake credentials not found",
            "Configure Snowflake connection using 'snowflake' CLI or add credentials to ~/.snowflake/connections.toml",
            docsUrl: "");

        Register(
            CodeDeployment.ConnectionFailed,
            ErrorCategory.Deployment,
            "Failed to connect to Snowflake: {error}",
            "Verify your Snowflake credentials, account identifier, and network connectivity",
            docsUrl: "");

        Register(
            CodeDeployment.DeploymentFailed,
            ErrorCategory.Deployment,
            "Code deployment failed: {error}",
            "Review the error details and check your Snowflake permissions",
            docsUrl: "");

        Register(
            CodeDeployment.ObjectDeploymentFailed,
            ErrorCategory.Deployment,
            "Failed to deploy object '{objectName}': {error}",
            "Review the SQL syntax and ensure the object doesn't already exist or has conflicting dependencies",
            docsUrl: "");

        Register(
            CodeDeployment.FileNotFound,
            ErrorCategory.Deployment,
            "Converted file not found: '{filePath}'",
            "Ensure the converted file exists and has not been moved or deleted",
            docsUrl: "");

        Register(
            CodeDeployment.NotADbtProject,
            ErrorCategory.Deployment,
            "Expected a dbt project directory (with dbt_project.yml): '{filePath}'",
            "Deploy the folder that holds dbt_project.yml. Archives such as .zip are not extracted: unzip them first",
            docsUrl: "");

        Register(
            CodeDeployment.InvalidConnectionName,
            ErrorCategory.Deployment,
            "Connection '{connectionName}' not found in Snowflake configuration",
            "List available connections or add a new one to ~/.snowflake/connections.toml",
            docsUrl: "");

        Register(
            CodeDeployment.UnsupportedSourceLanguage,
            ErrorCategory.Deployment,
            $"Code deployment is not supported for source language '{{SourceLanguage}}'",
            $"Supported languages: {{SupportedLanguages}}",
            docsUrl: "");

        Register(
            CodeDeployment.UnsupportedConnectionOverride,
            ErrorCategory.Deployment,
            "Code deployment for {SourceLanguage} does not support {Flag}; {SourceLanguage} does not have {OverrideKind}.",
            "Remove {Flag} when using '-t source'. The only supported connection override for source engines is '--database'.",
            docsUrl: "");

        Register(
            CodeDeployment.DatabaseContextRequired,
            ErrorCategory.Deployment,
            "Some objects have no database name of their own. This plan creates '{DatabaseName}'.",
            "Either pass '-d' naming one of: {DatabaseName}, or use '--database-bindings' with a bindable convert so each object targets a database explicitly.",
            docsUrl: "");

        Register(
            CodeDeployment.NoSourceDeployableObjects,
            ErrorCategory.Deployment,
            "Project contains {TotalUnits} code unit(s), but none have a captured source path. '-t source' only deploys units extracted from a source database; generated helpers and conversion-only artifacts are excluded.",
            "Run 'code add' to capture source files for these units, or deploy with '-t snowflake' instead.",
            docsUrl: "");

        Register(
            CodeDeployment.EtlDeployRequiresDatabase,
            ErrorCategory.Deployment,
            "ETL deployment needs a selected database to default AIM_DB, but none was provided.",
            "Pass -d <database> to default AIM_DB. --database-bindings may be passed on the same command; each package is created in the database its own binding names.",
            docsUrl: "");

        Register(
            CodeDeployment.QueryFailed,
            ErrorCategory.Deployment,
            "Query execution failed: {error}",
            "Review the SQL and check your Snowflake permissions and connection.",
            docsUrl: "");

        Register(
            CodeDeployment.InvalidParallelism,
            ErrorCategory.Deployment,
            "Invalid --parallelism value: {Parallelism}. Parallelism must be between 1 and 10.",
            "Omit --parallelism to use the default min(10, processor count, batch size), or pass an integer from 1 to 10.",
            docsUrl: "");

        Register(
            CodeDeployment.DatabaseBindingsFileInvalid,
            ErrorCategory.Deployment,
            "Failed to read database bindings file '{Path}': {Error}",
            "Ensure the file is a database-bindings.yaml-shaped file with a 'snow:' or 'source:' section.",
            docsUrl: "");

        Register(
            CodeDeployment.DatabaseBindingsNameUnresolved,
            ErrorCategory.Deployment,
            "Named binding '{Name}' could not be resolved: {Error}",
            "Add '{Name}' under database_bindings in .scai/config/project.local.yml, mapped to a database-bindings file, or pass that file's path.",
            docsUrl: "");

        Register(
            CodeDeployment.SourceBindableFileMissing,
            ErrorCategory.Deployment,
            "Database bindings were requested for '-t source', but no bindable source file was found for '{ObjectName}' at '{ExpectedPath}'.",
            "Re-run 'scai code convert' with --generate-source-bindable-format so the mirrored source-bindable tree exists (SQL Server projects only; run 'scai code convert --list-settings' to check).",
            docsUrl: "");

        Register(
            CodeDeployment.ConflictingDatabaseOptions,
            ErrorCategory.Deployment,
            "--database-bindings maps AIM_DB to '{BoundDatabase}', which disagrees with -d '{SelectedDatabase}'.",
            "Omit -d to keep the AIM_DB binding, or pass -d with that same database (or a bindings key bound to it). -d defaults AIM_DB only; every other token keeps its own binding.",
            docsUrl: "");

        Register(
            CodeDeployment.NoCurrentSchema,
            ErrorCategory.Deployment,
            "The Snowflake session has no schema: {error}",
            "Pass --schema <SCHEMA>, or add schema = \"<SCHEMA>\" to the connection in connections.toml.",
            docsUrl: "");

        Register(
            CodeDeployment.WarehouseRequired,
            ErrorCategory.Deployment,
            "No warehouse for the ETL tasks in {filePath}: they are generated with WAREHOUSE = DUMMY_WAREHOUSE or with no WAREHOUSE, and CREATE TASK needs a warehouse that exists. Connection '{connection}' {reason}.",
            "Pass --warehouse <WAREHOUSE>, or add warehouse = \"<WAREHOUSE>\" to the connection in connections.toml (or to its [connections.<name>] table in config.toml when there is no connections.toml).",
            docsUrl: "");

        Register(
            CodeDeployment.SourceDatabaseTokenUnbound,
            ErrorCategory.Deployment,
            "'{ObjectName}' belongs to the bindable database '{Token}', but the database bindings do not bind it, so '-t source' has no sandbox database to deploy it into.",
            "Pass --database-bindings .scai/bindings/database-bindings.yaml, use a profile created with --database-bindings, or pass -d <database>.",
            docsUrl: "");

        Register(
            CodeDeployment.DynamicSqlCompileFailed,
            ErrorCategory.Deployment,
            "Dynamic SQL does not compile: {Details}",
            "Fix the statement the procedure builds for EXECUTE IMMEDIATE, or the objects it names, so it compiles on Snowflake.",
            docsUrl: "");

        Register(
            CodeDeployment.DynamicSqlCheckNotSupported,
            ErrorCategory.Deployment,
            "A compile-only EXPLAIN check is supported only on Snowflake.",
            "Deploy with '-t snowflake' to check dynamic SQL.",
            docsUrl: "");

        Register(
            CodeDeployment.DynamicSqlCheckUnavailable,
            ErrorCategory.Deployment,
            "Dynamic SQL could not be checked: {Details}",
            "Check the Snowflake connection and that the database and schema names are single identifiers, then deploy again to check this statement.",
            docsUrl: "");

        Register(
            CodeDeployment.EditedBindingsRequireFlag,
            ErrorCategory.Deployment,
            "Database bindings file '{Path}' has an edited binding '{Binding}', so this deploy needs --database-bindings.",
            "Pass --database-bindings to deploy the edited names. -d may be passed with it to default AIM_DB. An unedited file, where every snow value equals its key, deploys with -d or with no database flag.",
            docsUrl: "");

        Register(
            CodeDeployment.DuplicateEtlPackageName,
            ErrorCategory.Deployment,
            "Multiple ETL code units deploy the same task or package name '{PackageName}' (code unit ids: {CodeUnitIds}); deploying both would let deploy order silently decide which one's orchestration task graph and dbt project survive.",
            "Exclude the duplicate source (e.g. a Visual Studio 'obj/'/'bin/' build-output copy of the same package) before converting, or exclude only the duplicate from this deploy with \"--where \\\"id != '<dup id>'\\\"\".",
            docsUrl: "");

        Register(
            CodeDeployment.DbtProjectReferenceUnmapped,
            ErrorCategory.Deployment,
            "Orchestration '{objectName}' executes dbt project '{reference}', which this deploy does not create.",
            "Each EXECUTE DBT PROJECT name must identify a dbt part in the same package (its model name, part name, or project directory). Reconvert the package, or remove the unmatched reference, before deploying.",
            docsUrl: "");

        Register(
            CodeDeployment.DbtProjectReferenceAmbiguous,
            ErrorCategory.Deployment,
            "Orchestration '{objectName}' has an ambiguous dbt project reference '{reference}'.",
            "Use distinct orchestration references and deployed names for different dbt projects. Restore any skipped part's target before deploying; a skipped part must not share a reference with a deployed project.",
            docsUrl: "");

        Register(
            CodeDeployment.DbtPartHasNoOrchestrationName,
            ErrorCategory.Deployment,
            "ETL package '{objectName}' dbt part '{partId}' has no name the orchestration SQL can call.",
            "Provide a model name, a nonempty part-name leaf, or a project directory name, then reconvert the package before deploying.",
            docsUrl: "");

        Register(
            CodeDeployment.DuplicateDbtProjectDeployName,
            ErrorCategory.Deployment,
            "ETL package '{objectName}' dbt parts '{existingPartId}' ('{existingPath}') and '{partId}' ('{path}') deploy different projects under the same name '{deployName}'.",
            "Give different dbt projects distinct deployed names in dbt_project.yml, or use part identifiers whose generated fallback names remain distinct after sanitization, then reconvert before deploying.",
            docsUrl: "");

        Register(
            CodeDeployment.EtlPartPathFormatConflict,
            ErrorCategory.Deployment,
            "ETL package '{objectName}' dbt part '{partId}' shares path '{path}' with part '{conflictingPartId}' of format '{conflictingFormat}'.",
            "Use separate paths for dbt project directories and other artifact formats, then reconvert the package before deploying.",
            docsUrl: "");

        Register(
            CodeDeployment.EtlPackageDatabaseUnresolved,
            ErrorCategory.Deployment,
            "ETL package '{PackageName}' was not deployed: the database bindings name several databases and the package's own database cannot be decided, because the objects its SQL names without a database are in catalogs that bind to more than one database, or to none: {Candidates}.",
            "Set the package's registry target.database to the catalog it deploys into (one of {Choices}), or add the missing binding to the bindings file, then deploy the package again.",
            docsUrl: "");

        Register(
            CodeDeployment.UnresolvedReportBinding,
            ErrorCategory.Deployment,
            "The deployment report cannot resolve '{objectName}': it still names a binding token with no value.",
            "Add the token to the database-bindings file passed to code deploy.",
            docsUrl: "");

        Register(
            CodeDeployment.EtlHelperSchemaCreateDenied,
            ErrorCategory.Deployment,
            "No objects were deployed: role {Role} cannot create {Privileges} in {Schema}, where the ETL helpers (the public.* procedures, functions and tables, and landing_stage) deploy. Databases and schemas pre-created for the deploy were kept; no existing objects were changed.",
            "Grant the role what it is missing, then deploy again: {Grants}. The helpers cannot be deployed to another schema for now: land-files.py, scai testbed load and the landing tables read them from PUBLIC.",
            docsUrl: "");

        Register(
            CodeDeployment.EtlLinkedPredecessorMissing,
            ErrorCategory.Deployment,
            "ETL package '{PackageName}' was not deployed: its task graph waits for {Tasks} of ETL package(s) {Owners}, which the target does not have and no placeholder could stand in for: {Reason}. Nothing of the package was created.",
            "Deploy {Owners}, or fix what kept the placeholder from being created, then deploy this package again. Its converted code is not at fault: do not edit it.",
            docsUrl: "");
    }

    private static void RegisterCodeRegistryErrors()
    {
        Register(
            CodeRegistry.UnknownError,
            ErrorCategory.CodeRegistry,
            "An unknown error occurred during a code registry operation",
            "Review the error details and try again. If the issue persists, contact support");

        Register(
            CodeRegistry.RegistryNotFound,
            ErrorCategory.CodeRegistry,
            "Registry not found at the specified path '{registryPath}'",
            "Verify the registry path exists and try again");

        Register(
            CodeRegistry.RegistryAlreadyExists,
            ErrorCategory.CodeRegistry,
            "Registry already exists at the specified path",
            "Use a different path or remove the existing registry first");

        Register(
            CodeRegistry.CodeUnitNotFound,
            ErrorCategory.CodeRegistry,
            "Code unit not found",
            "Verify the code unit identifier is correct and that it has been registered");

        Register(
            CodeRegistry.CodeUnitAlreadyExists,
            ErrorCategory.CodeRegistry,
            "Code unit already exists",
            "Use a different identifier or remove the existing code unit first");

        Register(
            CodeRegistry.InvalidStateTransition,
            ErrorCategory.CodeRegistry,
            "Invalid state transition requested",
            "Check the current state of the code unit and ensure the transition is allowed");

        Register(
            CodeRegistry.LockError,
            ErrorCategory.CodeRegistry,
            "Lock acquisition failed",
            "Another process may be accessing the registry. Wait and try again");

        Register(
            CodeRegistry.ValidationError,
            ErrorCategory.CodeRegistry,
            "Validation error occurred",
            "Review the input data and ensure it meets the required format");

        Register(
            CodeRegistry.IoError,
            ErrorCategory.CodeRegistry,
            "IO error occurred",
            "Check file permissions, disk space, and that the target path is accessible");

        Register(
            CodeRegistry.JsonError,
            ErrorCategory.CodeRegistry,
            "JSON serialization or deserialization error occurred",
            "Ensure the registry files are valid JSON and have not been manually corrupted");

        Register(
            CodeRegistry.InvalidPath,
            ErrorCategory.CodeRegistry,
            "Invalid path specified",
            "Verify the path is well-formed and does not contain invalid characters");

        Register(
            CodeRegistry.FilterError,
            ErrorCategory.CodeRegistry,
            "Filter error occurred",
            "Review the filter expression and ensure it uses valid syntax");

        Register(
            CodeRegistry.WhereClauseRequired,
            ErrorCategory.CodeRegistry,
            "Where clause is required",
            "Provide a WHERE clause to filter the code units");

        Register(
            CodeRegistry.WriteEdgeBindingFailed,
            ErrorCategory.CodeRegistry,
            "Could not bind the ETL write edges of {FailedCount} code unit(s) to their real table in {ProjectRoot}. First failure: code unit '{CodeUnitId}': {Reason}",
            "Make sure the code unit registry under the project is writable and not modified by another process, then rerun the command. Binding is idempotent, so a rerun completes the remaining units");
    }

    private static void RegisterCodeSyncErrors()
    {
        Register(
            CodeSync.InputDirectoryEmpty,
            ErrorCategory.CodeRegistry,
            "Input directory exists but it is empty: {InputPath}",
            "Provide a directory that contains source files to sync");

        Register(
            CodeSync.SnowflakePathNotFound,
            ErrorCategory.CodeRegistry,
            "Converted Snowflake code directory does not exist: {SnowflakePath}",
            "Verify the path exists and contains the previously converted Snowflake code");

        Register(
            CodeSync.RegistryLoadFailed,
            ErrorCategory.CodeRegistry,
            "Failed to load the code unit registry for validation",
            "Ensure the registry was initialized correctly and the project path is valid");

        Register(
            CodeSync.UnsupportedDialect,
            ErrorCategory.CodeRegistry,
            "Code sync is not supported for dialect '{Dialect}'. Supported dialects: {SupportedDialects}",
            "Use one of the supported dialects: {SupportedDialects}");

        Register(
            CodeSync.InputDirectoryNotAccessible,
            ErrorCategory.CodeRegistry,
            "Cannot read input directory '{InputPath}': access denied",
            "Check that you have read permissions for the source directory and all its subdirectories");

        Register(
            CodeSync.MappingFileNotFound,
            ErrorCategory.CodeRegistry,
            "Mapping file not found at '{MappingFilePath}'",
            "Run 'scai code sync' first to generate the mapping file, or specify a valid path with --mapping-file");

        Register(
            CodeSync.UnresolvedEntries,
            ErrorCategory.CodeRegistry,
            "{UnresolvedCount} mapping entries could not be resolved to converted files",
            "Edit the mapping file to provide SnowflakePath for unresolved entries, then re-run 'scai code sync --continue'");
    }

    private static void RegisterConnectionErrors()
    {
        Register(
            Connection.ConnectionNameRequired,
            ErrorCategory.Connection,
            "Connection name is required",
            "Provide a connection name");

        Register(
            Connection.ConnectionAlreadyExists,
            ErrorCategory.Connection,
            "Connection name already exists",
            "Pass --replace to update the existing connection in place, or choose a different connection name");

        Register(
            Connection.AuthMethodRequired,
            ErrorCategory.Connection,
            "Authentication method is required",
            "Please provide an authentication method for your source database");

        Register(
            Connection.InvalidAuthMethod,
            ErrorCategory.Connection,
            "Invalid authentication method",
            "Please provide a valid authentication method for your source database");

        Register(
            Connection.MissingRequiredParameters,
            ErrorCategory.Connection,
            "Missing required parameters",
            "Please provide all required information for your source database");

        Register(
            Connection.SaveFailed,
            ErrorCategory.Connection,
            "Failed to save connection",
            "Please check your file permissions and try again");

        Register(
            Connection.UnsupportedSourceDialect,
            ErrorCategory.Connection,
            "Source connection management is not supported for the specified source language",
            "Please use one of the supported source languages: SQL Server, Redshift, Teradata, Oracle, PostgreSQL, BigQuery, Azure Synapse, or Db2");

        Register(
            Connection.FailedToCollectConnection,
            ErrorCategory.Connection,
            "Failed to collect connection information",
            "Something went wrong while collecting connection information");

        Register(
            Connection.UnsupportedParametersForAuthMethod,
            ErrorCategory.Connection,
            "One or more parameters are not supported for the selected authentication method",
            "Remove unsupported parameters or choose an authentication method that supports them");

        Register(
            Connection.FailedToGetDefaultCredentials,
            ErrorCategory.Connection,
            "Unexpected error occurred while getting default credentials",
            "Please check the .scai/logs to see more details");

        Register(
            Connection.SnowflakeConnectionNameNotFound,
            ErrorCategory.Connection,
            "Connection name not found",
            "Please check the connection name is correct and that it is configured correctly");

        Register(
            Connection.SnowflakeConnectionIdNotFound,
            ErrorCategory.Connection,
            "Connection ID not found",
            "Please check that the connection configuration contains a valid ID");

        Register(
            Connection.SourceConnectionNameNotFound,
            ErrorCategory.Connection,
            "Source connection name not found",
            "Please check the source connection name is correct and that it is configured correctly");

        Register(
            Connection.SourceConnectionIdNotFound,
            ErrorCategory.Connection,
            "Source connection ID not found",
            "Please check that the source connection configuration contains a valid ID");

        Register(
            Connection.SnowflakeConnectionNameAlreadyExists,
            ErrorCategory.Connection,
            "Snowflake connection name already exists",
            "Please choose a different connection name or rename the existing connection");

        Register(
            Connection.FailedToRenameConnection,
            ErrorCategory.Connection,
            "Failed to rename connection",
            "Please check the .scai/logs/ to see more details");

        Register(
            Connection.FailedToSetDefaultConnection,
            ErrorCategory.Connection,
            "Unexpected error occurred while setting default connection",
            "Please check the .scai/logs/ to see more details");

        Register(
            Connection.EmptySourceLanguage,
            ErrorCategory.Connection,
            "Source language cannot be empty",
            $"Please provide a valid source language. To view the supported languages, run `scai connection list --help`.");

        Register(
            Connection.InvalidSourceLanguage,
            ErrorCategory.Connection,
            "Invalid source language",
            $"Please provide a valid source language. To view the supported languages, run `scai connection list --help`.");

        Register(
            Connection.UnexpectedConnectionError,
            ErrorCategory.Connection,
            "Unexpected connection error occurred",
            $"Please review the logs for more details about the error and try again. If the issue persists, contact support@vendor.example");

        Register(
            Connection.TestSnowflakeCredentialsFailed,
            ErrorCategory.Connection,
            "Failed to test Snowflake credentials: {Error Message}",
            "Please ensure the credentials are correct, firewall rules are configured correctly and network connectivity is established");

        Register(
            Connection.SnowflakeWarehouseNotAuthorized,
            ErrorCategory.Connection,
            "Role {role} is not authorized to use warehouse {warehouse}",
            "Grant the privilege with: GRANT USAGE ON WAREHOUSE {warehouse} TO ROLE {role};");

        Register(
            Connection.SnowflakePrivateKeyUnreadable,
            ErrorCategory.Connection,
            "Could not read the private key of Snowflake connection {Connection Name}: {Error Message}",
            "Check that private_key_file points to a PEM private key this user can read. If the key is encrypted, set its passphrase as private_key_passphrase in the connection or in the PRIVATE_KEY_PASSPHRASE environment variable.");

        Register(
            Connection.SnowCliConnectionOnlyInConfigToml,
            ErrorCategory.Connection,
            "snow CLI ignores config.toml if connections.toml is present; move [connections.{name}] from config.toml to connections.toml (as [{name}])",
            "Move the [connections.{name}] section from {configPath} into {connectionsPath} and rename its header to [{name}].");

        Register(
            Connection.UnknownEtlPlatform,
            ErrorCategory.Connection,
            "Unknown ETL platform '{Platform}'",
            "Use one of the ETL platforms with a connection profile: {Platforms}");

        Register(
            Connection.InvalidEtlConnectionField,
            ErrorCategory.Connection,
            "Invalid connection field '{Field}' for {Platform}",
            "Pass --field <key>=<value> with one of the keys the {Platform} connection declares: {Fields}");

        Register(
            Connection.EtlProbeUnavailable,
            ErrorCategory.Connection,
            "The {Platform} connection probe could not run: {Error Message}",
            "The connection itself was not tested. Check the log for the full reason; reinstalling scai restores a missing or broken Python runtime");

        Register(
            Connection.SourceConnectionTimedOut,
            ErrorCategory.Connection,
            "Timed out connecting to {Database Type} with connection {Connection Name}",
            "The server didn't answer in time. A serverless Azure SQL database may still be resuming, so wait a minute and test again. If it keeps timing out, check the server address and port, firewall rules and VPN, or re-add the connection with a higher --connection-timeout.");

        Register(
            Connection.PasswordEnvironmentVariableRequiresAuth,
            ErrorCategory.Connection,
            "--password-env requires --auth",
            "Pass --auth standard or --auth service-principal together with --password-env.");

        Register(
            Connection.PasswordEnvironmentVariableUnset,
            ErrorCategory.Connection,
            "Environment variable '{name}' is unset or empty",
            "Set the variable, or pass the value itself (--password, or --wallet-password for an Oracle wallet).");

        Register(
            Connection.InvalidOracleNetService,
            ErrorCategory.Connection,
            "Invalid Oracle connection options: {Detail}",
            "Name the database with --host and --service-name (optionally --protocol tcps), --tns-alias, or --connect-descriptor.");

        Register(
            Connection.CredentialFieldAlreadySetCode,
            ErrorCategory.Connection,
            "Connection already has a value for the specified field. Temporary credential overrides can only set fields that are not already configured.",
            "Remove the override flag or use a connection that does not have that field configured.");

        Register(
            Connection.LoginFailed,
            ErrorCategory.Connection,
            "Login failed: connection test did not succeed",
            "Please verify your credentials are correct and that you have network connectivity to the target database");

        Register(
            Connection.SaveCredentialsDuringLoginFailed,
            ErrorCategory.Connection,
            "Failed to save credentials during login",
            "Please check your file permissions and try again");

        Register(
            Connection.TestSourceCredentialsFailed,
            ErrorCategory.Connection,
            "Failed to test source credentials",
            "Please ensure the credentials are correct, firewall rules are configured correctly and network connectivity is established");

        Register(
            Connection.TotpRequired,
            ErrorCategory.Connection,
            "Multi-factor authentication is required",
            "Please provide your TOTP passcode to complete authentication");

        Register(
            Connection.WindowsAuthRequiresKerberosTicket,
            ErrorCategory.Connection,
            "Windows auth on Linux/macOS requires a Kerberos ticket",
            "Obtain a ticket with `kinit <user>@<REALM>` and verify with `klist -s` before retrying, or switch the connection to `--auth standard` (username/password).");

        Register(
            Connection.PortRequired,
            ErrorCategory.Connection,
            "An explicit port is required for this source connection",
            "Add a port number to your source connection configuration");

        Register(
            Connection.InvalidPort,
            ErrorCategory.Connection,
            "The port value is not a valid integer",
            "Provide a valid integer port number in your source connection configuration");

        Register(
            Connection.DriverNotFound,
            ErrorCategory.Connection,
            "Required database driver not found for {dbType}",
            "Provide the driver path using --driver-path <path>, or place the driver in {driversDir}. The CLI caches it there for future runs.",
            docsUrl: "");

        Register(
            Connection.DriverFileNotFound,
            ErrorCategory.Connection,
            "Database driver file not found at '{path}'",
            "Pass a valid .dll or .nupkg via --driver-path <path>, or place the driver in {driversDir}. The CLI caches it there for future runs.",
            docsUrl: "");

        Register(
            Connection.DriverFileInvalid,
            ErrorCategory.Connection,
            "Invalid driver file '{path}'",
            "Pass a driver with one of these extensions via --driver-path <path>: {extensions}. The CLI caches it in {driversDir} for future runs.",
            docsUrl: "");

        Register(
            Connection.DriverNotSupported,
            ErrorCategory.Connection,
            "External driver loading is not supported for {dbType}",
            "External drivers are required for Oracle and Teradata database connections.",
            docsUrl: "");

        Register(
            Connection.InvalidPoolType,
            ErrorCategory.Connection,
            "Invalid pool type",
            "Provide a valid pool type: dedicated or serverless");

        Register(
            Connection.InvalidSslMode,
            ErrorCategory.Connection,
            "Invalid SSL mode '{SslMode}'",
            "Provide a named Npgsql SSL mode: Disable, Allow, Prefer, Require, VerifyCA, or VerifyFull");

        Register(
            Connection.FailedToDeleteConnection,
            ErrorCategory.Connection,
            "Failed to delete connection",
            "An unexpected error occurred while deleting the connection.");

        Register(
            Connection.SourceInferenceInsideProject,
            ErrorCategory.Connection,
            "Source-inference flags (--source-language, --source-connection) are not supported inside a project — tables come from the code unit registry.",
            "Remove --source-language and --source-connection, or run generate-config outside a project directory.",
            docsUrl: "");

        Register(
            Connection.UnsupportedDataValidationAuthenticatorCode,
            ErrorCategory.Connection,
            "The selected Snowflake authenticator is not supported by data validation",
            "Choose a Snowflake authenticator supported by data validation.");
    }

    private static void RegisterConversionErrors()
    {
        Register(
            Conversion.InputPathNotFound,
            ErrorCategory.Conversion,
            "Input path does not exist",
            "Verify the input path and ensure it points to a valid file or directory",
            docsUrl: "");

        Register(
            Conversion.InputPathInvalid,
            ErrorCategory.Conversion,
            "Input path is invalid",
            "Ensure the input path is a valid file or directory path",
            docsUrl: "");

        Register(
            Conversion.OutputPathInvalid,
            ErrorCategory.Conversion,
            "Output path is invalid",
            "Ensure the output path is a valid directory path",
            docsUrl: "");

        Register(
            Conversion.OutputPathNotWritable,
            ErrorCategory.Conversion,
            "Output path is not writable",
            "Check directory permissions and ensure you have write access",
            docsUrl: "");

        Register(
            Conversion.NoCodeProcessorAvailable,
            ErrorCategory.Conversion,
            "No code processor is available for the specified source language",
            "Verify that the source language is supported and a license is activated",
            docsUrl: "");

        Register(
            Conversion.CodeProcessorActivationFailed,
            ErrorCategory.Conversion,
            "Failed to initialize the code conversion engine",
            "Check the logs for detailed error information",
            docsUrl: "");

        Register(
            Conversion.ValidationFailed,
            ErrorCategory.Conversion,
            "Validation of execution parameters failed",
            "Review input/output paths and ensure source language is correctly specified",
            docsUrl: "");

        Register(
            Conversion.ExecutionFailed,
            ErrorCategory.Conversion,
            "Code conversion execution failed",
            "Check the details below. If you see duplicate objects, each one should be defined in a single place (or use different schemas/names so they are not treated as the same object). For other issues, see .scai/logs/ and verify your inputs.",
            docsUrl: "");

        Register(
            Conversion.NoLicenseActivated,
            ErrorCategory.Conversion,
            "No license is activated",
            "Activate a valid license using 'snowct install-access-code' command",
            docsUrl: "");

        Register(
            Conversion.UnsupportedSourceLanguage,
            ErrorCategory.Conversion,
            "Source language is not supported",
            "Check supported languages: Oracle, Teradata, SQL Server, and others",
            docsUrl: "");

        Register(
            Conversion.ControllerNotInitialized,
            ErrorCategory.Conversion,
            "Controller is not properly initialized",
            "Ensure the application is configured correctly and restart if needed",
            docsUrl: "");

        Register(
            Conversion.NoFilesProcessed,
            ErrorCategory.Conversion,
            "No files were processed during conversion",
            "Verify that the input directory contains valid source code files",
            docsUrl: "");

        Register(
            Conversion.InvalidArgument,
            ErrorCategory.Conversion,
            "Conversion setting validation failed",
            "Ensure that the provided arguments are correct and try again. Run \"scai code convert --help\" ",
            docsUrl: "");

        Register(
            Conversion.SchemaNotFound,
            ErrorCategory.Conversion,
            "Settings schema not found for dialect: {dialect}",
            "Ensure the specified dialect is supported and the schema files are properly installed",
            docsUrl: "");

        Register(
            Conversion.AssessmentReportNotFound,
            ErrorCategory.Conversion,
            "Assessment report not found in output directory",
            "Ensure conversion completed successfully and the Reports directory exists",
            docsUrl: "");

        Register(
            Conversion.AssessmentReportReadFailed,
            ErrorCategory.Conversion,
            "Failed to read assessment report: {details}",
            "Check that the assessment report file is not corrupted or in use by another process",
            docsUrl: "");

        Register(
            Conversion.GetSupportedExtensionsFailed,
            ErrorCategory.Conversion,
            "Failed to retrieve supported extensions for the active language",
            "This may be a temporary issue. Try the command again. If it continues, please report the issue with the error details.",
            docsUrl: "");

        Register(
            Conversion.SourceDirectoryEmpty,
            ErrorCategory.Conversion,
            "Source directory is empty or has no valid input files",
            "Ensure the project includes source files under source/. Use init with -i or add files with code add.",
            docsUrl: "");

        Register(
            Conversion.NoConvertibleSourceFiles,
            ErrorCategory.Conversion,
            "No source files with extensions supported for conversion were found",
            "Add files that match the extensions for your active source language, or verify the project language setting.",
            docsUrl: "");

        Register(
            Conversion.InputPathTooLong,
            ErrorCategory.Conversion,
            "Input path is too long",
            "Ensure the input path is not too long. The maximum allowed length is 256 characters.",
            docsUrl: "");

        Register(
            Conversion.ConversionOutputMissing,
            ErrorCategory.Conversion,
            "Conversion files were not generated or assessment information could not be loaded.",
            "Check the engine output directory for partial results and review the logs for details. Rerun code conversion or use 'scai code convert --help' to review available options.",
            docsUrl: "");

        Register(
            Conversion.EngineResultParseFailed,
            ErrorCategory.Conversion,
            "Failed to parse engine result for key '{key}': {reason}",
            "This indicates an unexpected engine payload shape. Capture the run details and report the issue.",
            docsUrl: "");

        Register(
            Conversion.EtlOutputMissing,
            ErrorCategory.Conversion,
            "ETL replatforming did not produce any output.",
            "Verify the ETL sources path exists and contains supported package files.",
            docsUrl: "");

        Register(
            Conversion.PowerBiOutputMissing,
            ErrorCategory.Conversion,
            "Power BI repointing did not produce any output.",
            "Verify the repointing path exists and contains supported Power BI files.",
            docsUrl: "");

        Register(
            Conversion.EtlPromotionFailed,
            ErrorCategory.Conversion,
            "Failed to promote engine ETL output to {Destination}: {Error}",
            "Check disk space and write permissions on the project's artifacts/ and snowflake/_etl folders, then retry the conversion.",
            docsUrl: "");

        Register(
            Conversion.LegacyModeMissingLanguage,
            ErrorCategory.Conversion,
            "A source language is required in legacy mode",
            "Provide the source language with -l/--language (e.g. -l Oracle).",
            docsUrl: "");

        Register(
            Conversion.LegacyModeMissingInput,
            ErrorCategory.Conversion,
            "An input path is required in legacy mode",
            "Provide the source file or directory with --input.",
            docsUrl: "");

        Register(
            Conversion.LegacyModeMissingOutput,
            ErrorCategory.Conversion,
            "An output path is required in legacy mode",
            "Provide the destination directory with --output.",
            docsUrl: "");

        Register(
            Conversion.LegacyModeInvalidLanguage,
            ErrorCategory.Conversion,
            "Source language '{language}' is not recognized",
            "Use one of the supported languages: {supported}",
            docsUrl: "");

        Register(
            Conversion.LegacyModeFlagsRequireLegacyMode,
            ErrorCategory.Conversion,
            "The --language, --input, and --output options only apply with --legacy-mode",
            "Add --legacy-mode to convert a file or directory directly, or remove these options to run a normal project-based conversion.",
            docsUrl: "");

        Register(
            Conversion.SeldavexOutputMissing,
            ErrorCategory.Conversion,
            "Seldavex repointing did not produce any supported output.",
            "Verify the repointing path exists and contains supported .twb or .tds files.",
            docsUrl: "");

        Register(
            Conversion.SeldavexPromotionFailed,
            ErrorCategory.Conversion,
            "Failed to promote Seldavex output to {Destination}: {Error}",
            "Check disk space and write permissions on the project's artifacts/repointing_output folder, then retry the conversion.",
            docsUrl: "");

        Register(
            Conversion.SeldavexOutputInspectionFailed,
            ErrorCategory.Conversion,
            "Failed to inspect Seldavex engine output at {Path}: {Error}",
            "Check permissions on the project .scai directory and retry the conversion.",
            docsUrl: "");

        Register(
            Conversion.EtlUnitHasNoSourcePlatform,
            ErrorCategory.Conversion,
            "The selected ETL code units are not on a platform SnowConvert converts natively (SSIS, Informatica PowerCenter); convert them through the AI-First ETL path: {Units}",
            "SnowConvert natively converts only SSIS and Informatica PowerCenter ETL units. Apache Hop, Pentaho and other ETL platforms are converted through the Cortex migration plugin's AI-First ETL path, an AI-assisted attempt at end-to-end conversion rather than native support. If the platform is one SnowConvert supports, record source.platform on the unit and retry.",
            docsUrl: "");

        Register(
            Conversion.EtlSchemaAlignmentFailed,
            ErrorCategory.Conversion,
            "Failed to align converted ETL schemas in {ProjectRoot}: {Error}",
            "Verify the converted dbt artifacts and code-unit registry are readable and writable, then retry.",
            docsUrl: "");

        Register(
            Conversion.RegistryNotUpdated,
            ErrorCategory.Conversion,
            "The conversion finished, but the code unit registry was not updated: {Count} of {Total} selected code units still show conversion status pending ({Units})",
            "The converted files are in the project's snowflake/ folder, but the registry the conversion issues panel, deploy and tests read was not written. Look for \"[CUR] Error updating code unit registry\" in the newest ConversionLog.*.log under the project's logs/ folder and include that line when you report the problem.",
            docsUrl: "");

        Register(
            Conversion.NoConvertedSqlWritten,
            ErrorCategory.Conversion,
            "The conversion finished, but it wrote no converted SQL: {Count} selected code units had no converted file to keep and none was written ({Units})",
            "These units were never converted, or their working copy in the project's snowflake/ folder was deleted, yet the engine wrote nothing to artifacts/. Look for the first error or exception in the newest ConversionLog.*.log under the project's logs/ folder and include it when you report the problem.",
            docsUrl: "");

        Register(
            Conversion.EtlExecutePackageReferenceUnreadable,
            ErrorCategory.Conversion,
            "Execute Package references could not be read from {Destination}: {Error}",
            "Fix or remove the unreadable .dtsx package named in the error, then retry the conversion.",
            docsUrl: "");

        Register(
            Conversion.EtlExecutePackageChildAmbiguous,
            ErrorCategory.Conversion,
            "Execute Package task {TaskName} in {PackagePath} matches more than one converted package: {Candidates}",
            "Point the Execute Package task's file connection at the child package's path, including its folder, or give the child packages distinct file names, then convert again.",
            docsUrl: "");

        Register(
            Conversion.EtlExecutePackageChildHasNoRoot,
            ErrorCategory.Conversion,
            "Execute Package task {TaskName} in {PackagePath} calls {ChildPackagePath}, which has no single deployed root task",
            "The child package's converted SQL must create exactly one task without AFTER, or one named after the package file. Check that package's conversion output and convert it again.",
            docsUrl: "");

        Register(
            Conversion.EtlExecutePackageConnectionUnresolved,
            ErrorCategory.Conversion,
            "Execute Package task {TaskName} in {PackagePath} uses file connection {ConnectionName}, which does not resolve to one package: {Reason}",
            "Make the file connection manager's ConnectionString name exactly one .dtsx file, and give each file connection in the package its own name, then convert again.",
            docsUrl: "");

        Register(
            Conversion.DatabaseBindingsNotRestored,
            ErrorCategory.Conversion,
            "The conversion finished, but the database bindings you had set could not be put back in {Path}: {Error}",
            "The conversion regenerates this file with each snow: value equal to its own token, so deploys would now target databases named after the tokens. Restore your snow: (and source:) values in {Path}, for example from git, before you deploy, then make sure the file is writable.",
            docsUrl: "");

        Register(
            Conversion.DatabaseBindingsNotRead,
            ErrorCategory.Conversion,
            "The conversion did not run: the database bindings you had set could not be read from {Path}: {Error}",
            "The conversion regenerates this file, so it stops rather than replace values it could not keep. Make sure {Path} is readable and not locked by another program, then run the conversion again.",
            docsUrl: "");

        Register(
            Conversion.DatabaseBindingsInvalid,
            ErrorCategory.Conversion,
            "The conversion did not run: the database bindings in {Path} are not valid YAML: {Error}",
            "The conversion regenerates this file, so it stops rather than replace values it could not read. Fix the YAML in {Path} (a source: and a snow: section mapping each token to a database name, and an optional placeholders: list), then run the conversion again.",
            docsUrl: "");

        Register(
            Conversion.EtlPackageFileUnreadable,
            ErrorCategory.Conversion,
            "SSIS package file {PackagePath} could not be read: {Error}",
            "Verify the package file in the project's source folder exists, is readable, and is valid .dtsx XML, then convert again.",
            docsUrl: "");

        Register(
            Conversion.FilesNotGenerated,
            ErrorCategory.Conversion,
            "The conversion finished, but the engine did not generate {Count} of {Total} selected code units: their converted files are missing ({Units})",
            "The rest of the conversion was written, but these units have no converted file in the project's snowflake/ folder; {Issues}. Run scai code convert again for them, and if they still fail, include the \"ERROR EXECUTING A CONVERSION RULE\" lines from the newest ConversionLog.*.log under the project's logs/ folder when you report the problem.",
            docsUrl: "");

        Register(
            Conversion.SsisPartDependencyRebindFailed,
            ErrorCategory.Conversion,
            "Failed to bind SSIS part dependencies in {ProjectRoot}: {Error}",
            "Verify the ObjectReferences report and the code-unit registry are readable and writable, then retry the conversion.",
            docsUrl: "");

        Register(
            Conversion.EtlExecutePackageLinkFailed,
            ErrorCategory.Conversion,
            "SSIS Execute Package tasks could not wait for the child package graph: {Error}",
            "Nothing was promoted to snowflake/_etl. {NextStep}",
            docsUrl: "");
    }

    private static void RegisterDataDoctorErrors()
    {
        Register(
            DataDoctor.NoSourceConnectionAvailable,
            ErrorCategory.DataDoctor,
            "No source database connection is available for Doctor checks.",
            "Add a source connection using 'scai connection add-*' and retry.",
            docsUrl: "");

        Register(
            DataDoctor.SourceConnectionUnreachable,
            ErrorCategory.DataDoctor,
            "Unable to reach the source database: {error}",
            "Verify the connection credentials and ensure the source database is accessible from this machine.",
            docsUrl: "");

        Register(
            DataDoctor.TableNotFoundInSource,
            ErrorCategory.DataDoctor,
            "Table '{table}' was not found in the source database.",
            "Check that the table name, schema, and database are correct in your configuration.",
            docsUrl: "");

        Register(
            DataDoctor.DoctorQueryFailed,
            ErrorCategory.DataDoctor,
            "Doctor query failed for table '{table}': {error}",
            "Ensure the source connection has SELECT permission on the target tables.",
            docsUrl: "");

        Register(
            DataDoctor.NoTablesSpecified,
            ErrorCategory.DataDoctor,
            "No tables to check. Provide a config file or a WHERE clause to select tables.",
            "Use --config to specify a migration config file, or --where to filter tables from the Code Unit Registry.",
            docsUrl: "");

        Register(
            DataDoctor.DoctorChecksHaveFailures,
            ErrorCategory.DataDoctor,
            "Doctor detected one or more check failures. Review the details above.",
            "Address the failing checks before running migration or validation.",
            docsUrl: "");
    }

    private static void RegisterDataMigrationErrors()
    {
        Register(
            DataMigration.ConfigPathRequired,
            ErrorCategory.DataMigration,
            "Configuration file path is required",
            "Provide a path to a configuration file for Data Migration",
            docsUrl: "");

        Register(
            DataMigration.ConfigFileNotFound,
            ErrorCategory.DataMigration,
            "Configuration file not found: {path}",
            "Verify the path to the configuration file exists or run 'scai data migrate generate-config' to generate a new configuration file",
            docsUrl: "");

        Register(
            DataMigration.ConfigFileInvalidFormat,
            ErrorCategory.DataMigration,
            "Configuration file must be a YAML file: {path}",
            "Provide a .yaml or .yml file as configuration (instead of other type of file)",
            docsUrl: "");

        Register(
            DataMigration.ComputePoolRequired,
            ErrorCategory.DataMigration,
            "Compute pool name is required",
            "Provide a compute pool name",
            docsUrl: "");

        Register(
            DataMigration.WorkflowNotFound,
            ErrorCategory.DataMigration,
            "Workflow not found: {workflowName}",
            $"Verify the workflow name exists in the {SnowConvertMetadata.DatabaseName}.DATA_MIGRATION.WORKFLOW table",
            docsUrl: "");

        Register(
            DataMigration.ConfigFileInvalidSchema,
            ErrorCategory.DataMigration,
            "Configuration file has invalid schema",
            "Fix the configuration file to match the expected schema. Check for missing required fields and correct data types.",
            docsUrl: "");

        Register(
            DataMigration.ServiceOrchestratorSetupFailed,
            ErrorCategory.DataMigration,
            "Failed to start Data Orchestrator Service: {message}",
            "Use 'scai data orchestrator start --local' to run the orchestrator locally",
            docsUrl: "");

        Register(
            DataMigration.WarehouseRequired,
            ErrorCategory.DataMigration,
            "No warehouse specified in the Snowflake connection",
            "Add a warehouse to your Snowflake connection in connections.toml (e.g. warehouse = \"MY_WAREHOUSE\").",
            docsUrl: "");

        Register(
            DataMigration.NoTablesFoundForConfig,
            ErrorCategory.DataMigration,
            "No tables found for the migration config",
            "When running inside a project, ensure the Code Unit Registry contains TABLE-type code units (run 'scai code add' first). When running with --source-language, verify the source connection is reachable and the database contains tables.",
            docsUrl: "");

        Register(
            DataMigration.CloudWorkerFailed,
            ErrorCategory.DataMigration,
            "Data exchange agent failed: {message}",
            "Check the agent output above for details. Verify the configuration file is valid and that the agent has network access to the required resources.",
            docsUrl: "");

        Register(
            DataMigration.SetupRequired,
            ErrorCategory.DataMigration,
            "Cloud data migration setup has not been completed. The WORKFLOW table was not found.",
            "Run 'scai data orchestrator setup' to set up the cloud data migration infrastructure before starting a migration.",
            docsUrl: "");

        Register(
            DataMigration.ServiceStopFailed,
            ErrorCategory.DataMigration,
            "Failed to stop the Data Migration Service: {message}",
            "Verify that the Data Migration Service is running and that your Snowflake connection has the required privileges.",
            docsUrl: "");

        Register(
            DataMigration.ConfigContainsPlaceholders,
            ErrorCategory.DataMigration,
            "Configuration file contains unfilled placeholders: {placeholders}",
            "Edit the configuration file and replace all <PLACEHOLDER> values with actual values before running the worker.",
            docsUrl: "");

        Register(
            DataMigration.ConfigAlreadyExists,
            ErrorCategory.DataMigration,
            "Configuration file already exists at: {path}",
            "Re-run with '-y' to overwrite the existing file, or run 'scai data worker start --local {path}' to start the worker with the existing configuration file.",
            docsUrl: "");

        Register(
            DataMigration.SourceConnectionNotFound,
            ErrorCategory.DataMigration,
            "No default source connection found for {dbType}",
            "Add a source connection first using 'scai connection add-sql-server', 'scai connection add-redshift', 'scai connection add-teradata', 'scai connection add-oracle', 'scai connection add-postgresql', 'scai connection add-bigquery', 'scai connection add-synapse', or 'scai connection add-db2'.",
            docsUrl: "");

        Register(
            DataMigration.UnsupportedSourceAuthMethod,
            ErrorCategory.DataMigration,
            "The default source connection uses an unsupported authentication method ({authMethod}) for --start-worker",
            "Supported auth methods: standard (username/password), Windows integrated security (SQL Server), IAM (Redshift), LDAP (Teradata), service principal (Azure Synapse), and service account or ADC with a --dataset (BigQuery). Add a connection with a supported auth method or run 'scai data worker start' separately with a custom configuration.",
            docsUrl: "");

        Register(
            DataMigration.StartWorkerUnsupportedDialect,
            ErrorCategory.DataMigration,
            "--start-worker is not supported for the current source dialect ({dialect})",
            "The --start-worker flag is only supported for {supportedDialects} projects. Run 'scai data worker start' separately with a custom configuration.",
            docsUrl: "");

        Register(
            DataMigration.InvalidStatusFilter,
            ErrorCategory.DataMigration,
            "Invalid status filter: '{status}'",
            "Valid status values are: {validValues}",
            docsUrl: "");

        Register(
            DataMigration.StartOrchestratorStartServiceMutuallyExclusive,
            ErrorCategory.DataMigration,
            "--start-orchestrator and --start-service cannot be used together",
            "Use --start-orchestrator to run the orchestrator locally, or --start-service to deploy it to Snowpark Container Services, but not both.",
            docsUrl: "");

        Register(
            DataMigration.ComputePoolSuspended,
            ErrorCategory.DataMigration,
            "Compute pool '{computePool}' is suspended and not known to auto-resume.",
            "Re-run with --resume-compute-pool to resume it automatically, or resume it manually with 'ALTER COMPUTE POOL {computePool} RESUME'. If the pool should auto-resume, check its AUTO_RESUME setting with SHOW COMPUTE POOLS and that your role has the privileges to see it.",
            docsUrl: "");

        Register(
            DataMigration.ServiceResumeFailed,
            ErrorCategory.DataMigration,
            "Failed to resume the Data Migration Service: {message}",
            "Verify that the service exists (run 'scai data orchestrator setup' first) and that your Snowflake connection has the required privileges.",
            docsUrl: "");

        Register(
            DataMigration.WorkerServiceSetupFailed,
            ErrorCategory.DataMigration,
            "Failed to set up the Data Exchange Worker service: {message}",
            "Verify the compute pool exists and is accessible, and that your Snowflake connection has the required privileges.",
            docsUrl: "");

        Register(
            DataMigration.WorkerServiceResumeFailed,
            ErrorCategory.DataMigration,
            "Failed to resume the Data Exchange Worker service: {message}",
            "Verify that the DEW service exists (run 'scai data worker setup' first) and that your Snowflake connection has the required privileges.",
            docsUrl: "");

        Register(
            DataMigration.WorkerServiceStopFailed,
            ErrorCategory.DataMigration,
            "Failed to stop the Data Exchange Worker service: {message}",
            "Verify that the DEW service is running and that your Snowflake connection has the required privileges.",
            docsUrl: "");

        Register(
            DataMigration.WorkflowPauseFailed,
            ErrorCategory.DataMigration,
            "Failed to pause workflow '{workflowName}': {message}",
            "Verify the workflow exists, is in a pausable state (pending or running), and that your Snowflake connection has the required privileges.",
            docsUrl: "");

        Register(
            DataMigration.WorkflowResumeFailed,
            ErrorCategory.DataMigration,
            "Failed to resume workflow '{workflowName}': {message}",
            "Verify the workflow is in a paused state and that your Snowflake connection has the required privileges.",
            docsUrl: "");

        Register(
            DataMigration.WorkflowCancelFailed,
            ErrorCategory.DataMigration,
            "Failed to cancel workflow '{workflowName}': {message}",
            "Verify the workflow exists and is in a cancellable state.",
            docsUrl: "");

        Register(
            DataMigration.LocalWorkerJsonNotSupported,
            ErrorCategory.DataMigration,
            "'scai data worker start --local' supports --json only with --detach",
            "Add --detach to get a JSON result once the worker is ready, run without --json, or use 'scai data worker generate-config --json' to generate a configuration template.",
            docsUrl: "");

        Register(
            DataMigration.LocalOrchestratorJsonNotSupported,
            ErrorCategory.DataMigration,
            "'scai data orchestrator start --local' supports --json only with --detach",
            "Add --detach to get a JSON result once the orchestrator is ready, or run without --json.",
            docsUrl: "");

        Register(
            DataMigration.WorkerServiceStatusFailed,
            ErrorCategory.DataMigration,
            "Failed to get the Data Exchange Worker service status: {message}",
            "Verify that the Data Exchange Worker service exists (run 'scai data worker setup' first) and that your Snowflake connection has the required privileges.",
            docsUrl: "");

        Register(
            DataMigration.OrchestratorServiceStatusFailed,
            ErrorCategory.DataMigration,
            "Failed to get the Data Migration Orchestrator service status: {message}",
            "Verify that the orchestrator service exists (run 'scai data orchestrator setup' first) and that your Snowflake connection has the required privileges.",
            docsUrl: "");

        Register(
            DataMigration.UnsupportedSourceLanguage,
            ErrorCategory.DataMigration,
            $"Cloud data migration is not supported for source language '{{SourceLanguage}}'",
            $"Cloud data migration supports: {{SupportedLanguages}}.",
            docsUrl: "");

        Register(
            DataMigration.ExportDataGcsRequiresBigQuery,
            ErrorCategory.DataMigration,
            $"--export-data-gcs-bucket and --export-data-gcs-prefix apply only to a BigQuery source, not {{dialect}}",
            "Omit these options, or run generate-config for a BigQuery source.",
            docsUrl: "");

        Register(
            DataMigration.ExportDataGcsPrefixRequiresBucket,
            ErrorCategory.DataMigration,
            $"--export-data-gcs-prefix was given without --export-data-gcs-bucket",
            "Add --export-data-gcs-bucket <bucket>, or omit --export-data-gcs-prefix.",
            docsUrl: "");

        Register(
            DataMigration.InvalidSyncStrategy,
            ErrorCategory.DataMigration,
            "Invalid synchronization strategy '{Strategy}' for --sync-strategy",
            "Use 'none' (one-shot full load), 'full-replace' (delete the target partition before loading), 'checksum' (reload partitions whose checksum changed) or 'watermark' (load rows past --watermark-column; also needs --track-modifications and --track-deletions).",
            docsUrl: "");

        Register(
            DataMigration.InvalidSyncOptions,
            ErrorCategory.DataMigration,
            "Invalid synchronization options: {Detail}",
            "--checksum-expression goes with --sync-strategy checksum. --watermark-column, --track-modifications true|false and --track-deletions true|false go with --sync-strategy watermark, which requires all three.",
            docsUrl: "");

        Register(
            DataMigration.InvalidExtractionStrategy,
            ErrorCategory.DataMigration,
            $"Invalid extraction strategy '{{Strategy}}' for source '{{Dialect}}'. {{Detail}}",
            "Omit --extraction-strategy to keep the default, or pass a strategy this source supports. Snowflake has no worker extract. cloud_direct and write_nos also require --object-store s3|gcs|azure.",
            docsUrl: "");

        Register(
            DataMigration.ExtractionObjectStoreRequired,
            ErrorCategory.DataMigration,
            $"--object-store is required when --extraction-strategy is '{{Strategy}}'",
            "Pass --object-store s3, gcs, or azure. This option applies only to cloud_direct and write_nos.",
            docsUrl: "");

        Register(
            DataMigration.InvalidExtractionObjectStore,
            ErrorCategory.DataMigration,
            $"Invalid --object-store '{{ObjectStore}}'. {{Detail}}",
            "Use s3, gcs, or azure, and only with --extraction-strategy cloud_direct or write_nos.",
            docsUrl: "");

        Register(
            DataMigration.WorkerSourceConnectionUnresolvable,
            ErrorCategory.DataMigration,
            $"Cannot resolve source connection '{{connectionName}}': {{reason}}",
            "Verify the source connection is configured (run 'scai connection -h' for the commands to list/add source connections), or omit --source-connection to use the default source connection.",
            docsUrl: "");

        Register(
            DataMigration.WorkerSourceConnectionUnsupportedAuth,
            ErrorCategory.DataMigration,
            $"Source connection '{{connectionName}}' uses an unsupported authentication method for worker setup",
            "Worker setup requires a username/password source connection (SQL Server, Redshift, Oracle, or PostgreSQL standard auth, Azure Synapse SQL auth or service principal, or Teradata standard/LDAP). Run 'scai connection -h' for the commands to add a source connection.",
            docsUrl: "");

        Register(
            DataMigration.WorkerSourceAccessProvisioningFailed,
            ErrorCategory.DataMigration,
            "Failed to provision source-access objects (SECRET / NETWORK RULE / EAI): {message}",
            "Verify your Snowflake role has CREATE SECRET, CREATE NETWORK RULE, and CREATE EXTERNAL ACCESS INTEGRATION privileges on the metadata database, or re-run with a privileged role via --role (e.g. --role ACCOUNTADMIN).",
            docsUrl: "");

        Register(
            DataMigration.WorkerBoundToAnotherSource,
            ErrorCategory.DataMigration,
            "The deployed Data Exchange Worker Service is bound to another source ({deployedSource}), not this project's source ({requestedSource}), so setup will not reuse it.",
            "Re-run 'scai data worker setup' with --yes to drop and recreate the worker for this project (another project using it loses its worker), or pass --service-name <name> to deploy a separate worker for this project.",
            docsUrl: "");

        Register(
            DataMigration.CloudDirectWorkerSetupIncomplete,
            ErrorCategory.DataMigration,
            "cloud_direct on an SPCS worker is missing object-store settings: {detail}",
            "Set region_name for S3 and put access keys in the worker config. For GCS, set credential_file_path to an existing, readable, non-empty service-account JSON file no larger than 64 KiB, or set anonymous = true for a public bucket. Setup stores credentials in a Snowflake secret and opens egress to the bucket. Placeholders such as <REGION> do not count.",
            docsUrl: "");

        Register(
            DataMigration.WorkerSetupUnsupportedSource,
            ErrorCategory.DataMigration,
            "Worker setup does not support source dialect '{dialect}' yet (supported: SQL Server, Teradata, Azure Synapse, Redshift, Oracle, PostgreSQL, BigQuery).",
            "Run 'scai data worker setup' from a SQL Server, Teradata, Azure Synapse, Redshift, Oracle, PostgreSQL, or BigQuery project. Db2 is not provisioned here.",
            docsUrl: "");

        Register(
            DataMigration.WorkerConfigFileNotFound,
            ErrorCategory.DataMigration,
            "Data Exchange Worker configuration file not found: {path}",
            "Run 'scai data worker generate-config' to create a Data Exchange Worker configuration file, then start the worker again.",
            docsUrl: "");

        Register(
            DataMigration.UnboundTargetDatabaseTokens,
            ErrorCategory.DataMigration,
            "Database-name token(s) with no binding: {Tokens}",
            "Add the listed name(s) to the 'snow:' section of the --database-bindings file, or omit --database-bindings to keep the names recorded in the Code Unit Registry.",
            docsUrl: "");

        Register(
            DataMigration.UnboundSourceDatabaseTokens,
            ErrorCategory.DataMigration,
            "Source database-name token(s) with no binding: {Tokens}",
            "Add the listed name(s) to the 'source:' section of the --database-bindings file, or omit --database-bindings to keep the names recorded in the Code Unit Registry.",
            docsUrl: "");

        Register(
            DataMigration.SourceTablesWithoutDatabase,
            ErrorCategory.DataMigration,
            "Source table(s) with no database name: {Tables}",
            "Qualify each listed table with its source database (database.table, or database.schema.table) in the source code and convert it again, or leave it out of the config with --where.",
            docsUrl: "");

        Register(
            DataMigration.EnumeratedSourceTablesWithoutDatabase,
            ErrorCategory.DataMigration,
            "Source connection returned table(s) with no database name: {Tables}",
            "Check that the source connection's user can read each listed table's database in the data dictionary, or run generate-config without --source-language inside a converted project so the tables come from its Code Unit Registry.",
            docsUrl: "");

        Register(
            DataMigration.PythonEnvironmentInUse,
            ErrorCategory.DataMigration,
            "The {package} Python environment at {path} has to be rebuilt or extended because {reason}, but running process(es) {pids} were started from it",
            "{stopAction}, then retry. Changing the environment while they run would break their next import.",
            docsUrl: "");

        Register(
            DataMigration.PythonEnvironmentProvisioned,
            ErrorCategory.DataMigration,
            "The {package} Python environment at {path} was provisioned outside scai and cannot serve this request: {reason}",
            "scai does not build or change a provisioned environment. Set {envVar} to a writable directory to have scai build its own environment there, then retry.",
            docsUrl: "");

        Register(
            DataMigration.OrchestratorServiceUpdateFailed,
            ErrorCategory.DataMigration,
            "Failed to update the Data Migration Service: {message}",
            "Verify that the service exists, its compute pool can be resumed, and your Snowflake connection has privileges to drop and recreate the service.",
            docsUrl: "");

        Register(
            DataMigration.WorkerServiceUpdateFailed,
            ErrorCategory.DataMigration,
            "Failed to update the Data Exchange Worker Service: {message}",
            "Verify that the service exists, its compute pool can be resumed, and your Snowflake connection has privileges to drop and recreate the service.",
            docsUrl: "");

        Register(
            DataMigration.OrchestratorServiceNotRunning,
            ErrorCategory.DataMigration,
            "The Data Migration Service was created but is not running: {message}",
            $"Run 'scai data orchestrator status' to see the container status and logs. A container that stays on pulling its image, or fails to pull it, usually means the image is missing or unreadable in the account's image repository; fix that, then recreate the service with '{{recreateCommand}}', adding any other options it was set up with (such as --worker-service-name). Re-running 'update' does not recreate it (the service is already on the target image), and neither does re-running 'setup' without --yes.",
            docsUrl: "");

        Register(
            DataMigration.WorkerServiceNotRunning,
            ErrorCategory.DataMigration,
            "The Data Exchange Worker Service was created but is not running: {message}",
            $"Run 'scai data worker status' to see the container status and logs. A container that stays on pulling its image, or fails to pull it, usually means the image is missing or unreadable in the account's image repository; fix that, then recreate the service with '{{recreateCommand}}', adding any other options it was set up with (such as --affinity or --skip-egress). Re-running 'update' does not recreate it (the service is already on the target image), and neither does re-running 'setup' without --yes.",
            docsUrl: "");

        Register(
            DataMigration.DevChannelCatalogFetchFailed,
            ErrorCategory.DataMigration,
            "Failed to fetch Dev channel data catalog: {message}",
            "Verify network access to downloads.vendor.example and that the Dev channel publish completed.",
            docsUrl: "");

        Register(
            DataMigration.DevChannelCatalogInvalid,
            ErrorCategory.DataMigration,
            "Dev channel data catalog at {url} is missing required fields",
            "Retry after the Dev channel publish completes or report an issue if the catalog format changed.",
            docsUrl: "");

        Register(
            DataMigration.DevChannelImageDownloadFailed,
            ErrorCategory.DataMigration,
            "Failed to download Dev channel data image from {url}: {message}",
            "Verify network access and that the linux/amd64 permalink tarball exists in the Dev channel catalog.",
            docsUrl: "");

        Register(
            DataMigration.DevChannelDockerLoadFailed,
            ErrorCategory.DataMigration,
            "Failed to load Dev channel Docker image: {message}",
            "Ensure Docker is installed, running, and that you have permission to load images.",
            docsUrl: "");

        Register(
            DataMigration.DevChannelImagePushFailed,
            ErrorCategory.DataMigration,
            "Failed to push Dev channel data images to Snowflake: {message}",
            "Verify the Snowflake connection has CREATE IMAGE REPOSITORY and registry write privileges, and that 'snow spcs image-registry token' works for that connection.",
            docsUrl: "");

        Register(
            DataMigration.DevChannelImageRepositoryContainerCreateFailed,
            ErrorCategory.DataMigration,
            "Could not prepare the Dev channel image repository: {message}",
            "Grant the connection's role CREATE DATABASE on the account (or CREATE SCHEMA on the metadata database), or create the metadata database and its PUBLIC schema yourself and retry.",
            docsUrl: "");

        Register(
            DataMigration.DevChannelImageDigestMismatch,
            ErrorCategory.DataMigration,
            "Dev channel image tarball digest mismatch for {image} ({arch})",
            "Clear the cached Dev channel tarball under the app's data directory (see dev-channel-data-images in your SnowConvertDesktop config folder) and retry. If the mismatch persists, the Dev channel publish may be corrupt or the catalog may be stale.",
            docsUrl: "");

        Register(
            DataMigration.WorkerLocalSignalFailed,
            ErrorCategory.DataMigration,
            "Could not signal the local Data Exchange Worker process: {message}",
            "Confirm the local worker is still running and that you have permission to signal it, then retry 'scai data worker stop --local'.",
            docsUrl: "");

        Register(
            DataMigration.LocalProcessNotReady,
            ErrorCategory.DataMigration,
            "The local {process} did not become ready: {reason}. The last lines of its log:\n{logTail}",
            "Read the full log at {logPath}, fix the cause, then run the start again.",
            docsUrl: "");

        Register(
            DataMigration.LocalProcessAlreadyRunning,
            ErrorCategory.DataMigration,
            "A local {process} that scai started is already running (pid {pid}).",
            "Stop it first with '{stopCommand}', or keep using the one that is running.",
            docsUrl: "");

        Register(
            DataMigration.LocalProcessStillRunningAfterStop,
            ErrorCategory.DataMigration,
            "The local {process} (pid {pid}) was sent a stop signal but is still running after {seconds}s.",
            "It may still be shutting down: wait and run '{stopCommand}' again (a longer --exit-timeout waits longer), or end pid {pid} yourself.",
            docsUrl: "");

        Register(
            DataMigration.OrchestratorLocalSignalFailed,
            ErrorCategory.DataMigration,
            "Could not signal the local Data Migration Orchestrator process: {message}",
            "Confirm the local orchestrator is still running and that you have permission to signal it, then retry 'scai data orchestrator stop --local'.",
            docsUrl: "");

        Register(
            DataMigration.IcebergRequiresCloudExtractionStrategy,
            ErrorCategory.DataMigration,
            "regular extraction is not supported with --iceberg; Iceberg loads data from external cloud storages. Use a cloud strategy for this source: {strategies}.",
            "Pass --extraction-strategy with one of: {strategies}.",
            docsUrl: "");

        Register(
            DataMigration.IcebergUnsupportedDialect,
            ErrorCategory.DataMigration,
            "Iceberg target is only supported for SQL Server, Redshift, Teradata, Azure Synapse, BigQuery, and PostgreSQL sources; {dialect} is not supported.",
            "Target native tables (omit --iceberg), or migrate from a SQL Server, Redshift, Teradata, Azure Synapse, BigQuery, or PostgreSQL source.",
            docsUrl: "");

        Register(
            DataMigration.IcebergConfigNotOfficial,
            ErrorCategory.DataMigration,
            "Iceberg table configuration is not an officially supported SnowConvert shape: {reason}",
            "Set icebergSpec to v2 or v3 and storageMode to compatible, or icebergSpec v3 with storageMode native. loadMode must be ADD_FILES_COPY or FULL_INGEST. native with icebergSpec v2 and externalEngineAccess are not supported.",
            docsUrl: "");

        Register(
            DataMigration.IcebergShapeNotValidatedForSource,
            ErrorCategory.DataMigration,
            "{source} Iceberg is validated only for {profile}: {reason}",
            "Use the profile named above for this source, or target native tables.",
            docsUrl: "");

        Register(
            DataMigration.SourcePlatformRequired,
            ErrorCategory.DataMigration,
            $"{{feature}} depends on the source platform, but none was provided. {SourcePlatformRequiredHint}",
            SourcePlatformRequiredSuggestion,
            docsUrl: "");

        Register(
            DataMigration.WorkerOrchestratorMissing,
            ErrorCategory.DataMigration,
            "The Data Migration Orchestrator is not set up in database {Database}: its schema-migration table in {Database}.{Schema} and its service were not found.",
            "Run 'scai data orchestrator setup' first, then run '{Command}' again. If the orchestrator is set up, check that it uses this metadata database and schema, and that your Snowflake role can read {Database}.{Schema}.",
            docsUrl: "");

        Register(
            DataMigration.WorkflowNotRunByLocalOrchestrator,
            ErrorCategory.DataMigration,
            "Workflow {workflow} is not being run: {reason}. The last lines of the orchestrator's output:\n{logTail}",
            "Read the orchestrator log in {logPath}. An orchestrator whose main loop hangs logs every thread's stack there before it exits; on Linux and macOS, 'kill -USR1 <pid>' makes a running one write them to cloud_orchestrator.stacks.log in the same folder. To let a workflow stay pending longer, set SCAI_WORKFLOW_PENDING_TIMEOUT_MINUTES (in minutes; 0 turns the limit off), then run the start again.",
            docsUrl: "");

        Register(
            DataMigration.SourcePlatformConflict,
            ErrorCategory.DataMigration,
            "Source platform conflict: {detail}",
            "Use one value for --source-language, the YAML sourcePlatform, and the project dialect, or make them match.",
            docsUrl: "");
    }

    private static void RegisterFeatureFlagsErrors()
    {
        Register(
            FeatureFlags.AccountFlagDisabled,
            ErrorCategory.FeatureFlags,
            "The feature '{FeatureName}' is not enabled for your account",
            "Contact your Snowflake representative to enable this feature");

        Register(
            FeatureFlags.ChannelGateDisabled,
            ErrorCategory.FeatureFlags,
            "The '{Feature}' feature is not enabled in this build.",
            "Switch to the '{Channel}' channel (or any more-permissive build) to use this feature.");
    }

    private static void RegisterFileOperationsErrors()
    {
        Register(
            File.SourceNotFound,
            ErrorCategory.FileSystem,
            "Source directory not found",
            "Verify the source directory path exists",
            docsUrl: "");

        Register(
            File.DestinationExists,
            ErrorCategory.FileSystem,
            "Destination directory already exists",
            "Choose a different destination path or remove the existing directory",
            docsUrl: "");

        Register(
            File.AccessDenied,
            ErrorCategory.FileSystem,
            "Access denied to file or directory",
            "Check file permissions and ensure the path is accessible",
            docsUrl: "");

        Register(
            File.IoError,
            ErrorCategory.FileSystem,
            "I/O error occurred during file operation",
            "Check disk space, file locks, and network connectivity if applicable",
            docsUrl: "");

        Register(
            File.CopyFailed,
            ErrorCategory.FileSystem,
            "Failed to copy directory",
            "Check source and destination paths, permissions, and available disk space",
            docsUrl: "");

        Register(
            File.InvalidParameters,
            ErrorCategory.FileSystem,
            "Invalid parameters provided",
            "Ensure source and destination paths are provided and valid",
            docsUrl: "");
    }

    private static void RegisterGitErrors()
    {
        Register(
            Git.WorkspaceNotClean,
            ErrorCategory.Git,
            "Working directory has uncommitted changes",
            "Please commit, stash, or discard changes before running this command.\n" +
            "  To stash:   git stash\n" +
            "  To discard: git restore .",
            docsUrl: "");

        Register(
            Git.NotARepository,
            ErrorCategory.Git,
            "Current directory is not a git repository",
            "Run 'snowct git enable' to initialize git workflow, or 'git init' to create a repository",
            docsUrl: "");

        Register(
            Git.BranchCheckoutFailed,
            ErrorCategory.Git,
            "Failed to checkout branch '{branch}'",
            "Ensure the branch exists and you have no conflicting changes",
            docsUrl: "");

        Register(
            Git.CommitFailed,
            ErrorCategory.Git,
            "Failed to commit changes",
            "Check git status and ensure there are changes to commit",
            docsUrl: "");

        Register(
            Git.MergeFailed,
            ErrorCategory.Git,
            "Failed to merge branch '{branch}'",
            "Resolve merge conflicts manually using 'git status' and 'git merge --continue'",
            docsUrl: "");

        Register(
            Git.BranchCreationFailed,
            ErrorCategory.Git,
            "Failed to create branch '{branch}'",
            "Ensure the branch name is valid and doesn't already exist",
            docsUrl: "");

        Register(
            Git.GitNotInstalled,
            ErrorCategory.Git,
            "Git is not installed or not found in PATH",
            "Install git and ensure it's available in your system PATH",
            docsUrl: "");

        Register(
            Git.EnableFailed,
            ErrorCategory.Git,
            "Failed to enable git workflow",
            "Ensure you have write permissions and the project configuration is valid",
            docsUrl: "");

        Register(
            Git.DiffToolFailed,
            ErrorCategory.Git,
            "Failed to open diff tool",
            "Ensure a git difftool is configured and available. You can configure one by setting 'diff.tool' in git config.",
            docsUrl: "");

        Register(
            Git.DiffToolNotConfigured,
            ErrorCategory.Git,
            "Git difftool is not configured",
            "Configure a git difftool by setting 'diff.tool' in git config (e.g., 'git config --global diff.tool <tool>').",
            docsUrl: "");

        Register(
            Git.BaselineBranchRequiresGitFlow,
            ErrorCategory.Git,
            "The --baseline-branch option requires --git-flow to be specified",
            "Add the --git-flow flag to your project initialization command",
            docsUrl: "");
    }

    private static void RegisterInternalErrors()
    {
        Register(
            Internal.FeatureNotImplemented,
            ErrorCategory.Internal,
            "Feature not implemented",
            "This feature is not implemented yet",
            docsUrl: "");

        Register(
            Internal.UnexpectedError,
            ErrorCategory.Internal,
            "Unexpected internal error",
            $"An unexpected error occurred. Please review the logs for more details. If the issue persists, contact support@vendor.example",
            docsUrl: "");

        Register(
            Internal.UnknownOptions,
            ErrorCategory.Internal,
            "Unknown options: {options}",
            $"Use '--help' to see available options for this command");

        Register(
            Internal.NoInternetConnection,
            ErrorCategory.Internal,
            "No internet connection",
            $"Please check your internet connection and try again");

        Register(
            Internal.PermissionDenied,
            ErrorCategory.Internal,
            "The directory '{directory}' does not have write access",
            BuildPermissionDeniedSuggestion());

        Register(
            Internal.WorkingDirectoryNotAvailable,
            ErrorCategory.Internal,
            "Current working directory is not available",
            "The directory was deleted or moved while this shell was still open. Change to a valid directory (for example, recreate the project folder and cd into it), then rerun the command.",
            docsUrl: "");

        Register(
            Internal.InvalidCommandLine,
            ErrorCategory.Internal,
            "Invalid command line: {reason}",
            "Use '--help' to see the usage and available options for this command");

        Register(
            Internal.UnsupportedGlibcVersion,
            ErrorCategory.Internal,
            "SnowConvert AI needs glibc {required} or newer on Linux; this host has glibc {detected}",
            "Run SnowConvert AI on a Linux distribution with glibc {required} or newer, such as RHEL 8, Amazon Linux 2023, Ubuntu 22.04 or Debian 12. Amazon Linux 2 (glibc 2.26), RHEL/CentOS 7 (glibc 2.17) and other older distributions are not supported.",
            docsUrl: "");

        Register(
            Internal.UserDataDirectoryNotResolved,
            ErrorCategory.Internal,
            "The user data directory could not be resolved to an absolute path",
            BuildUserDataDirectoryNotResolvedSuggestion(
                System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(
                    System.Runtime.InteropServices.OSPlatform.OSX),
                System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(
                    System.Runtime.InteropServices.OSPlatform.Windows)));
    }

    internal static string BuildUserDataDirectoryNotResolvedSuggestion(bool isMacOS, bool isWindows)
    {
        if (isMacOS)
        {
            return "Set HOME to an absolute path, for example export HOME=/Users/<you>, then rerun the command.";
        }

        if (isWindows)
        {
            return
                @"Make sure the Roaming AppData folder (HKCU\Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders\AppData) resolves to an absolute path, for example C:\Users\<you>\AppData\Roaming, then rerun the command.";
        }

        return "Set HOME (or XDG_CONFIG_HOME) to an absolute path, for example export HOME=/home/<you>, then rerun the command.";
    }

    private static string BuildPermissionDeniedSuggestion()
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            return "Run the following command to restore permissions:\n" +
                   "  chmod -R 755 {directory}\n" +
                   "If you do not own the directory, also run:\n" +
                   "  sudo chown -R \"$USER\":staff {directory}";
        }

        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            return "Right-click the folder \"{directory}\" > Properties > Security > Edit, and grant your user Full Control.\n" +
                   "Alternatively, run the CLI as Administrator.";
        }

        return "Run the following command to restore permissions:\n" +
               "  chmod -R 755 {directory}\n" +
               "If you do not own the directory, also run:\n" +
               "  sudo chown -R \"$USER\":$(id -gn) {directory}";
    }

    private static void RegisterJobErrors()
    {
        Register(
            Jobs.FetchStatusFailedCode,
            ErrorCategory.Job,
            "Failed to fetch job status",
            "Check your credentials and that the job exists");

        Register(
            Jobs.JobNotFoundCode,
            ErrorCategory.Job,
            "Job not found",
            "Verify the job ID is correct");

        Register(
            Jobs.SnowflakeCredentialsRequiredCode,
            ErrorCategory.Job,
            "Snowflake credentials are required for {JobType}",
            "Please configure a Snowflake connection before running this job.");

        Register(
            Jobs.UnsupportedAuthMethodCode,
            ErrorCategory.Job,
            "Unsupported authentication method",
            "Supported authentication methods: {SupportedMethods}.");

        Register(
            Jobs.MissingRequiredFieldCode,
            ErrorCategory.Job,
            "Required field is missing",
            "Please update your Snowflake connection to include {Field}.");
    }

    private static void RegisterLicensingErrors()
    {
        Register(
            Licensing.NoActiveLicense,
            ErrorCategory.Licensing,
            "No active license found",
            "Please install a license file first");

        Register(
            Licensing.ActivateOfflineLicenseFailed,
            ErrorCategory.Licensing,
            "Failed to activate offline license",
            "An unexpected error occurred while activating the license");

        Register(
            Licensing.LicenseFileNotFound,
            ErrorCategory.Licensing,
            "License file not found",
            "Could not find the license file at the specified path. Verify the license path is correct and that you have the necessary permissions to read from it");

        Register(
            Licensing.InvalidLicenseFileExtension,
            ErrorCategory.Licensing,
            "Invalid license file extension",
            "The license file must have the .lic extension");

        Register(
            Licensing.LicensePathIsRequired,
            ErrorCategory.Licensing,
            "License file path cannot be empty",
            "Please provide a valid license file path");
    }

    private static void RegisterObjectSelectorErrors()
    {
        Register(
            ObjectSelector.NoObjectsMatchedFilters,
            ErrorCategory.ObjectSelector,
            "No objects matched the specified filters",
            "Please try different filters or run 'scai object-selector --help' to see available settings",
            docsUrl: "");

        Register(
            ObjectSelector.SelectorFileNotFound,
            ErrorCategory.ObjectSelector,
            "Selector file not found",
            "Verify the selector file path is correct and the file exists in the selectors directory",
            docsUrl: "");
    }

    private static void RegisterProfileErrors()
    {
        Register(
            Profile.NotFound,
            ErrorCategory.Profile,
            "Profile '{name}' not found",
            "Run 'scai profile list' to see available profiles.");

        Register(
            Profile.ParseFailed,
            ErrorCategory.Profile,
            "Failed to parse profiles file at '{path}': {reason}",
            "Check the YAML syntax in profiles.local.yaml.");

        Register(
            Profile.SaveFailed,
            ErrorCategory.Profile,
            "Failed to save profiles file at '{path}': {reason}",
            "Check directory permissions and available disk space.");

        Register(
            Profile.AlreadyExists,
            ErrorCategory.Profile,
            "Profile '{name}' already exists",
            "Use a different name or delete the existing profile first.");

        Register(
            Profile.MissingConnection,
            ErrorCategory.Profile,
            "Connection '{conn}' referenced by profile '{name}' not found",
            "Run 'scai connection list' to see available connections.");

        Register(
            Profile.MissingRequiredField,
            ErrorCategory.Profile,
            "Profile requires a {fieldName}",
            "Provide the required field when creating or editing a profile.");

        Register(
            Profile.ProfilesFileNotFound,
            ErrorCategory.Profile,
            "No profiles file found in project",
            "Run 'scai profile create --help' to learn how to set up profiles.");

        Register(
            Profile.ConflictingConnectionFlags,
            ErrorCategory.Profile,
            "--profile cannot be combined with -c/--connection or -s/--source-connection",
            "Pass --profile alone; it supplies supported connection options from the named profile.");

        Register(
            Profile.ConflictingBindingsFlags,
            ErrorCategory.Profile,
            "--profile cannot be combined with --database-bindings when the profile already names a bindings file",
            "Pass --profile alone; it supplies --database-bindings from the named profile. Omit --database-bindings, or use a profile without a bindings path.");

        Register(
            Profile.BindingsFileNotFound,
            ErrorCategory.Profile,
            "Database bindings file '{path}' not found",
            "Pass --database-bindings with a path to an existing YAML file.");

        Register(
            Profile.ConflictingSourceConnectionFlags,
            ErrorCategory.Profile,
            "--source-connection cannot be combined with --no-source-connection",
            "Pass --source-connection <name> for a profile with a source, or --no-source-connection alone for one without.");
    }

    private static void RegisterProjectErrors()
    {
        Register(
            Project.DirectoryNotEmpty,
            ErrorCategory.Project,
            "Project directory is not empty",
            "Use an empty directory to create the project",
            docsUrl: "");

        Register(
            Project.CreationFailed,
            ErrorCategory.Project,
            "Failed to create project",
            "Check directory permissions and available disk space",
            docsUrl: "");

        Register(
            Project.ProjectFileNotFound,
            ErrorCategory.Project,
            "Project file not found",
            "Ensure the directory contains a valid SnowConvert project (project.yml)",
            docsUrl: "");

        Register(
            Project.InvalidStructure,
            ErrorCategory.Project,
            "Project structure is invalid",
            "Ensure project was created with 'snowct project create'",
            docsUrl: "");

        Register(
            Project.ConfigInvalid,
            ErrorCategory.Project,
            "Project configuration is invalid",
            "Check project.yml syntax and required fields",
            docsUrl: "");

        Register(
            Project.EmptyProjectName,
            ErrorCategory.Project,
            "Project name is empty",
            "Provide a non-empty project name",
            docsUrl: "");

        Register(
            Project.InvalidProjectName,
            ErrorCategory.Project,
            "Project name is invalid",
            "Use a project name of 1-64 characters that does not contain control characters, filesystem-reserved characters (/ \\ : * ? \" < > |), '..' sequences, or leading/trailing whitespace. Pass --name explicitly if the directory name does not conform.",
            docsUrl: "");

        Register(
            Project.EmptySourceLanguage,
            ErrorCategory.Project,
            "Source language is empty",
            "Provide a non-empty source language",
            docsUrl: "");

        Register(
            Project.InvalidSourceLanguage,
            ErrorCategory.Project,
            "Source language is invalid",
            "Use a source language supported for code conversion or data validation",
            docsUrl: "");

        Register(
            Project.DirectoryDoesNotExist,
            ErrorCategory.Project,
            "Directory does not exist",
            "Verify the directory path exists on the filesystem",
            docsUrl: "");

        Register(
            Project.LoadFailed,
            ErrorCategory.Project,
            "Failed to load project metadata",
            "Check that the project.yml file exists and is valid",
            docsUrl: "");

        Register(
            Project.SaveFailed,
            ErrorCategory.Project,
            "Failed to save project metadata",
            "Check directory permissions and available disk space",
            docsUrl: "");

        Register(
            Project.ProjectRootNotFound,
            ErrorCategory.Project,
            "Project root not found",
            "Ensure you are running from within a SnowConvert project directory",
            docsUrl: "");

        Register(
            Project.PathNotUnderProjectRoot,
            ErrorCategory.Project,
            "Path is not under project root",
            "Ensure the file path is within the project directory",
            docsUrl: "");

        Register(
            Project.PathIsNotADirectory,
            ErrorCategory.Project,
            "The specified path is a file, not a directory",
            "Provide a directory path instead of a file path",
            docsUrl: "");

        Register(
            Project.SpecificationFileNotFound,
            ErrorCategory.Project,
            "Specification file not found",
            "Verify the spec file path exists and is accessible",
            docsUrl: "");

        Register(
            Project.SpecificationFileInvalid,
            ErrorCategory.Project,
            "Specification file is invalid",
            "Check the YAML syntax and ensure all required fields are present",
            docsUrl: "");

        Register(
            Project.CodeAlreadySplitRequiresNewProjectStructure,
            ErrorCategory.Project,
            "--code-already-split is not supported for this source language",
            "Omit --code-already-split for this source language",
            docsUrl: "");

        Register(
            Project.InputCodeNotSupported,
            ErrorCategory.Project,
            "Input code is not supported for {SourceLanguage} projects",
            "{SourceLanguage} projects support data validation only. Omit --input-path and --code-already-split",
            docsUrl: "");

        Register(
            Project.InvalidProjectType,
            ErrorCategory.Project,
            "Project type is invalid",
            "Set project_type in project.yml to 'full_migration' or 'code_conversion_only'",
            docsUrl: "");

        Register(
            Project.WhereOnlyForFullMigration,
            ErrorCategory.Project,
            "--where is only supported for full migration projects",
            "Use a project with project_type: full_migration, or omit --where",
            docsUrl: "");

        Register(
            Project.SelectorOnlyForCodeConversionOnly,
            ErrorCategory.Project,
            "--selector is only supported for code conversion only projects",
            "Use a project with project_type: code_conversion_only, or omit --selector",
            docsUrl: "");

        Register(
            Project.DefaultsSetRequiresAtLeastOneOption,
            ErrorCategory.Project,
            "At least one option is required ({flagNames})",
            "Provide at least one option, e.g.: scai project defaults set -c MY_SNOWFLAKE or scai project defaults set --warehouse MY_WH",
            docsUrl: "");

        Register(
            Project.DoctorChecksFailed,
            ErrorCategory.Project,
            "One or more project health checks failed",
            "Review scai project doctor output and fix failing items",
            docsUrl: "");

        Register(
            Project.InstallDoctorChecksFailed,
            ErrorCategory.Project,
            "One or more install health checks failed",
            "Review scai doctor output and fix failing items before AIM runs",
            docsUrl: "");

        Register(
            Project.SelectorOnlyForCodeUnitRegistry,
            ErrorCategory.Project,
            "For {dialects} projects, use --where to filter via the code unit registry; --selector is not supported",
            "Omit --selector and pass a --where expression, or use a dialect without code unit registry if you must use a selector file",
            docsUrl: "");

        Register(
            Project.WhereOnlyForCodeUnitRegistry,
            ErrorCategory.Project,
            "For {dialects} projects, use --selector / --selector-path; --where is not supported (no code unit registry)",
            "Omit --where and use --selector, or use a SqlServer/Redshift/Teradata/Postgresql project if you need --where",
            docsUrl: "");

        Register(
            Project.ConflictingFilterOptions,
            ErrorCategory.Project,
            "The --objects and --where options cannot be used together",
            "Use only one filtering option: --objects to filter by name, or --where to filter by a query expression if the code unit registry is initialized",
            docsUrl: "");
    }

    private static void RegisterQueryErrors()
    {
        Register(
            Query.QueryRequired,
            ErrorCategory.Query,
            "SQL query is required",
            "Provide a SQL query using the -q or --query flag");

        Register(
            Query.SourceConnectionRequired,
            ErrorCategory.Query,
            "Source connection name is required",
            "Provide a source connection name using the -s or --source-connection flag");

        Register(
            Query.ConnectionNotFound,
            ErrorCategory.Query,
            "Source connection not found",
            "Use 'scai connection list' to see available connections");

        Register(
            Query.InvalidConnectionType,
            ErrorCategory.Query,
            "Invalid connection type for query execution",
            "'scai query' only supports source database connections. For Snowflake queries, use 'snow sql'. Run 'scai query -h' for supported languages.");

        Register(
            Query.ConnectionFailed,
            ErrorCategory.Query,
            "Failed to connect to source database",
            "Verify your connection settings using 'scai connection test'");

        Register(
            Query.QueryExecutionFailed,
            ErrorCategory.Query,
            "Failed to execute SQL query: {error}",
            "Check your SQL syntax and ensure the query is valid for the source database");

        Register(
            Query.InvalidSourceLanguage,
            ErrorCategory.Query,
            "Invalid source language for query execution",
            "Supported source languages: {supported}.");

        Register(
            Query.DatabaseOverrideUnsupported,
            ErrorCategory.Query,
            "--database works only with SQL Server connections; '{connectionName}' is a {dbType} connection",
            "Drop --database, or correct the connection's database with 'scai connection add-<type> --replace'");
    }

    private static void RegisterReportsErrors()
    {
        Register(
            Reports.ConvertedDirectoryNotFound,
            ErrorCategory.Reports,
            "Snowflake directory not found",
            "Please run 'scai code convert' first to generate the snowflake/ output folder",
            docsUrl: "");

        Register(
            Reports.ReportNotFound,
            ErrorCategory.Reports,
            "TopLevelCodeUnits report not found",
            "Please run code conversion first to generate the TopLevelCodeUnits report",
            docsUrl: "");

        Register(
            Reports.ReportReadFailed,
            ErrorCategory.Reports,
            "Failed to read conversion report",
            "Ensure the report file is not corrupted and re-run code conversion if needed",
            docsUrl: "");

        Register(
            Reports.LogWriteFailed,
            ErrorCategory.Reports,
            "Failed to write log report",
            "Check disk space, file permissions, and ensure the output directory is accessible",
            docsUrl: "");
        Register(
            Reports.ReportWriteFailed,
            ErrorCategory.Reports,
            "Failed to write CSV report",
            "Check disk space, file permissions, and ensure the output directory is accessible",
            docsUrl: "");
    }

    private static void RegisterSandboxErrors()
    {
        Register(
            Sandbox.InvalidArgument,
            ErrorCategory.Infrastructure,
            "{message}",
            "Run 'scai sandbox instance <command> --help' for the expected options.");

        Register(
            Sandbox.NotFound,
            ErrorCategory.Infrastructure,
            "Sandbox instance {service} was not found",
            "Run 'scai sandbox instance list' to see the instances this role can see.");

        Register(
            Sandbox.NotOwned,
            ErrorCategory.Infrastructure,
            "{service} was not created by 'scai sandbox instance create'; refusing to {action} it",
            "scai only pauses or deletes services it created. Manage other services directly in Snowflake.");

        Register(
            Sandbox.ActiveBridgeJobs,
            ErrorCategory.Infrastructure,
            "{count} bridge job(s) are queued or running on {service}",
            "Wait for the jobs to finish, then retry.");

        Register(
            Sandbox.SnowflakeFailed,
            ErrorCategory.Infrastructure,
            "{action} failed: {message}",
            "Check the role's privileges on the database, schema and compute pool.");

        Register(
            Sandbox.DeleteNeedsForce,
            ErrorCategory.Infrastructure,
            "Snowflake will not drop {service} without FORCE because it still has a block volume: {message}",
            "scai never uses FORCE because it deletes the Windows disk. Pause the instance to stop its cost, or snapshot the volume and drop it in Snowflake yourself.");

        Register(
            Sandbox.SecretEnvironmentVariableInvalid,
            ErrorCategory.Infrastructure,
            "Environment variable '{name}' is unset or is not a 16-256 character token of letters, digits, '-' or '_'",
            "Set the variable to a generated token, or omit the option to let scai generate one.");

        Register(
            Sandbox.BridgeAbsent,
            ErrorCategory.Infrastructure,
            "{service} has no running bridge ({state}); no SQL ran",
            "Run 'scai sandbox instance create' again with --bridge-image, or publish the bridge image to the repository and recreate the instance.");
    }

    private static void RegisterSettingsErrors()
    {
        Register(
            Settings.UnknownKey,
            ErrorCategory.Settings,
            "Unknown setting key '{key}'. Run 'scai settings list' to see available keys.",
            "Check spelling or run 'scai settings list' to discover available settings.");

        Register(
            Settings.InvalidPairSyntax,
            ErrorCategory.Settings,
            "Invalid argument '{argument}'. Expected format: key=value.",
            "Use 'key=value' (e.g., 'autoUpdate=false'). Quote the value if it contains spaces.");

        Register(
            Settings.InvalidBoolean,
            ErrorCategory.Settings,
            "Setting '{key}': '{value}' is not a valid boolean. Accepted values: true, false.",
            "Use 'true' or 'false' (case-insensitive). Other forms (1/0/yes/no/on/off) are not accepted.");

        Register(
            Settings.UnknownChannel,
            ErrorCategory.Settings,
            "Setting '{key}': '{value}' is not a valid channel. Available channels: {channels}.",
            "Use one of the listed channels. Channel names are case-insensitive but stored canonically.");

        Register(
            Settings.SettingsFileWriteFailed,
            ErrorCategory.Settings,
            "Failed to write the settings file at '{path}': {reason}",
            "Check that the path is writable and that disk space is available.");

        Register(
            Settings.FileParseFailed,
            ErrorCategory.Settings,
            "Settings file at '{path}' could not be parsed: {reason}",
            "Inspect the file and fix the JSON manually, or delete it to reset to defaults.");

        Register(
            Settings.DuplicateKeyInBatch,
            ErrorCategory.Settings,
            "Setting '{key}' was specified more than once in the same invocation.",
            "Specify each key at most once. The CLI rejects duplicates rather than picking a winner.");

        Register(
            Settings.MissingArguments,
            ErrorCategory.Settings,
            "Missing required argument(s) for 'scai settings {command}'. Expected at least one '{expected}'.",
            "Pass at least one argument (e.g., 'scai settings set channel=preview' or 'scai settings unset channel').");
    }

    private static void RegisterSnowflakeAuthenticationErrors()
    {
        Register(
            SnowflakeAuthentication.NoCredentialsFound,
            ErrorCategory.SnowflakeAuthentication,
            "No Snowflake credentials found",
            "Ensure your connections file has a default connection for Snowflake and the directory where your .toml file is located has the correct privileges.",
            "https://docs.snowflake.com/en/developer-guide/snowflake-cli/connecting/configure-connections");

        Register(
            SnowflakeAuthentication.TestCredentialsFailed,
            ErrorCategory.SnowflakeAuthentication,
            "Failed to test Snowflake credentials",
            "Ensure the credentials are valid and the account is accessible.",
            docsUrl: "");

        Register(
            SnowflakeAuthentication.NoDefaultConnectionSelected,
            ErrorCategory.SnowflakeAuthentication,
            "Snowflake connection file exists but no default connection is selected",
            "Pass a connection with -c <connection-name> ('scai connection list' shows them), or set default_connection_name in config.toml (it is not read from connections.toml).",
            "https://docs.snowflake.com/en/developer-guide/snowflake-cli/connecting/configure-connections");

        Register(
            SnowflakeAuthentication.AccountRequired,
            ErrorCategory.SnowflakeAuthentication,
            "A Snowflake account is required to use SnowConvert AI",
            "Configure a Snowflake connection with your account and pass it with -c <connection-name>, or set a default connection. Without network access, install an offline license with 'scai license install'.",
            "https://docs.snowflake.com/en/developer-guide/snowflake-cli/connecting/configure-connections");
    }

    private static void RegisterTermsErrors()
    {
        Register(
            Terms.NotAccepted,
            ErrorCategory.Configuration,
            "Terms and conditions have not been accepted",
            "Run 'scai terms accept' to accept the terms and conditions. Alternatively, set the SCAI_ACCEPT_TERMS environment variable to 'true'."
        );

        Register(
            Terms.Declined,
            ErrorCategory.Configuration,
            "Terms and conditions were declined",
            "You must accept the terms and conditions to use this tool. Run 'scai terms accept' to review and accept them."
        );

        Register(
            Terms.RecordingFailedCode,
            ErrorCategory.Configuration,
            "Failed to save terms and conditions acceptance",
            "Check that you have write permissions to your home directory. Alternatively, set the SCAI_ACCEPT_TERMS environment variable to 'true'."
        );
    }

    private static void RegisterTestbedErrors()
    {
        Register(
            Testbed.NotImplemented,
            ErrorCategory.Testbed,
            "{Details}",
            "This 'scai testbed' subcommand is scaffolded but not yet implemented. Track its delivery in the referenced ticket.");

        Register(
            Testbed.StateFileNotFound,
            ErrorCategory.Testbed,
            "{Details}",
            "No testbed state file was found in the workspace. Run 'scai testbed init' first.");

        Register(
            Testbed.StateMagicMismatch,
            ErrorCategory.Testbed,
            "{Details}",
            "The file is not a testbed state file (bad magic). Point at a workspace produced by 'scai testbed'.");

        Register(
            Testbed.StateVersionMismatch,
            ErrorCategory.Testbed,
            "{Details}",
            "This state file was written by a scai build with a different state format, which this build cannot read. Rebuild the state in this order: run 'scai testbed init' without --where, re-run the enrichment loop ('scai testbed list-unsolved', then pipe each enrichment document to 'scai testbed propose-enrichments'), then run 'scai testbed compile'. Warning: re-running init discards the compile output and every applied enrichment, and scai keeps no copy of the enrichment documents, so any you did not save must be written again.");

        Register(
            Testbed.StateCorrupt,
            ErrorCategory.Testbed,
            "{Details}",
            "The testbed state file is corrupt or truncated. Re-run 'scai testbed init' to regenerate it.");

        Register(
            Testbed.StateIoFailed,
            ErrorCategory.Testbed,
            "{Details}",
            "The testbed state file could not be read or written (I/O error). Check that the workspace path exists and is accessible, then retry.");

        Register(
            Testbed.ArtifactsPathNotFound,
            ErrorCategory.Testbed,
            "{Details}",
            "The artifacts path does not exist or is not a directory. It must point at the conversion's artifacts root.");

        Register(
            Testbed.ObjectArtifactNotFound,
            ErrorCategory.Testbed,
            "{Details}",
            "No testbed artifact was found for that object under the artifacts path. Check the object name (the artifact's file stem).");

        Register(
            Testbed.ArtifactMalformed,
            ErrorCategory.Testbed,
            "{Details}",
            "The testbed artifact could not be read or parsed. Check file permissions, or re-run the conversion to regenerate it.");

        Register(
            Testbed.AmbiguousObject,
            ErrorCategory.Testbed,
            "{Details}",
            "More than one testbed artifact matched that object name. Disambiguate by using a unique object stem.");

        Register(
            Testbed.MiningSpecAssemblyFailed,
            ErrorCategory.Testbed,
            "{Details}",
            "The testbed artifact could not be assembled into a mining spec: it must have either table columns or procedural sections, but not both and not neither. Re-run the conversion to regenerate a well-formed artifact.");

        Register(
            Testbed.EnrichmentRejected,
            ErrorCategory.Testbed,
            "{Details}",
            "The enrichment document was rejected. Fix the reported entries and re-run 'scai testbed propose-enrichments'. No changes were written.");

        Register(
            Testbed.EnrichmentCycle,
            ErrorCategory.Testbed,
            "{Details}",
            "An inferred foreign key would create a reference cycle. Remove or re-target the offending fk_chains entry, then re-run. No changes were written.");

        Register(
            Testbed.ObjectNotInState,
            ErrorCategory.Testbed,
            "{Details}",
            "No object in the testbed state matched that name or code_unit_id. Check the object identity, and ensure 'scai testbed init' covered it.");

        Register(
            Testbed.ArtifactsPathUnresolved,
            ErrorCategory.Testbed,
            "{Details}",
            "A compiled object has no artifacts path in the testbed state, so its CSV cannot be placed under its artifacts folder. Re-run 'scai testbed init' against an initialized Code Unit Registry, then 'scai testbed compile'.");

        Register(
            Testbed.LoadSourceFailed,
            ErrorCategory.Testbed,
            "{Details}",
            "One or more tables failed to load into the source test schema; the counts and the failed tables, with their reasons, are in the details above. A load failure is usually generated data that does not fit the source column — an over-wide value or a type it rejects — so re-running 'scai testbed generate' after adjusting the workload is the usual fix.");

        Register(
            Testbed.LoadSnowflakeMigrationFailed,
            ErrorCategory.Testbed,
            "{Details}",
            "Loading the source rows into Snowflake failed. Check the Snowflake connection and the failed tables and their errors in the reported details.");

        Register(
            Testbed.LoadOutputMalformed,
            ErrorCategory.Testbed,
            "{Details}",
            "The source loader did not emit a well-formed result. This is an internal error; re-run with debug logging and report it.");

        Register(
            Testbed.LoadSnowflakeDatabaseNotConfigured,
            ErrorCategory.Testbed,
            "{Details}",
            "No Snowflake database is configured for this project, so loaded rows have nowhere to go. Set one with 'scai project defaults set --database <DB>', bind each table's database in the --database-bindings file, or pass --source-only to load just the source test schema.");

        Register(
            Testbed.LoadSnowflakeConnectionNotConfigured,
            ErrorCategory.Testbed,
            "The resolved Snowflake connection has a blank name, so the loaded rows cannot reach Snowflake. Pass a non-blank {ConnectionFlags} <NAME>, or drop {ConnectionShortFlag} and set a project default with 'scai project defaults set {ConnectionFlag} <NAME>', or pass --source-only to load just the source test schema.",
            @"The resolved Snowflake connection has a blank name, so the loaded rows cannot reach Snowflake. Pass a non-blank {ConnectionFlags} <NAME>, or drop {ConnectionShortFlag} and set a project default with 'scai project defaults set {ConnectionFlag} <NAME>', or pass --source-only to load just the source test schema.");

        Register(
            Testbed.LoadWhereMatchedNoTables,
            ErrorCategory.Testbed,
            "{Details}",
            "Widen the --where filter so it matches TABLE code units, or omit --where to load the whole workload.");

        Register(
            Testbed.IncrementalCoverageGap,
            ErrorCategory.Testbed,
            "{Details}",
            "The existing parent CSV is immutable during scoped generation, apart from rows appended for a branch a later procedure gates on it. Keep the project seed unchanged and adjust the new table's constraints, or explicitly remove/regenerate the affected cluster after reviewing the data impact.");

        Register(
            Testbed.GenerateWhereMatchedNoTables,
            ErrorCategory.Testbed,
            "{Details}",
            "Widen the --where filter so it matches TABLE code units, or omit --where to generate the whole workload.");

        Register(
            Testbed.LoadSetupFailed,
            ErrorCategory.Testbed,
            "{Details}",
            "The load stopped before loading any table, at the step named above. Fix what it reports — re-run 'scai testbed generate' for a missing or invalid manifest or generated file, add the token to the --database-bindings file, correct the source connection, or, when clearing the source tables failed, check that the source login may delete from them and that nothing holds a lock on them — then re-run 'scai testbed load'.");

        Register(
            Testbed.LockTimedOut,
            ErrorCategory.Testbed,
            "{Details}",
            "Another 'scai testbed' command on this workspace held the lock for the whole wait, and nothing was changed. Re-run the command; set SCAI_TESTBED_LOCK_WAIT_MS to wait longer.");

        Register(
            Testbed.LoadSourceOdbcUnavailable,
            ErrorCategory.Testbed,
            "{Details}",
            "Install what the message names in the environment of the process that runs 'scai testbed load' (for the migration agent, the app or shell that started it), restart that process if the install changed LD_LIBRARY_PATH, then re-run 'scai testbed load --check-source'. Nothing was loaded.");

        Register(
            Testbed.LoadSourceCheckFailed,
            ErrorCategory.Testbed,
            "{Details}",
            "The ODBC driver loaded but the source connection did not open. Fix the connection the message names (server reachable, login, encryption settings), then re-run 'scai testbed load --check-source'. Nothing was loaded.");

        Register(
            Testbed.LoadSourceCheckCouldNotRun,
            ErrorCategory.Testbed,
            "{Details}",
            "scai could not run its source connection check, so this says nothing about the host. Re-run 'scai testbed load --check-source'; if it fails the same way, report it with the scai log. Nothing was loaded.");

        Register(
            Testbed.LoadCheckSourceIncompatibleOptions,
            ErrorCategory.Testbed,
            "{Details}",
            "--check-source takes only --source-connection and --database-bindings. Drop the other options, or run the load without --check-source.");
    }

    private static void RegisterTestingErrors()
    {
        Register(
            Testing.SeedFailed,
            ErrorCategory.Testing,
            "Test seed operation failed: {details}",
            "Check that the execution log file exists and has the expected format");
        Register(
            Testing.UnsupportedSourceLanguage,
            ErrorCategory.Testing,
            "Test generation is not supported for source language '{SourceLanguage}'",
            "Test generation commands are only available for projects with a supported source language. Supported: {SupportedLanguages}");

        Register(
            Testing.DoctorChecksFailed,
            ErrorCategory.Testing,
            "One or more testing-infrastructure doctor checks failed",
            "Review scai test doctor output and fix failing items");

        Register(
            Testing.InvalidBindingsArgs,
            ErrorCategory.Testing,
            "--bindings-args requires --bindings-from",
            "Pass --bindings-from <wrapper> so the positional args have a wrapper to resolve, or drop --bindings-args");

        Register(
            Testing.LineageFailed,
            ErrorCategory.Testing,
            "ETL lineage extraction failed: {details}",
            "Check that --registry-dir / --xml-dir point at valid inputs");

        Register(
            Testing.LineageAutoGenerationFailed,
            ErrorCategory.Testing,
            "Could not generate the ETL lineage report from {RegistryDirectory} ({details})",
            "Convert the project so {RegistryDirectory} exists, or drop --with-lineage");

        Register(
            Testing.TestConfigPatchFailed,
            ErrorCategory.Testing,
            "Failed to write validation_database to {Path}: {details}",
            "Add 'validation_database: <db>' manually to {Path}");

        Register(
            Testing.TestConfigReadFailed,
            ErrorCategory.Testing,
            "Failed to read {Path}: {details}",
            "Check that {Path} is valid YAML, or ask the agent to check this project's testing setup");

        Register(
            Testing.SourceBindingsMissing,
            ErrorCategory.Testing,
            "This project was converted with --generate-source-bindable-format, so its source identifiers are binding tokens, but no bindings file was found at {Path}",
            "Restore the bindings file written by the conversion, or re-run 'scai code convert' without --generate-source-bindable-format so the source names are real");

        Register(
            Testing.EtlPlatformNotDetermined,
            ErrorCategory.Testing,
            "Could not determine the ETL platform from the project ({Details})",
            "Pass --platform explicitly ({Platforms})");

        Register(
            Testing.CoverageReportFailed,
            ErrorCategory.Testing,
            "Could not build the coverage report for {ProjectRoot} ({Details})",
            "The validate results above are unaffected. Re-run with --coverage-debug for the per-statement trace");

        Register(
            Testing.CoverageReportWriteFailed,
            ErrorCategory.Testing,
            "Could not write the coverage report to {ReportDirectory} ({Details})",
            "The validate results above are unaffected. Check that {ReportDirectory} is writable and not held open by another process");

        Register(
            Testing.CoverageInventoryEmpty,
            ErrorCategory.Testing,
            "No procedure inventory was found under {InventoryDirectory} ({Details})",
            "The validate results above are unaffected. Coverage is measured against the source procedures in the project's registry, so check that the project has been converted and that the registry's source files are still on disk. The conversion registers procedures out of scope; --where measures those it names by id (id = '...')");

        Register(
            Testing.EtlConnectionNotApplicable,
            ErrorCategory.Testing,
            "--etl-connection is only valid for an ETL platform with a tool connection, but this run resolved to '{Platform}', which has none",
            "Drop --etl-connection, or pass --platform with one of the platforms that take a connection: {Platforms}");

        Register(
            Testing.DeployRequiresSourceExecution,
            ErrorCategory.Testing,
            "{Flag} cannot be combined with {SkipFlag}: a deploy only matters to a run that executes the source",
            "Drop {SkipFlag} to deploy and run each unit, or drop {Flag} to validate the Snowflake side only");

        Register(
            Testing.InvalidOnlyCases,
            ErrorCategory.Testing,
            "--only-cases expects comma-separated positive case numbers, got '{OnlyCases}'",
            "Pass 1-based case numbers such as --only-cases 2,5 (the N in '(case N)'), or drop --only-cases to run every case");

        Register(
            Testing.InvalidIsolationRecovery,
            ErrorCategory.Testing,
            "--isolation-recovery expects 'restore' or 'keep', got '{IsolationRecovery}'",
            "Pass --isolation-recovery restore to put the tables back (the newer changes are lost), --isolation-recovery keep to leave them and discard the recovery record, or drop --isolation-recovery to stop the run and see what changed");

        Register(
            Testing.IsolationRecoveryNeedsTimeTravel,
            ErrorCategory.Testing,
            "--isolation-recovery only works with --isolation-strategy {Strategies}, got --isolation-strategy {IsolationStrategy}",
            "Pass --isolation-strategy {Strategies} together with --isolation-recovery, or drop --isolation-recovery");

        Register(
            Testing.ConflictingExecutionLogFlags,
            ErrorCategory.Testing,
            "--execution-log and --no-execution-log cannot be used together",
            "Pass --execution-log <path> to seed from a log, or --no-execution-log to write stubs only");

        Register(
            Testing.SchemaOnlyConflictingFlags,
            ErrorCategory.Testing,
            "--schema-only cannot be combined with {Flags}: it creates the VALIDATION schema and runs no tests",
            "Drop {Flags} to only install the schema, or drop --schema-only to run the tests");

        Register(
            Testing.InvalidEtlTarget,
            ErrorCategory.Testing,
            "Unrecognized --etl-target value '{EtlTarget}'",
            "Use one of: {EtlTargets} (omit --etl-target for {DefaultEtlTarget})");

        Register(
            Testing.IsolationDoctorFailed,
            ErrorCategory.Testing,
            "Test isolation check failed: {details}",
            "Re-run the check; if it fails again, ask the agent to check this project's testing setup");
    }

    private static void RegisterTomlServiceErrors()
    {
        Register(
            TomlService.FileNotFound,
            ErrorCategory.Configuration,
            "TOML file not found",
            "Verify the TOML file path exists",
            docsUrl: "");

        Register(
            TomlService.ReadError,
            ErrorCategory.Configuration,
            "Failed to read TOML file",
            "Check that the file is valid TOML format and we have read permissions",
            docsUrl: "");

        Register(
            TomlService.WriteError,
            ErrorCategory.Configuration,
            "Failed to write TOML file",
            "Check file permissions and available disk space",
            docsUrl: "");

        Register(
            TomlService.InvalidPath,
            ErrorCategory.Configuration,
            "Invalid TOML file path",
            "Could not determine the configuration directory for this platform",
            docsUrl: "");

        Register(
            TomlService.ParseError,
            ErrorCategory.Configuration,
            "Failed to parse TOML file",
            "Check that the file contains valid TOML syntax",
            docsUrl: "");

        Register(
            TomlService.InvalidModelType,
            ErrorCategory.Configuration,
            "Invalid model type",
            "Check that the model implements ITomlModel",
            docsUrl: "");
    }

    private static void RegisterUpdateErrors()
    {
        Register(
            Update.NotUserLocal,
            ErrorCategory.Update,
            "Self-update is only available for user-local installations",
            "Download the latest version from the Snowflake documentation site");

        Register(
            Update.ServerNotConfigured,
            ErrorCategory.Update,
            "Update server is not configured",
            "This is an internal configuration issue. If the problem persists, contact support@vendor.example");

        Register(
            Update.MetadataFetchFailed,
            ErrorCategory.Update,
            "Unable to retrieve update information from the server",
            "Check your internet connection and try again");

        Register(
            Update.DownloadFailed,
            ErrorCategory.Update,
            "Failed to download the update from {url} (HTTP {status})",
            "Check your internet connection and try again");

        Register(
            Update.DownloadTimedOut,
            ErrorCategory.Update,
            "Timed out downloading the update from {url}: {reason}",
            "Check your internet connection and try again. On a corporate network, a proxy that scans downloads can delay large files; if it keeps happening, ask your network team to allow the update server");

        Register(
            Update.ChecksumFailed,
            ErrorCategory.Update,
            "Update file integrity check failed for {archive} (expected {expected}, got {actual})",
            "The downloaded file may be corrupted or tampered with. Try again later; report the issue if it persists");

        Register(
            Update.ExtractionFailed,
            ErrorCategory.Update,
            "Failed to install the update",
            "Check available disk space and file permissions, then try again");

        Register(
            Update.InvalidVersionFormat,
            ErrorCategory.Update,
            "Invalid version format: '{version}'",
            "Expected SemVer (e.g., '2.5.0', '2.6.0-rc.3')");

        Register(
            Update.VersionNotFound,
            ErrorCategory.Update,
            "Version {version} not found on channel {channel}",
            "Check the version string; it may exist on a different channel (try --channel preview)");

        Register(
            Update.PreflightFailed,
            ErrorCategory.Update,
            "Health check failed for the new version: {reason} ({binary})",
            "The previous version remains active. Try the update again; if it keeps failing, the downloaded binary may be incompatible with this machine — report the issue with logs");

        Register(
            Update.SymlinkUpdateFailed,
            ErrorCategory.Update,
            "Failed to point the scai launcher at the new version ({path}): {error}",
            "Verify the launcher path is writable and try again");

        Register(
            Update.VersionRemoveFailed,
            ErrorCategory.Update,
            "Failed to remove version {version}: {error}",
            "Check that no process is using the version directory and that you have write permissions, then try again");

        Register(
            Update.SystemLevelRemoveNotSupported,
            ErrorCategory.Update,
            "Cannot remove versions from a system-level install. Use the package manager.",
            "Use your package manager to manage system-level CLI versions");

        Register(
            Update.CannotRemoveActiveVersion,
            ErrorCategory.Update,
            "Cannot remove the currently active version ({version}). Switch first via 'scai update <other-version>'.",
            "Switch to a different version with 'scai update <other-version>', then retry");

        Register(
            Update.VersionNotFoundLocally,
            ErrorCategory.Update,
            "Version {version} not found under {installRoot}",
            "Run 'scai versions' to list installed versions");

        Register(
            Update.VersionIndexUnavailable,
            ErrorCategory.Update,
            "Cannot resolve version '{version}': remote version index is unavailable and no matching local install was found",
            "Pass the full artifact name (e.g. 2.2.26-Pr.5), or retry when the index is reachable");

        Register(
            Update.RemoteCatalogUnavailable,
            ErrorCategory.Update,
            "Could not fetch the version catalog for channel '{channel}'",
            "Check your internet connection and try again");

        Register(
            Update.IncompatibleOptions,
            ErrorCategory.Update,
            "Options {first} and {second} cannot be used together",
            "Use --all-channels alone, or --channel with --remote");
    }

    private static void RegisterYamlReaderErrors()
    {
        Register(
            YamlReader.ReadFailed,
            ErrorCategory.YamlReader,
            "Failed to read YAML file",
            "Check that the file path is valid and we have read permissions. Also check that the file is not malformed.",
            docsUrl: "");
    }

    private static void RegisterYamlWriterErrors()
    {
        Register(
            YamlWriter.WriteFailed,
            ErrorCategory.YamlWriter,
            "Failed to write YAML file",
            "Check that the file path is valid and we have write permissions.",
            docsUrl: "");
    }

    private static void Register(
        string code,
        ErrorCategory category,
        string messageTemplate,
        string? suggestion = null,
        string? docsUrl = null)
    {
        var categoryName = category.ToString();
        var userMessageKey = $"Errors.{categoryName}.{code}.Message";
        var suggestionKey = suggestion != null
            ? $"Errors.{categoryName}.{code}.Suggestion"
            : null;
        var cliSuggestionKey = $"Errors.{categoryName}.{code}.CliSuggestion";
        var uiSuggestionKey = $"Errors.{categoryName}.{code}.UiSuggestion";

        ErrorRegistry.Register(new ErrorDefinition(code, category, messageTemplate, userMessageKey, suggestion,
            suggestionKey, cliSuggestionKey, uiSuggestionKey, docsUrl));
    }

    #region Subclasses

    public static class CodeRegistry
    {
        private const string Prefix = "CRG";
        internal const ErrorCategory Category = ErrorCategory.CodeRegistry;

        public const string UnknownError = "CRG0001";
        public const string RegistryNotFound = "CRG1001";
        public const string RegistryAlreadyExists = "CRG1002";
        public const string CodeUnitNotFound = "CRG1003";
        public const string CodeUnitAlreadyExists = "CRG1004";
        public const string InvalidStateTransition = "CRG1005";
        public const string LockError = "CRG1006";
        public const string ValidationError = "CRG1007";
        public const string IoError = "CRG1008";
        public const string JsonError = "CRG1009";
        public const string InvalidPath = "CRG1010";
        public const string FilterError = "CRG1011";
        public const string WhereClauseRequired = "CRG1012";
        public const string WriteEdgeBindingFailed = "CRG1013";

        public static string MapErrorCode(int errorCode)
        {
            return ErrorCodeMap.GetValueOrDefault(errorCode, UnknownError);
        }

        private static readonly Dictionary<int, string> ErrorCodeMap = new()
        {
            { 1001, RegistryNotFound },
            { 1002, RegistryAlreadyExists },
            { 1003, CodeUnitNotFound },
            { 1004, CodeUnitAlreadyExists },
            { 1005, InvalidStateTransition },
            { 1006, LockError },
            { 1007, ValidationError },
            { 1008, IoError },
            { 1009, JsonError },
            { 1010, InvalidPath },
            { 1011, FilterError },
        };
    }

    public static class Connection
    {
        private const string Prefix = "CNX";
        internal const ErrorCategory Category = ErrorCategory.Connection;

        public const string ConnectionNameRequired = "CNX0001";
        public const string ConnectionAlreadyExists = "CNX0002";
        public const string AuthMethodRequired = "CNX0003";
        public const string InvalidAuthMethod = "CNX0004";
        public const string MissingRequiredParameters = "CNX0005";
        public const string SaveFailed = "CNX0006";
        public const string UnsupportedSourceDialect = "CNX0007";
        public const string FailedToCollectConnection = "CNX0008";
        public const string UnsupportedParametersForAuthMethod = "CNX0009";
        public const string SnowflakeConnectionNameNotFound = "CNX0010";
        public const string SnowflakeConnectionIdNotFound = "CNX0011";
        public const string SourceConnectionNameNotFound = "CNX0012";
        public const string SourceConnectionIdNotFound = "CNX0013";
        public const string FailedToGetDefaultCredentials = "CNX0014";
        public const string SnowflakeConnectionNameAlreadyExists = "CNX0015";
        public const string FailedToRenameConnection = "CNX0016";
        public const string FailedToSetDefaultConnection = "CNX0017";
        public const string EmptySourceLanguage = "CNX0018";
        public const string InvalidSourceLanguage = "CNX0019";
        public const string UnexpectedConnectionError = "CNX0020";
        public const string TestSnowflakeCredentialsFailed = "CNX0021";
        public const string CredentialFieldAlreadySetCode = "CNX0022";
        public const string LoginFailed = "CNX0023";
        public const string SaveCredentialsDuringLoginFailed = "CNX0024";
        public const string TestSourceCredentialsFailed = "CNX0025";
        public const string TotpRequired = "CNX0026";
        public const string WindowsAuthRequiresKerberosTicket = "CNX0027";
        public const string PortRequired = "CNX0028";
        public const string InvalidPort = "CNX0029";
        public const string InvalidPoolType = "CNX0030";
        public const string InvalidSslMode = "CNX0039";
        public const string FailedToDeleteConnection = "CNX0035";
        public const string SourceInferenceInsideProject = "CNX0036";
        public const string UnsupportedDataValidationAuthenticatorCode = "CNX0037";
        public const string SnowflakeWarehouseNotAuthorized = "CNX0038";
        public const string SnowCliConnectionOnlyInConfigToml = "CNX0040";
        public const string UnknownEtlPlatform = "CNX0041";
        public const string InvalidEtlConnectionField = "CNX0042";
        public const string EtlProbeUnavailable = "CNX0043";
        public const string SourceConnectionTimedOut = "CNX0044";
        public const string SnowflakePrivateKeyUnreadable = "CNX0045";
        public const string PasswordEnvironmentVariableRequiresAuth = "CNX0046";
        public const string PasswordEnvironmentVariableUnset = "CNX0047";
        public const string InvalidOracleNetService = "CNX0048";
        public const string DriverNotFound = "CNX0031";
        public const string DriverFileNotFound = "CNX0032";
        public const string DriverFileInvalid = "CNX0033";
        public const string DriverNotSupported = "CNX0034";

        public static Error CredentialFieldAlreadySet(string fieldName)
        {
            return new Error(
                CredentialFieldAlreadySetCode,
                ErrorCategory.Connection,
                "Custom credentials are only accepted when the connection has no existing value for them.",
                $"Please remove the --{fieldName} flag or use a connection that does not have '{fieldName}' configured.");
        }

        public static Error UnsupportedDataValidationAuthenticator(string message)
        {
            return new Error(
                UnsupportedDataValidationAuthenticatorCode,
                ErrorCategory.Connection,
                message,
                "Choose a Snowflake authenticator supported by data validation.");
        }
    }

    public static class Jobs
    {
        private const string Prefix = "JOB";
        internal const ErrorCategory Category = ErrorCategory.Job;

        public const string FetchStatusFailedCode = "JOB0001";
        public const string JobNotFoundCode = "JOB0002";
        public const string SnowflakeCredentialsRequiredCode = "JOB0003";
        public const string UnsupportedAuthMethodCode = "JOB0004";
        public const string MissingRequiredFieldCode = "JOB0005";

        public static Error FetchStatusFailed(string details)
        {
            return new Error(
                FetchStatusFailedCode,
                ErrorCategory.Job,
                "Failed to fetch job status: " + details,
                "Check your credentials and that the job exists");
        }

        public static Error JobNotFound(string jobId)
        {
            return new Error(
                JobNotFoundCode,
                ErrorCategory.Job,
                "Job not found: " + jobId,
                "Verify the job ID is correct");
        }

        public static Error UnsupportedAuthMethod(string jobType, string authMethod, string supportedMethods)
        {
            return new Error(
                UnsupportedAuthMethodCode,
                ErrorCategory.Job,
                "Authentication method '" + authMethod + "' is not supported for " + jobType,
                "Supported authentication methods: " + supportedMethods + ".");
        }

        public static Error MissingRequiredField(string jobType, string field)
        {
            return new Error(
                MissingRequiredFieldCode,
                ErrorCategory.Job,
                "Required field '" + field + "' is missing for " + jobType,
                "Please update your Snowflake connection to include " + field + ".");
        }
    }

    public static class Query
    {
        private const string Prefix = "QRY";
        internal const ErrorCategory Category = ErrorCategory.Query;

        public const string QueryRequired = "QRY0001";
        public const string SourceConnectionRequired = "QRY0002";
        public const string ConnectionNotFound = "QRY0003";
        public const string InvalidConnectionType = "QRY0004";
        public const string ConnectionFailed = "QRY0005";
        public const string QueryExecutionFailed = "QRY0006";
        public const string InvalidSourceLanguage = "QRY0007";
        public const string DatabaseOverrideUnsupported = "QRY0008";

        public const int MaxErrorLength = 500;

        public static string ErrorDetail(string? message)
        {
            var collapsed = string.Join(' ', (message ?? string.Empty).Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries));
            if (collapsed.Length > MaxErrorLength)
            {
                return string.Concat(collapsed.AsSpan(0, MaxErrorLength - 1), "…".AsSpan());
            }

            return collapsed;
        }
    }

    public static class Terms
    {
        private const string Prefix = "TRM";
        internal const ErrorCategory Category = ErrorCategory.Configuration;

        public const string NotAccepted = "TRM0001";
        public const string Declined = "TRM0002";
        public const string RecordingFailedCode = "TRM0003";

        public static Error RecordingFailed(string details)
        {
            return new Error(
                RecordingFailedCode,
                ErrorCategory.Configuration,
                "Failed to save terms and conditions acceptance: " + details,
                "Check that you have write permissions to your home directory. Alternatively, set the SCAI_ACCEPT_TERMS environment variable to 'true'.");
        }
    }

    public static class Add
    {
        private const string Prefix = "ADD";
        internal const ErrorCategory Category = ErrorCategory.Add;

        public const string InputPathRequired = "ADD0001";
        public const string InputPathNotFound = "ADD0002";
        public const string InputPathInvalid = "ADD0003";
        public const string AccessDenied = "ADD0004";
        public const string CopyFailed = "ADD0005";
        public const string DestinationNotWritable = "ADD0006";
        public const string DestinationHasConflicts = "ADD0007";
        public const string CodeAlreadySplitRequiresInputPath = "ADD0008";
        public const string InputFileEmpty = "ADD0009";
        public const string MissingScTags = "ADD0010";
        public const string ArrangeFailedOnNewStructure = "ADD0011";
        public const string EtlCopyFailed = "ADD0012";
        public const string EtlValidationFileNotFound = "ADD0013";
        public const string EtlValidationMissingXmlRoot = "ADD0014";
        public const string EtlValidationMissingSsisNamespace = "ADD0015";
        public const string EtlValidationXmlError = "ADD0016";
        public const string EtlValidationIoError = "ADD0017";
        public const string EtlValidationAccessDenied = "ADD0018";
        public const string DuplicatesAlreadyInProject = "ADD0019";
        public const string DuplicateRemovalFailed = "ADD0020";
        public const string DuplicateOriginUnknown = "ADD0021";
        public const string InformaticaParameterRootNotFound = "ADD0022";
        public const string DatabasePlaceholdersUnreadable = "ADD0023";
        public const string DatabasePlaceholdersWriteFailed = "ADD0024";
        public const string DatabaseMapInvalid = "ADD0025";
        public const string DatabaseMapRuleUnmatched = "ADD0026";
        public const string DatabaseNameInvalid = "ADD0027";
        public const string DatabaseOptionUnsupported = "ADD0028";
        public const string DuplicateDatabaseUnknown = "ADD0029";
        public const string KeepChoiceInvalid = "ADD0030";
        public const string DatabaseHeaderWriteFailed = "ADD0031";
        public const string DecisionRecordWriteFailed = "ADD0032";
        public const string DatabaseMapRuleShadowed = "ADD0033";
        public const string NoSupportedSourceFiles = "ADD0034";
        public const string SqlArrangeFailed = "ADD0035";
    }

    public static class Assessment
    {
        private const string Prefix = "ASM";
        internal const ErrorCategory Category = ErrorCategory.Assessment;

        public const string NoInputProvided = "ASM0001";
        public const string AssessmentFailed = "ASM0002";
        public const string RegistryLoadFailed = "ASM0003";
        public const string CsvLoadFailed = "ASM0004";
        public const string NoValidInputProvided = "ASM0005";
        public const string SqlDynamicNoInputProvided = "ASM0006";
        public const string SqlDynamicGenerationFailed = "ASM0007";
        public const string SqlDynamicRecordNotFound = "ASM0008";
        public const string SqlDynamicUpdateFailed = "ASM0009";
        public const string SqlDynamicLoadFailed = "ASM0010";
        public const string WavesInputResolutionFailed = "ASM0011";
        public const string WavesProcessingFailed = "ASM0012";
        public const string WavesGenerationFailed = "ASM0013";
        public const string EtlInputResolutionFailed = "ASM0014";
        public const string EtlGenerationFailed = "ASM0015";
        public const string EtlLoadFailed = "ASM0016";
        public const string EtlSaveFailed = "ASM0017";
        public const string EtlPackageNotFound = "ASM0018";
        public const string EtlAnalysisValidationFailed = "ASM0019";
        public const string EtlIssueLookupFailed = "ASM0020";
        public const string EtlDtsxParseFailed = "ASM0021";
        public const string AntiPatternsInputResolutionFailed = "ASM0022";
        public const string AntiPatternsGenerationFailed = "ASM0023";
        public const string AntiPatternsUnsupportedDialect = "ASM0024";
        public const string ExclusionRegistryWriteFailed = "ASM0025";
        public const string ObjectExclusionInputResolutionFailed = "ASM0026";
        public const string ReportInputResolutionFailed = "ASM0027";
        public const string ReportGenerationFailed = "ASM0028";
        public const string EffortEstimateInputResolutionFailed = "ASM0029";
        public const string EffortEstimateGenerationFailed = "ASM0030";
        public const string EffortEstimateUnsupportedDialect = "ASM0031";
        public const string WorkloadInsightsInputResolutionFailed = "ASM0032";
        public const string WorkloadInsightsGenerationFailed = "ASM0033";
        public const string WorkloadInsightsUnsupportedDialect = "ASM0034";
        public const string DataLineageInputResolutionFailed = "ASM0035";
        public const string DataLineageGenerationFailed = "ASM0036";
        public const string PowerBiInputResolutionFailed = "ASM0037";
        public const string PowerBiArchiveRejected = "ASM0038";
        public const string PowerBiNoUsableInput = "ASM0039";
        public const string PowerBiExtractionFailed = "ASM0040";
        public const string PowerBiEnrichmentInputResolutionFailed = "ASM0041";
        public const string PowerBiManifestInvalid = "ASM0042";
        public const string PowerBiEnrichmentRegistryWriteFailed = "ASM0043";
        public const string PowerBiEnrichmentFailed = "ASM0044";
        public const string ConversionIssuesInputResolutionFailed = "ASM0045";
        public const string ConversionIssuesGenerationFailed = "ASM0046";
        public const string ReportPdfGenerationFailed = "ASM0047";
        public const string WavesQueryInvalid = "ASM0048";
        public const string WavesGraphEnrichmentInvalid = "ASM0049";
        public const string WavesUseCasesInvalid = "ASM0050";
        public const string WavesPlanInvalid = "ASM0051";
        public const string WavesCandidatesInvalid = "ASM0052";
        public const string WavesCoverageInvalid = "ASM0053";
        public const string WavesCatalogInvalid = "ASM0055";
        public const string EtlPlatformAmbiguous = "ASM0054";
    }

    public static class CloudDataValidation
    {
        private const string Prefix = "CDV";
        internal const ErrorCategory Category = ErrorCategory.CloudDataValidation;

        public const string ConfigPathRequired = "CDV0001";
        public const string ConfigFileNotFound = "CDV0002";
        public const string ConfigFileInvalidFormat = "CDV0003";
        public const string ConfigFileInvalidSchema = "CDV0004";
        public const string WorkflowNotFound = "CDV0005";
        public const string ComputePoolRequired = "CDV0006";
        public const string WarehouseRequired = "CDV0007";
        public const string NoTablesFoundForConfig = "CDV0008";
        public const string InvalidStatusFilter = "CDV0009";
        public const string UnsupportedSourceLanguage = "CDV0010";
        public const string InvalidParentWorkflowId = "CDV0011";
        public const string ParentWorkflowNotFound = "CDV0012";
        public const string ParentWorkflowNotFinished = "CDV0013";
        public const string InvalidParentWorkflowType = "CDV0014";
        public const string RevalidationChainError = "CDV0015";
        public const string RevalidationFailed = "CDV0016";
        public const string PreflightNotSupported = "CDV0017";
        public const string UnboundTargetDatabaseTokens = "CDV0018";
        public const string WorkerNotRequired = "CDV0019";
        public const string UnboundSourceDatabaseTokens = "CDV0020";
        public const string AllTablesSkipped = "CDV0021";
        public const string InvalidSyncStrategy = "CDV0022";
        public const string InvalidSyncOptions = "CDV0023";
    }

    public static class CloudDataWorkflow
    {
        private const string Prefix = "CDW";
        internal const ErrorCategory Category = ErrorCategory.CloudDataWorkflow;

        public const string InvalidStatusFilter = "CDW0001";
        public const string WarehouseRequired = "CDW0002";
        public const string DirectPreflightNotSupported = "CDW0003";
        public const string DirectModeSyncOnly = "CDW0004";
        public const string WorkflowTableCheckFailed = "CDW0005";
        public const string WorkflowAffinityReadFailed = "CDW0006";
        public const string UnfinishedWorkflowCountFailed = "CDW0007";
    }

    public static class CodeAccept
    {
        private const string Prefix = "CAC";
        internal const ErrorCategory Category = ErrorCategory.CodeAccept;

        public const string ArtifactsDirectoryNotFound = "CAC0001";
        public const string NoArtifactVersionsFound = "CAC0002";
        public const string CopyFailed = "CAC0003";
        public const string ResolveFailed = "CAC0004";
    }

    public static class CodeAdopt
    {
        private const string Prefix = "ADO";
        internal const ErrorCategory Category = ErrorCategory.CodeRegistry;

        public const string RegistryNotInitialized = "ADO0001";
        public const string InvalidInput = "ADO0002";
        public const string ProposalMissing = "ADO0003";
        public const string ApplyFailed = "ADO0004";
        public const string InventoryFailed = "ADO0005";
        public const string NotADbtProject = "ADO0006";
    }

    public static class CodeDeployment
    {
        private const string Prefix = "DEP";
        internal const ErrorCategory Category = ErrorCategory.Deployment;

        public const string NoDeployableObjects = "DEP0001";
        public const string CredentialsNotFound = "DEP0002";
        public const string ConnectionFailed = "DEP0003";
        public const string DeploymentFailed = "DEP0004";
        public const string ObjectDeploymentFailed = "DEP0005";
        public const string FileNotFound = "DEP0006";
        public const string InvalidConnectionName = "DEP0007";
        public const string UnsupportedSourceLanguage = "DEP0008";
        public const string UnsupportedConnectionOverride = "DEP0009";
        public const string DatabaseContextRequired = "DEP0010";
        public const string NoSourceDeployableObjects = "DEP0012";
        public const string EtlDeployRequiresDatabase = "DEP0014";
        public const string QueryFailed = "DEP0015";
        public const string InvalidParallelism = "DEP0016";
        public const string DatabaseBindingsFileInvalid = "DEP0018";
        public const string SourceBindableFileMissing = "DEP0020";
        public const string ConflictingDatabaseOptions = "DEP0021";
        public const string DuplicateEtlPackageName = "DEP0022";
        public const string DatabaseBindingsNameUnresolved = "DEP0023";
        public const string NoCurrentSchema = "DEP0024";
        public const string WarehouseRequired = "DEP0025";
        public const string SourceDatabaseTokenUnbound = "DEP0026";
        public const string DynamicSqlCompileFailed = "DEP0027";
        public const string DynamicSqlCheckNotSupported = "DEP0028";
        public const string DynamicSqlCheckUnavailable = "DEP0029";
        public const string EditedBindingsRequireFlag = "DEP0031";
        public const string DbtProjectReferenceUnmapped = "DEP0032";
        public const string DbtProjectReferenceAmbiguous = "DEP0033";
        public const string DbtPartHasNoOrchestrationName = "DEP0034";
        public const string DuplicateDbtProjectDeployName = "DEP0035";
        public const string EtlPartPathFormatConflict = "DEP0036";
        public const string EtlPackageDatabaseUnresolved = "DEP0037";
        public const string UnresolvedReportBinding = "DEP0038";
        public const string EtlHelperSchemaCreateDenied = "DEP0039";
        public const string NotADbtProject = "DEP0040";
        public const string EtlLinkedPredecessorMissing = "DEP0041";
    }

    public static class CodeSync
    {
        private const string Prefix = "SYNC";
        internal const ErrorCategory Category = ErrorCategory.CodeRegistry;

        public const string InputDirectoryEmpty = "SYNC0002";
        public const string SnowflakePathNotFound = "SYNC0003";
        public const string RegistryLoadFailed = "SYNC0004";
        public const string UnsupportedDialect = "SYNC0005";
        public const string InputDirectoryNotAccessible = "SYNC0006";
        public const string MappingFileNotFound = "SYNC0007";
        public const string UnresolvedEntries = "SYNC0009";
    }

    public static class Conversion
    {
        private const string Prefix = "CVT";
        internal const ErrorCategory Category = ErrorCategory.Conversion;

        public const string InputPathNotFound = "CVT0001";
        public const string InputPathInvalid = "CVT0002";
        public const string OutputPathInvalid = "CVT0003";
        public const string OutputPathNotWritable = "CVT0004";
        public const string NoCodeProcessorAvailable = "CVT0005";
        public const string CodeProcessorActivationFailed = "CVT0006";
        public const string ValidationFailed = "CVT0007";
        public const string ExecutionFailed = "CVT0008";
        public const string NoLicenseActivated = "CVT0009";
        public const string UnsupportedSourceLanguage = "CVT0010";
        public const string ControllerNotInitialized = "CVT0011";
        public const string NoFilesProcessed = "CVT0012";
        public const string InvalidArgument = "CVT0013";
        public const string SchemaNotFound = "CVT0014";
        public const string AssessmentReportNotFound = "CVT0015";
        public const string AssessmentReportReadFailed = "CVT0016";
        public const string GetSupportedExtensionsFailed = "CVT0017";
        public const string SourceDirectoryEmpty = "CVT0018";
        public const string NoConvertibleSourceFiles = "CVT0019";
        public const string InputPathTooLong = "CVT0020";
        public const string ConversionOutputMissing = "CVT0021";
        public const string EngineResultParseFailed = "CVT0022";
        public const string EtlOutputMissing = "CVT0023";
        public const string PowerBiOutputMissing = "CVT0024";
        public const string EtlPromotionFailed = "CVT0025";
        public const string LegacyModeMissingLanguage = "CVT0026";
        public const string LegacyModeMissingInput = "CVT0027";
        public const string LegacyModeMissingOutput = "CVT0028";
        public const string LegacyModeInvalidLanguage = "CVT0029";
        public const string LegacyModeFlagsRequireLegacyMode = "CVT0030";
        public const string SeldavexOutputMissing = "CVT0031";
        public const string SeldavexPromotionFailed = "CVT0032";
        public const string SeldavexOutputInspectionFailed = "CVT0033";
        public const string EtlUnitHasNoSourcePlatform = "CVT0034";
        public const string EtlSchemaAlignmentFailed = "CVT0035";
        public const string RegistryNotUpdated = "CVT0036";
        public const string NoConvertedSqlWritten = "CVT0037";
        public const string EtlExecutePackageReferenceUnreadable = "CVT0038";
        public const string EtlExecutePackageLinkFailed = "CVT0039";
        public const string DatabaseBindingsNotRestored = "CVT0040";
        public const string DatabaseBindingsNotRead = "CVT0041";
        public const string DatabaseBindingsInvalid = "CVT0042";
        public const string EtlExecutePackageChildAmbiguous = "CVT0043";
        public const string EtlExecutePackageChildHasNoRoot = "CVT0044";
        public const string EtlExecutePackageConnectionUnresolved = "CVT0045";
        public const string EtlPackageFileUnreadable = "CVT0046";
        public const string SsisPartDependencyRebindFailed = "CVT0047";
        public const string FilesNotGenerated = "CVT0048";
    }

    public static class DataDoctor
    {
        private const string Prefix = "DR";
        internal const ErrorCategory Category = ErrorCategory.DataDoctor;

        public const string NoSourceConnectionAvailable = "DR0001";
        public const string SourceConnectionUnreachable = "DR0002";
        public const string TableNotFoundInSource = "DR0003";
        public const string DoctorQueryFailed = "DR0004";
        public const string NoTablesSpecified = "DR0005";
        public const string DoctorChecksHaveFailures = "DR0006";
    }

    public static class DataMigration
    {
        private const string Prefix = "DMG";
        internal const ErrorCategory Category = ErrorCategory.DataMigration;

        public const string ConfigPathRequired = "DMG0001";
        public const string ConfigFileNotFound = "DMG0002";
        public const string ConfigFileInvalidFormat = "DMG0003";
        public const string ComputePoolRequired = "DMG0004";
        public const string WorkflowNotFound = "DMG0005";
        public const string ConfigFileInvalidSchema = "DMG0006";
        public const string ServiceOrchestratorSetupFailed = "DMG0007";
        public const string WarehouseRequired = "DMG0008";
        public const string SetupRequired = "DMG0009";
        public const string NoTablesFoundForConfig = "DMG0010";
        public const string CloudWorkerFailed = "DMG0011";
        public const string ServiceStopFailed = "DMG0012";
        public const string ConfigContainsPlaceholders = "DMG0013";
        public const string ConfigAlreadyExists = "DMG0014";
        public const string SourceConnectionNotFound = "DMG0015";
        public const string UnsupportedSourceAuthMethod = "DMG0016";
        public const string StartWorkerUnsupportedDialect = "DMG0017";
        public const string InvalidStatusFilter = "DMG0018";
        public const string StartOrchestratorStartServiceMutuallyExclusive = "DMG0019";
        public const string ComputePoolSuspended = "DMG0020";
        public const string ServiceResumeFailed = "DMG0021";
        public const string WorkerServiceSetupFailed = "DMG0022";
        public const string WorkerServiceResumeFailed = "DMG0023";
        public const string WorkerServiceStopFailed = "DMG0024";
        public const string WorkflowPauseFailed = "DMG0025";
        public const string WorkflowResumeFailed = "DMG0026";
        public const string WorkflowCancelFailed = "DMG0027";
        public const string LocalWorkerJsonNotSupported = "DMG0030";
        public const string LocalOrchestratorJsonNotSupported = "DMG0031";
        public const string WorkerServiceStatusFailed = "DMG0032";
        public const string OrchestratorServiceStatusFailed = "DMG0033";
        public const string UnsupportedSourceLanguage = "DMG0034";
        public const string WorkerSourceConnectionUnresolvable = "DMG0035";
        public const string WorkerSourceConnectionUnsupportedAuth = "DMG0036";
        public const string WorkerSourceAccessProvisioningFailed = "DMG0037";
        public const string WorkerSetupUnsupportedSource = "DMG0038";
        public const string WorkerConfigFileNotFound = "DMG0039";
        public const string UnboundTargetDatabaseTokens = "DMG0040";
        public const string OrchestratorServiceUpdateFailed = "DMG0041";
        public const string WorkerServiceUpdateFailed = "DMG0042";
        public const string UnboundSourceDatabaseTokens = "DMG0043";
        public const string DevChannelCatalogFetchFailed = "DMG0045";
        public const string DevChannelCatalogInvalid = "DMG0046";
        public const string DevChannelImageDownloadFailed = "DMG0047";
        public const string DevChannelDockerLoadFailed = "DMG0048";
        public const string DevChannelImagePushFailed = "DMG0049";
        public const string DevChannelImageRepositoryContainerCreateFailed = "DMG0050";
        public const string DevChannelImageDigestMismatch = "DMG0051";
        public const string InvalidSyncStrategy = "DMG0052";
        public const string WorkerLocalSignalFailed = "DMG0053";
        public const string ExportDataGcsRequiresBigQuery = "DMG0054";
        public const string ExportDataGcsPrefixRequiresBucket = "DMG0055";
        public const string InvalidExtractionStrategy = "DMG0056";
        public const string ExtractionObjectStoreRequired = "DMG0057";
        public const string InvalidExtractionObjectStore = "DMG0058";
        public const string IcebergRequiresCloudExtractionStrategy = "DMG0059";
        public const string IcebergUnsupportedDialect = "DMG0060";
        public const string IcebergConfigNotOfficial = "DMG0065";
        public const string WorkerBoundToAnotherSource = "DMG0066";
        public const string LocalProcessNotReady = "DMG0067";
        public const string LocalProcessAlreadyRunning = "DMG0068";
        public const string OrchestratorLocalSignalFailed = "DMG0069";
        public const string OrchestratorServiceNotRunning = "DMG0070";
        public const string WorkerServiceNotRunning = "DMG0071";
        public const string SourceTablesWithoutDatabase = "DMG0072";
        public const string EnumeratedSourceTablesWithoutDatabase = "DMG0073";
        public const string CloudDirectWorkerSetupIncomplete = "DMG0074";
        public const string LocalProcessStillRunningAfterStop = "DMG0075";
        public const string PythonEnvironmentInUse = "DMG0076";
        public const string PythonEnvironmentProvisioned = "DMG0077";
        public const string SourcePlatformRequired = "DMG0078";
        public const string SourcePlatformConflict = "DMG0079";
        public const string InvalidSyncOptions = "DMG0080";
        public const string WorkerOrchestratorMissing = "DMG0081";
        public const string IcebergShapeNotValidatedForSource = "DMG0082";
        public const string WorkflowNotRunByLocalOrchestrator = "DMG0083";
    }

    public static class DataValidation
    {
        private const string Prefix = "DVL";
        internal const ErrorCategory Category = ErrorCategory.DataValidation;

        public const string NoTablesFound = "DVL0001";
        public const string ConfigFileNotFound = "DVL0002";
        public const string ConfigFileInvalidFormat = "DVL0003";
        public const string ConfigFileMissingOutputPath = "DVL0004";
        public const string ConfigFileParseError = "DVL0005";
        public const string UnsupportedSourceLanguage = "DVL0006";
        public const string LocalEngineUnsupportedSource = "DVL0007";
        public const string LocalEngineRouteToDea = "DVL0008";
    }

    public static class Extraction
    {
        private const string Prefix = "EXT";
        internal const ErrorCategory Category = ErrorCategory.Extraction;

        public const string SourceLanguageNotSet = "EXT0001";
        public const string InvalidObjectType = "EXT0002";
        public const string UnsupportedSourceLanguage = "EXT0003";
        public const string UnsupportedObjectTypeForPlatform = "EXT0004";
        public const string DatabaseOverrideNotSupported = "EXT0005";
        public const string InteractiveMultiDatabaseNotSupported = "EXT0006";
        public const string EmptyDatabaseList = "EXT0007";
        public const string RegistryUpdateCancelled = "EXT0008";
    }

    public static class FeatureFlags
    {
        private const string Prefix = "FFG";
        internal const ErrorCategory Category = ErrorCategory.FeatureFlags;

        public const string AccountFlagDisabled = "FFG0001";
        public const string ChannelGateDisabled = "FFG0002";
    }

    public static class File
    {
        private const string Prefix = "FDS";
        internal const ErrorCategory Category = ErrorCategory.FileSystem;

        public const string SourceNotFound = "FDS0001";
        public const string DestinationExists = "FDS0002";
        public const string AccessDenied = "FDS0003";
        public const string IoError = "FDS0004";
        public const string CopyFailed = "FDS0005";
        public const string InvalidParameters = "FDS0006";
    }

    public static class Git
    {
        private const string Prefix = "GIT";
        internal const ErrorCategory Category = ErrorCategory.Git;

        public const string WorkspaceNotClean = "GIT0001";
        public const string NotARepository = "GIT0002";
        public const string BranchCheckoutFailed = "GIT0003";
        public const string CommitFailed = "GIT0004";
        public const string MergeFailed = "GIT0005";
        public const string BranchCreationFailed = "GIT0006";
        public const string GitNotInstalled = "GIT0007";
        public const string EnableFailed = "GIT0008";
        public const string DiffToolFailed = "GIT0009";
        public const string DiffToolNotConfigured = "GIT0010";
        public const string BaselineBranchRequiresGitFlow = "GIT0011";
    }

    public static class Internal
    {
        private const string Prefix = "INT";
        internal const ErrorCategory Category = ErrorCategory.Internal;

        public const string FeatureNotImplemented = "INT0001";
        public const string UnexpectedError = "INT0002";
        public const string UnknownOptions = "INT0003";
        public const string NoInternetConnection = "INT0004";
        public const string PermissionDenied = "INT0005";
        public const string WorkingDirectoryNotAvailable = "INT0006";
        public const string InvalidCommandLine = "INT0007";
        public const string UnsupportedGlibcVersion = "INT0008";
        public const string UserDataDirectoryNotResolved = "INT0009";
    }

    public static class Licensing
    {
        private const string Prefix = "LGN";
        internal const ErrorCategory Category = ErrorCategory.Licensing;

        public const string NoActiveLicense = "LGN0001";
        public const string ActivateOfflineLicenseFailed = "LGN0002";
        public const string LicenseFileNotFound = "LGN0003";
        public const string InvalidLicenseFileExtension = "LGN0004";
        public const string LicensePathIsRequired = "LGN0005";
    }

    public static class ObjectSelector
    {
        private const string Prefix = "OBJ";
        internal const ErrorCategory Category = ErrorCategory.ObjectSelector;

        public const string NoObjectsMatchedFilters = "OBJ0001";
        public const string SelectorFileNotFound = "OBJ0002";
    }

    public static class Profile
    {
        private const string Prefix = "PFL";
        internal const ErrorCategory Category = ErrorCategory.Profile;

        public const string NotFound = "PFL0001";
        public const string ParseFailed = "PFL0002";
        public const string SaveFailed = "PFL0003";
        public const string AlreadyExists = "PFL0004";
        public const string MissingConnection = "PFL0006";
        public const string MissingRequiredField = "PFL0008";
        public const string ProfilesFileNotFound = "PFL0009";
        public const string ConflictingConnectionFlags = "PFL0010";
        public const string ConflictingBindingsFlags = "PFL0011";
        public const string BindingsFileNotFound = "PFL0012";
        public const string ConflictingSourceConnectionFlags = "PFL0013";
    }

    public static class Project
    {
        private const string Prefix = "PRJ";
        internal const ErrorCategory Category = ErrorCategory.Project;

        public const string DirectoryNotEmpty = "PRJ0001";
        public const string CreationFailed = "PRJ0002";
        public const string ProjectFileNotFound = "PRJ0003";
        public const string InvalidStructure = "PRJ0004";
        public const string ConfigInvalid = "PRJ0005";
        public const string EmptyProjectName = "PRJ0006";
        public const string InvalidProjectName = "PRJ0007";
        public const string EmptySourceLanguage = "PRJ0008";
        public const string InvalidSourceLanguage = "PRJ0009";
        public const string DirectoryDoesNotExist = "PRJ0010";
        public const string LoadFailed = "PRJ0011";
        public const string SaveFailed = "PRJ0012";
        public const string ProjectRootNotFound = "PRJ0013";
        public const string PathNotUnderProjectRoot = "PRJ0014";
        public const string PathIsNotADirectory = "PRJ0015";
        public const string SpecificationFileNotFound = "PRJ0016";
        public const string SpecificationFileInvalid = "PRJ0017";
        public const string CodeAlreadySplitRequiresNewProjectStructure = "PRJ0018";
        public const string InvalidProjectType = "PRJ0019";
        public const string WhereOnlyForFullMigration = "PRJ0020";
        public const string SelectorOnlyForCodeConversionOnly = "PRJ0021";
        public const string DefaultsSetRequiresAtLeastOneOption = "PRJ0022";
        public const string DoctorChecksFailed = "PRJ0023";
        public const string InstallDoctorChecksFailed = "PRJ0028";
        public const string SelectorOnlyForCodeUnitRegistry = "PRJ0024";
        public const string WhereOnlyForCodeUnitRegistry = "PRJ0025";
        public const string ConflictingFilterOptions = "PRJ0026";
        public const string InputCodeNotSupported = "PRJ0027";
    }

    public static class Reports
    {
        private const string Prefix = "RPT";
        internal const ErrorCategory Category = ErrorCategory.Reports;

        public const string ConvertedDirectoryNotFound = "RPT0001";
        public const string ReportNotFound = "RPT0002";
        public const string ReportReadFailed = "RPT0003";
        public const string LogWriteFailed = "RPT0004";
        public const string ReportWriteFailed = "RPT0005";
    }

    public static class Sandbox
    {
        private const string Prefix = "SBX";
        internal const ErrorCategory Category = ErrorCategory.Infrastructure;

        public const string InvalidArgument = "SBX0001";
        public const string NotFound = "SBX0002";
        public const string NotOwned = "SBX0003";
        public const string ActiveBridgeJobs = "SBX0004";
        public const string SnowflakeFailed = "SBX0005";
        public const string DeleteNeedsForce = "SBX0006";
        public const string SecretEnvironmentVariableInvalid = "SBX0007";
        public const string BridgeAbsent = "SBX0008";
    }

    public static class Settings
    {
        private const string Prefix = "SET";
        internal const ErrorCategory Category = ErrorCategory.Settings;

        public const string UnknownKey = "SET0001";
        public const string InvalidPairSyntax = "SET0002";
        public const string InvalidBoolean = "SET0003";
        public const string UnknownChannel = "SET0004";
        public const string SettingsFileWriteFailed = "SET0005";
        public const string FileParseFailed = "SET0006";
        public const string DuplicateKeyInBatch = "SET0007";
        public const string MissingArguments = "SET0008";
    }

    public static class SnowflakeAuthentication
    {
        private const string Prefix = "SFA";
        internal const ErrorCategory Category = ErrorCategory.SnowflakeAuthentication;

        public const string NoCredentialsFound = "SFA0001";
        public const string TestCredentialsFailed = "SFA0002";
        public const string NoDefaultConnectionSelected = "SFA0003";
        public const string AccountRequired = "SFA0004";
    }

    public static class Testbed
    {
        private const string Prefix = "TBD";
        internal const ErrorCategory Category = ErrorCategory.Testbed;

        public const string NotImplemented = "TBD0001";
        public const string StateFileNotFound = "TBD0002";
        public const string StateMagicMismatch = "TBD0003";
        public const string StateVersionMismatch = "TBD0004";
        public const string StateCorrupt = "TBD0005";
        public const string StateIoFailed = "TBD0006";
        public const string ArtifactsPathNotFound = "TBD0007";
        public const string ObjectArtifactNotFound = "TBD0008";
        public const string ArtifactMalformed = "TBD0009";
        public const string AmbiguousObject = "TBD0010";
        public const string MiningSpecAssemblyFailed = "TBD0011";
        public const string EnrichmentRejected = "TBD0014";
        public const string EnrichmentCycle = "TBD0015";
        public const string ObjectNotInState = "TBD0017";
        public const string ArtifactsPathUnresolved = "TBD0018";
        public const string LoadSourceFailed = "TBD0020";
        public const string LoadSnowflakeMigrationFailed = "TBD0021";
        public const string LoadOutputMalformed = "TBD0022";
        public const string LoadSnowflakeDatabaseNotConfigured = "TBD0024";
        public const string LoadSnowflakeConnectionNotConfigured = "TBD0025";
        public const string LoadWhereMatchedNoTables = "TBD0026";
        public const string IncrementalCoverageGap = "TBD0027";
        public const string GenerateWhereMatchedNoTables = "TBD0028";
        public const string LoadSetupFailed = "TBD0029";
        public const string LockTimedOut = "TBD0030";
        public const string LoadSourceOdbcUnavailable = "TBD0031";
        public const string LoadSourceCheckFailed = "TBD0032";
        public const string LoadSourceCheckCouldNotRun = "TBD0033";
        public const string LoadCheckSourceIncompatibleOptions = "TBD0034";
    }

    public static class Testing
    {
        private const string Prefix = "TST";
        internal const ErrorCategory Category = ErrorCategory.Testing;

        public const string SeedFailed = "TST0002";
        public const string UnsupportedSourceLanguage = "TST0003";
        public const string DoctorChecksFailed = "TST0004";
        public const string InvalidBindingsArgs = "TST0005";
        public const string LineageFailed = "TST0006";
        public const string TestConfigPatchFailed = "TST0007";
        public const string EtlPlatformNotDetermined = "TST0008";
        public const string CoverageReportFailed = "TST0009";
        public const string CoverageReportWriteFailed = "TST0010";
        public const string CoverageInventoryEmpty = "TST0011";
        public const string SourceBindingsMissing = "TST0012";
        public const string InvalidEtlTarget = "TST0013";
        public const string LineageAutoGenerationFailed = "TST0014";
        public const string EtlConnectionNotApplicable = "TST0015";
        public const string DeployRequiresSourceExecution = "TST0016";
        public const string InvalidOnlyCases = "TST0017";
        public const string ConflictingExecutionLogFlags = "TST0018";
        public const string SchemaOnlyConflictingFlags = "TST0019";
        public const string TestConfigReadFailed = "TST0020";
        public const string IsolationRecoveryNeedsTimeTravel = "TST0021";
        public const string IsolationDoctorFailed = "TST0022";
        public const string InvalidIsolationRecovery = "TST0023";
    }

    public static class TomlService
    {
        private const string Prefix = "TML";
        internal const ErrorCategory Category = ErrorCategory.Configuration;

        public const string FileNotFound = "TML0001";
        public const string ReadError = "TML0002";
        public const string WriteError = "TML0003";
        public const string InvalidPath = "TML0004";
        public const string ParseError = "TML0005";
        public const string InvalidModelType = "TML0006";
    }

    public static class Update
    {
        private const string Prefix = "UPD";
        internal const ErrorCategory Category = ErrorCategory.Update;

        public const string NotUserLocal = "UPD0001";
        public const string ServerNotConfigured = "UPD0002";
        public const string MetadataFetchFailed = "UPD0003";
        public const string DownloadFailed = "UPD0004";
        public const string ChecksumFailed = "UPD0005";
        public const string ExtractionFailed = "UPD0006";
        public const string PreflightFailed = "UPD0007";
        public const string InvalidVersionFormat = "UPD0008";
        public const string VersionNotFound = "UPD0009";
        public const string SymlinkUpdateFailed = "UPD0010";
        public const string VersionRemoveFailed = "UPD0011";
        public const string SystemLevelRemoveNotSupported = "UPD0012";
        public const string CannotRemoveActiveVersion = "UPD0013";
        public const string VersionNotFoundLocally = "UPD0014";
        public const string VersionIndexUnavailable = "UPD0015";
        public const string RemoteCatalogUnavailable = "UPD0016";
        public const string IncompatibleOptions = "UPD0017";
        public const string DownloadTimedOut = "UPD0018";
    }

    public static class YamlReader
    {
        private const string Prefix = "YRD";
        internal const ErrorCategory Category = ErrorCategory.YamlReader;

        public const string ReadFailed = "YRD0001";
    }

    public static class YamlWriter
    {
        private const string Prefix = "YWT";
        internal const ErrorCategory Category = ErrorCategory.YamlWriter;

        public const string WriteFailed = "YWT0001";
    }

    #endregion
}
