/*
 * Holds the well-known directory and file names of a project, mostly kept under the .scai marker
 * directory, plus helpers that join them onto a given project root. Fields built with Path.Combine
 * use the host separator, so they read "\" on Windows and "/" elsewhere; the *DisplayPath
 * constants always use "/". GetCandidateBasePaths walks up from a start directory to find a
 * project root, and GetCurrentProjectPaths gathers the standard absolute folders of a loaded
 * project into one CurrentProjectPaths value.
 */
using System.Collections.Generic;
using System.IO;

namespace Snowflake.SnowConvert.Jobs.Services.Project;

/// <summary>
/// Central registry for all well-known SnowConvert project paths.
/// Update this class when adding new CLI commands that emit files.
/// </summary>
public static class ProjectPaths
{
    // Root marker directory
    public const string SnowCtRoot = ".scai";

    // ---- Directories (project-root relative) ----
    public static readonly string Config = Path.Combine(SnowCtRoot, "config");
    /// <summary>
    /// Bare folder name, unlike Config, which is already joined under .scai.
    /// </summary>
    public const string ConfigDir = "config";
    public static readonly string State = Path.Combine(SnowCtRoot, "state");
    public static readonly string Versions = Path.Combine(SnowCtRoot, "versions");
    public static readonly string UseCases = Path.Combine(SnowCtRoot, "use-cases");
    public static readonly string Filters = Path.Combine(SnowCtRoot, "filters");
    public static readonly string ConversionContext = Path.Combine(SnowCtRoot, "conversion-context");
    public static readonly string Bindings = Path.Combine(SnowCtRoot, "bindings");
    public static readonly string Testbed = Path.Combine(SnowCtRoot, "testbed");
    public static readonly string ConversionReports = Path.Combine(SnowCtRoot, "reports");
    public const string Artifacts = "artifacts";
    /// <summary>
    /// Both resolve under "artifacts"; the Processed variant spells out the same "_Processed" text
    /// as ProcessedSuffix.
    /// </summary>
    public static readonly string ArtifactsSourceRaw = Path.Combine(Artifacts, "source_raw");
    public static readonly string ArtifactsSourceRawProcessed = Path.Combine(Artifacts, "source_raw_Processed");
    public const string SourceRaw = "source_raw";
    public const string Settings = "settings";
    public const string Source = "source";
    public const string SourceBackup = "source_bkp";
    /// <summary>
    /// Combines Source, Bi and PowerBiSource into "source/BI/PowerBI" on POSIX. Those are const
    /// members declared lower down, which is fine because const values do not depend on
    /// initialization order.
    /// </summary>
    public static readonly string SourcePowerBi = Path.Combine(Source, Bi, PowerBiSource);
    public static readonly string ArtifactsPowerBi = Path.Combine(Artifacts, Bi, PowerBiSource);
    public const string Registry = "registry";
    public const string RegistryBackup = "registry_bkp";
    public const string SourceEtl = "_etl";
    public const string SourceEtlAiFirst = "_etl_aifirst";
    public const string Snowflake = "snowflake";
    public const string Logs = "logs";
    public const string ReportsRoot = "reports";
    public const string Assessment = "assessment";
    public const string LegacyValidation = "legacy-validation";
    public const string AssessmentEtl = "etl";
    public const string PowerBi = "powerbi";
    public const string Bi = "BI";
    public const string PowerBiSource = "PowerBI";
    public const string PowerBiExtracted = "extracted";
    public const string PowerBiWork = ".work";
    public const string PowerBiExtractionArtifactFileName = "extraction.json";
    public const string PowerBiEnrichmentResultFileName = "enrichment.json";
    public const string DataValidation = "data-validation";
    public const string DataMigration = "data-migration";
    /// <summary>
    /// Aliases with the same string value as DataMigration and DataValidation, so both names point
    /// at one folder.
    /// </summary>
    public const string CloudDataMigration = DataMigration;
    public const string CloudDataValidation = DataValidation;

    // ---- Wire-format directory names ----
    public const string SourceProcessed = "source_Processed";
    /// <summary>
    /// Suffixes appended to a source folder name, e.g. Source + ProcessedSuffix gives
    /// "source_Processed", the value of SourceProcessed.
    /// </summary>
    public const string ProcessedSuffix = "_Processed";
    public const string ProcessedSsisSuffix = "_Processed_SSIS";
    public const string ProcessedInfPcSuffix = "_Processed_InfPc";
    public const string ProcessedDataStageSuffix = "_Processed_Dsx";
    public const string Lineage = "lineage";
    public const string CurLineageReportFileName = "cur_lineage.json";
    /// <summary>
    /// Only the start of a file name; each file name is completed where the file is written.
    /// </summary>
    public const string AntiPatternsFilePrefix = "anti-patterns-";
    public const string EffortEstimatesFilePrefix = "effort-estimates-";
    public const string WorkloadInsightsFilePrefix = "workload-insights-";
    public const string DataLineageFileName = "data-lineage.json";
    public const string Converted = "converted";
    /// <summary>
    /// Capitalized, so on case-sensitive file systems Reports is a different directory from
    /// ReportsRoot ("reports"); both appear in SnowConvertReportSearchPaths.
    /// </summary>
    public const string Output = "Output";
    public const string Reports = "Reports";
    // Subdirectory under the conversion reports directory that holds the arrange reports.
    public const string ArrangeReports = "ArrangeReports";
    public const string SnowConvert = "SnowConvert";
    public const string ConversionReportsArchiveFileName = "conversion-reports.zip";
    public const string ConversionSummaryFilePrefix = "ConversionSummary.";
    public const string ConversionSummaryFileSuffix = ".txt";
    /// <summary>
    /// Lives under .scai in every engine-output getter below, e.g.
    /// "&lt;root&gt;/.scai/.snowconvert/ETL".
    /// </summary>
    public const string EngineOutput = ".snowconvert";
    public const string EtlReplatformOutputFolder = "ETL";
    public const string PowerBiRepointingOutputFolder = "power_bi_repointing";
    public const string SeldavexRepointingOutputFolder = "seldavexResults";
    public const string RepointingOutputFolder = "repointing_output";

    // ---- Files (project-root relative) ----
    public const string ConfigDisplayPath = ".scai/config";
    /// <summary>
    /// Static readonly initializers run in textual order, so Config must stay declared above every
    /// field that combines it. For example, ProjectYaml becomes ".scai/config/project.yml" on
    /// POSIX. This is the marker file checked by GetCandidateBasePaths and by
    /// ProjectPathUtils.FindProjectRoot.
    /// </summary>
    public static readonly string ProjectYaml = Path.Combine(Config, "project.yml");
    public static readonly string ProjectLocalYaml = Path.Combine(Config, "project.local.yml");
    public static readonly string PluginLocalYaml = Path.Combine(Config, "plugin.local.yml");
    public static readonly string ProfilesLocalYaml = Path.Combine(Config, "profiles.local.yaml");
    private const string DataMigrationConfigFileName = "data-migration-config.yaml";
    private const string DataValidationConfigFileName = "data-validation-config.yaml";
    private const string CodeConversionConfigFileName = "code-conversion-config.yaml";
    /// <summary>
    /// Built by const interpolation, so the separator is "/" on every OS, e.g.
    /// ".scai/config/data-migration-config.yaml", suitable for user-facing messages.
    /// </summary>
    public const string DataMigrationConfigDisplayPath = $"{ConfigDisplayPath}/{DataMigrationConfigFileName}";
    public const string DataValidationConfigDisplayPath = $"{ConfigDisplayPath}/{DataValidationConfigFileName}";
    public const string CodeConversionConfigDisplayPath = $"{ConfigDisplayPath}/{CodeConversionConfigFileName}";
    public static readonly string DataMigrationConfigYaml = Path.Combine(Config, DataMigrationConfigFileName);
    public static readonly string DataValidationConfigYaml = Path.Combine(Config, DataValidationConfigFileName);
    public static readonly string CodeConversionConfigYaml = Path.Combine(Config, CodeConversionConfigFileName);
    private const string TestConfigFileName = "test_config.yaml";
    /// <summary>
    /// TestConfigYaml and TestConfigDisplayPath hold equal values, because the literal "settings"
    /// equals Settings. LegacyTestConfigYaml names the same file directly under "settings" at the
    /// project root, outside .scai.
    /// </summary>
    public static readonly string TestConfigYaml = Path.Combine(SnowCtRoot, "settings", TestConfigFileName);
    public static readonly string TestConfigDisplayPath = Path.Combine(SnowCtRoot, Settings, TestConfigFileName);
    public static readonly string LegacyTestConfigYaml = Path.Combine(Settings, TestConfigFileName);
    public static readonly string ManifestCache = Path.Combine(SnowCtRoot, "manifest-cache.yml");
    /// <summary>
    /// Project-root-relative "settings/selectors", not under .scai.
    /// </summary>
    public static readonly string Selectors = Path.Combine(Settings, "selectors");

    // ---- State directories ----
    public static readonly string StateObjects = Path.Combine(SnowCtRoot, "state", "objects");
    /// <summary>
    /// Repeats the literal "state" instead of using State; the resulting path is identical.
    /// </summary>
    public static readonly string StateScripts = Path.Combine(SnowCtRoot, "state", "scripts");
    public static readonly string StateSemantic = Path.Combine(SnowCtRoot, "state", "semantic");

    // ---- Git ----
    public const string GitIgnore = ".gitignore";

    /// <summary>
    /// Maximum number of parent directory levels to search when locating a project root.
    /// </summary>
    public const int MaxParentSearchDepth = 3;

    /// <summary>
    /// Names that are tolerated by <c>scai init</c> (not considered user data).
    /// Comparison is case-insensitive.
    /// </summary>
    public static readonly HashSet<string> IgnoredNames = new(System.StringComparer.OrdinalIgnoreCase)
    {
        "snow-convert-ai-jobs.log",
        ".DS_Store",
        "Thumbs.db",
        "desktop.ini"
    };

    /// <summary>
    /// Returns true if the given top-level directory name is tolerated without blocking <c>scai init</c>.
    /// </summary>
    public static bool IsTolerableAtInit(string name) =>
        IgnoredNames.Contains(name) ||
        string.Equals(name, SnowCtRoot, System.StringComparison.Ordinal);

    /// <summary>
    /// Yields candidate base paths for the given start path, walking up to <paramref name="maxDepth"/> parent directories.
    /// Enumeration stops after the first base that contains a <c>.scai/config/project.yml</c> file.
    /// </summary>
    public static IEnumerable<string> GetCandidateBasePaths(string startPath, int maxDepth = MaxParentSearchDepth)
    {
        // Case-insensitive set, so a directory reached twice under differently cased spellings is
        // yielded once.
        var visited = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
        var current = startPath;
        // depth runs from 0 to maxDepth inclusive, so at most maxDepth + 1 candidates are
        // produced. For start "/a/b/c" with the default 3, the walk visits "/a/b/c", "/a/b", "/a",
        // "/" unless a project.yml stops it earlier. A null or empty start yields nothing.
        for (var depth = 0; !string.IsNullOrEmpty(current) && depth <= maxDepth; depth++)
        {
            // A repeated directory is skipped for output only; the marker check and the climb
            // still run.
            if (visited.Add(current))
            {
                yield return current;
            }

            // Checked after the yield, so the directory that holds project.yml is itself returned
            // as the last candidate before enumeration ends.
            if (System.IO.File.Exists(System.IO.Path.Combine(current, ProjectYaml)))
            {
                yield break;
            }

            // Returns null at a filesystem root, which ends the loop. Every candidate after the
            // first is a full path even if startPath was relative.
            current = System.IO.Directory.GetParent(current)?.FullName;
        }
    }

    /// <summary>
    /// Nested under the conversion reports folder, giving
    /// "&lt;root&gt;/.scai/reports/ArrangeReports".
    /// </summary>
    public static string GetArrangeReportsPath(string projectRoot) =>
        Path.Combine(GetConversionReportsPath(projectRoot), ArrangeReports);

    /// <summary>
    /// Resolves under .scai ("&lt;root&gt;/.scai/reports"), unlike GetConversionSummaryDirectory,
    /// which uses the top-level "reports".
    /// </summary>
    public static string GetConversionReportsPath(string projectRoot) =>
        Path.Combine(projectRoot, ConversionReports);

    public static string GetConversionReportsArchivePath(string projectRoot) =>
        Path.Combine(GetConversionReportsPath(projectRoot), ConversionReportsArchiveFileName);

    public static string GetConversionSummaryDirectory(string projectRoot) =>
        Path.Combine(projectRoot, ReportsRoot);

    /// <summary>
    /// The timestamp is inserted verbatim between prefix and suffix, e.g. "run1" gives
    /// "&lt;root&gt;/reports/ConversionSummary.run1.txt"; it is not sanitized here.
    /// </summary>
    public static string GetConversionSummaryPath(string projectRoot, string timestamp) =>
        Path.Combine(GetConversionSummaryDirectory(projectRoot), ConversionSummaryFilePrefix + timestamp + ConversionSummaryFileSuffix);

    public static string GetEtlReplatformOutputPath(string projectRoot) =>
        Path.Combine(projectRoot, SnowCtRoot, EngineOutput, EtlReplatformOutputFolder);

    public static string GetEtlAssessmentDirectory(string projectRoot) =>
        Path.Combine(projectRoot, Artifacts, Assessment, AssessmentEtl);

    /// <summary>
    /// These three getters return the same "&lt;root&gt;/artifacts/assessment" directory; their
    /// files are told apart by the AntiPatterns, EffortEstimates and WorkloadInsights prefixes.
    /// </summary>
    public static string GetAntiPatternsAssessmentDirectory(string projectRoot) =>
        Path.Combine(projectRoot, Artifacts, Assessment);

    public static string GetEffortEstimatesAssessmentDirectory(string projectRoot) =>
        Path.Combine(projectRoot, Artifacts, Assessment);

    public static string GetWorkloadInsightsAssessmentDirectory(string projectRoot) =>
        Path.Combine(projectRoot, Artifacts, Assessment);

    public static string GetDataLineageAssessmentPath(string projectRoot) =>
        Path.Combine(projectRoot, Artifacts, Assessment, DataLineageFileName);

    /// <summary>
    /// Returns "source/BI/PowerBI/" on every OS by replacing the host separator. The trailing "/"
    /// lets prefix checks match only that folder, so "source/BI/PowerBIx" does not match.
    /// </summary>
    public static string GetPowerBiSourceRelativePrefix() =>
        SourcePowerBi.Replace(Path.DirectorySeparatorChar, '/') + "/";

    /// <summary>
    /// Same result as Path.Combine(projectRoot, SourcePowerBi).
    /// </summary>
    public static string GetPowerBiSourceDirectory(string projectRoot) =>
        Path.Combine(projectRoot, Source, Bi, PowerBiSource);

    public static string GetPowerBiExtractionDirectory(string projectRoot) =>
        Path.Combine(projectRoot, Artifacts, Assessment, PowerBi, PowerBiExtracted);

    /// <summary>
    /// Scratch folder ".work" beside "extracted" under artifacts/assessment/powerbi.
    /// </summary>
    public static string GetPowerBiWorkingDirectory(string projectRoot) =>
        Path.Combine(projectRoot, Artifacts, Assessment, PowerBi, PowerBiWork);

    public static string GetPowerBiExtractionArtifactPath(string projectRoot) =>
        Path.Combine(projectRoot, Artifacts, Assessment, PowerBi, PowerBiExtractionArtifactFileName);

    public static string GetPowerBiEnrichmentResultPath(string projectRoot) =>
        Path.Combine(projectRoot, Artifacts, Assessment, PowerBi, PowerBiEnrichmentResultFileName);

    public static string GetPowerBiRepointingOutputPath(string projectRoot) =>
        Path.Combine(projectRoot, SnowCtRoot, EngineOutput, PowerBiRepointingOutputFolder);

    /// <summary>
    /// Engine-side location under .scai/.snowconvert; GetSeldavexRepointingOutputPath below returns
    /// the artifacts copy.
    /// </summary>
    public static string GetSeldavexRepointingEngineOutputPath(string projectRoot) =>
        Path.Combine(projectRoot, SnowCtRoot, EngineOutput, SeldavexRepointingOutputFolder);

    /// <summary>
    /// Artifacts copy of the Seldavex output, separate from the engine output path under
    /// .scai/.snowconvert.
    /// </summary>
    public static string GetSeldavexRepointingOutputPath(string projectRoot) =>
        Path.Combine(projectRoot, Artifacts, RepointingOutputFolder, SeldavexRepointingOutputFolder);

    /// <summary>
    /// Under the top-level "reports" folder, giving
    /// "&lt;root&gt;/reports/lineage/cur_lineage.json".
    /// </summary>
    public static string GetEtlLineageReportPath(string projectRoot) =>
        Path.Combine(projectRoot, ReportsRoot, Lineage, CurLineageReportFileName);

    /// <summary>
    /// Gives "&lt;root&gt;/.scai/registry", inside the marker directory rather than at the project
    /// root.
    /// </summary>
    public static string GetEtlRegistryDir(string projectRoot) =>
        Path.Combine(projectRoot, SnowCtRoot, Registry);

    /// <summary>
    /// Subdirectories that <c>scai init</c> creates if missing.
    /// </summary>
    public static readonly string[] InitialDirectories =
    {
        Config,
        Artifacts,
        Source,
        Snowflake,
    };

    /// <summary>
    /// Known directory paths holding the SnowConvert report, in priority order.
    /// Each path is project-root–relative.
    /// Search in the order written: <see cref="SnowCtRoot"/>/<see cref="ConversionReports"/>/<see cref="SnowConvert"/>
    /// first, then <see cref="ReportsRoot"/>/<see cref="SnowConvert"/>, then <see cref="Reports"/>/<see cref="SnowConvert"/>.
    /// </summary>
    public static readonly string[] SnowConvertReportSearchPaths =
    {
        Path.Combine(ConversionReports, SnowConvert),
        Path.Combine(ReportsRoot, SnowConvert),
        Path.Combine(Reports, SnowConvert),
    };

    /// <summary>
    /// Returns all path-related properties needed for a loaded project, rooted at a given projectRoot.
    /// </summary>
    public static CurrentProjectPaths GetCurrentProjectPaths(string projectRoot)
    {
        var artifactsFolderPath = Path.Combine(projectRoot, Artifacts);
        var snowflakeFolderPath = Path.Combine(projectRoot, Snowflake);
        // Arguments are positional, so their order must match the CurrentProjectPaths constructor.
        // projectRoot is passed in both the first and the fourth position.
        return new CurrentProjectPaths(
            projectRoot,
            Path.Combine(projectRoot, Source),
            snowflakeFolderPath,
            projectRoot,
            artifactsFolderPath,
            Path.Combine(projectRoot, ArtifactsSourceRaw),
            Path.Combine(projectRoot, ArtifactsSourceRawProcessed),
            Path.Combine(projectRoot, ReportsRoot),
            Path.Combine(projectRoot, Logs),
            Path.Combine(projectRoot, SnowCtRoot, EngineOutput),
            Path.Combine(projectRoot, Source, SourceEtl),
            Path.Combine(projectRoot, TestConfigYaml),
            Path.Combine(projectRoot, SourcePowerBi),
            Path.Combine(projectRoot, ArtifactsPowerBi)
        );
    }
}
