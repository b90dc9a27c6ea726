/*
 * Builds the key/value session dictionary that processing tasks read, and returns it together with
 * the WHERE-filtered source file set and the ETL and Seldavex workspace list paths. Build resolves
 * the list files first and regenerates only the ETL one. It then evaluates the registry filter,
 * fills the general entries and appends a few language-specific values. Several steps change the
 * disk: input.wsp is written or deleted, etl_input.etlwsp is rebuilt, and on resume the output
 * repository folder is deleted and refilled from a checkpoint. Every setting comes from
 * executionParameters, looked up by parameter name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using static Miberia.Common.Tasks.Workspace;
using Miberia.Common.Utils.Progress;
using Miberia.Snow.Common;
using Miberia.Snow.Configuration;
using Miberia.Snow.Constants;
using Miberia.Snow.ConversionTool.Tasks.Builders;
using Miberia.T12Data;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.SeldavexRepointing.WorkspaceSetup;
using Snowflake.SnowConvert.EtlToDbt.WorkspaceSetup;

using System.Text;

namespace Miberia.Snow.ConversionTool.Tasks.Builders;

/// <summary>
/// Constructs the session data dictionary used by processing tasks.
/// Encapsulates all path resolution, workspace setup, and item metadata creation.
/// </summary>
internal sealed class SessionDataBuilder
{
    /// <summary>
    /// Holds every path, flag and named parameter this builder reads; the other fields go into the
    /// dictionary as values.
    /// </summary>
    private readonly WorkerExecutionParameters executionParameters;
    private readonly SnowConfiguration snowConfiguration;
    private readonly Miberia.Snow.Common.SourceLanguage sourceLanguage;
    private readonly ICodeModelWriter codeModelWriter;
    private readonly Miberia.Snow.Assessment.SnowExecutionResult snowExecutionResult;
    /// <summary>
    /// Each log call below uses the null-conditional operator, so a null logger just skips the
    /// warning.
    /// </summary>
    private readonly LoggerAdapter customLogger;

    /// <summary>
    /// Maximum symlink hops followed while resolving the repository mount; bounds traversal against a cyclic link chain.
    /// </summary>
    private const int MaxLinkHops = 40;

    /// <summary>
    /// Only stores the references; nothing is read or touched on disk until Build runs.
    /// </summary>
    public SessionDataBuilder(
        WorkerExecutionParameters executionParameters,
        SnowConfiguration snowConfiguration,
        Miberia.Snow.Common.SourceLanguage sourceLanguage,
        ICodeModelWriter codeModelWriter,
        Miberia.Snow.Assessment.SnowExecutionResult snowExecutionResult,
        LoggerAdapter customLogger)
    {
        this.executionParameters = executionParameters;
        this.snowConfiguration = snowConfiguration;
        this.sourceLanguage = sourceLanguage;
        this.codeModelWriter = codeModelWriter;
        this.snowExecutionResult = snowExecutionResult;
        this.customLogger = customLogger;
    }

    /// <summary>
    /// Builds the complete session data dictionary with all paths and metadata needed by processing tasks.
    /// </summary>
    public (Dictionary<string, object> sessionData,
            HashSet<string> whereFilteredPaths,
            string replatformPath,
            string seldavexPath) Build(
        SingleProgressDescriptor parsingProgressDescriptor,
        SingleProgressDescriptor processingProgressDescriptor,
        SingleProgressDescriptor writeResultsProgressDescriptor,
        ExecutionMetadata executionMetadata)
    {
        // Only the ETL file list is regenerated here; the Seldavex list is read as it already
        // stands. This must run before PopulateGeneralContextData, which reads the regenerated ETL
        // list through GetItemMetadata.
        var replatformPath = GetEtlReplatformPathIfExists(resetWspFileIfExits: true);
        // With reset false the Seldavex list is neither deleted nor rebuilt; only its full path is
        // computed, or null when the parameter is empty or the folder is missing.
        var seldavexPath = GetSeldavexPathIfExists(resetWspFileIfExits: false);
        // Null means no filter applies, while an empty set means a filter ran and matched no
        // files.
        var whereFilteredPaths = ComputeWhereFilteredPaths();

        var result = PopulateGeneralContextData(parsingProgressDescriptor, processingProgressDescriptor,
            writeResultsProgressDescriptor, executionMetadata, replatformPath, seldavexPath);
        // All three populators run whatever the source language, and they use Add, so their keys
        // must not already exist in the general dictionary or Add throws ArgumentException.
        PopulateT12ContextData(ref result);
        PopulateOraContextData(ref result);
        PopulateTSqlContextData(ref result);

        return (result, whereFilteredPaths, replatformPath, seldavexPath);
    }

    private Dictionary<string, object> PopulateGeneralContextData(
        SingleProgressDescriptor parsingProgressDescriptor,
        SingleProgressDescriptor processingProgressDescriptor,
        SingleProgressDescriptor writeResultsProgressDescriptor,
        ExecutionMetadata executionMetadata,
        string replatformPath,
        string seldavexPath)
    {
        // Runs before the dictionary exists because it writes or deletes input.wsp, and the
        // returned path feeds nearly every task input below.
        var workspacePath = CreateWorkspace();
        // ConversionBeginTask sees the ETL and Seldavex workspaces as well. Every other general
        // task gets only the main workspace.
        var allWorkspaces = string.IsNullOrWhiteSpace(replatformPath)
            ? new[] { workspacePath }
            : new[] { workspacePath, replatformPath };

        // This branch uses the raw parameter folder rather than seldavexPath. For example, with
        // ETL and Seldavex both set, ConversionBeginTask gets three lists: input.wsp,
        // etl_input.etlwsp and input.tblwsp.
        if (!string.IsNullOrWhiteSpace(executionParameters.GetAdditionalParameter("SeldavexRepointing", "")))
        {
            allWorkspaces = allWorkspaces
                .Concat(new[] { Path.Combine(executionParameters.GetAdditionalParameter("SeldavexRepointing", ""), "input.tblwsp") })
                .ToArray();
        }
        
        var itemMetadata = GetItemMetadata(replatformPath, seldavexPath);

        // Keys ending in .Input give each task its workspace lists; the rest are shared values.
        // inputPath loses a trailing separator, so a folder ending in a separator becomes the bare
        // folder name. SessionTimestamp falls back to local time in yyyyMMdd.HHmmss form.
        // SymbolTableProvider and UntrackableAstManager start as null. Building the dictionary
        // also calls RepositoryDirectory, which may delete and copy folders.
        var result = new Dictionary<string, object>
        {
            { "ConversionBeginTask.Input", allWorkspaces },
            { "ConversionEndTask.Input", new[] { workspacePath } },
            { "DynamicSqlAnalysisTask.Input", new[] { workspacePath } },
            { "SymbolTableFillingTask.Input", new[] { workspacePath } },
            { "SymbolTableFillingSecondTask.Input", new[] { workspacePath } },
            { "TransformationsTask.Input", new[] { workspacePath } },
            { "TargetSymbolPartialFillingTask.Input", new[] { workspacePath } },
            { "TargetSymbolFullFillingTask.Input", new[] { workspacePath } },
            { "SqlLineage.Input", new[] { workspacePath } },
            { "LineageRepositoryCheckpointTask.Input", new[] { workspacePath } },
            { "PreProcessTask.Input", new[] { workspacePath } },
            { "PreConversionAssessmentTask.Input", new[] { workspacePath } },
            { "inputPath", executionParameters.InputPath.TrimEnd(Path.DirectorySeparatorChar) },
            { "isInputDirectory", executionParameters.GetAdditionalFlagParameter("IsInputDirectory", false) },
            { "outputPath", executionParameters.OutputPath },
            { "reportPath", executionParameters.ReportsPath },
            { "CustomDatabaseName", executionParameters.GetAdditionalParameter("Database", "") },
            { "initialTime", new System.DateTime(System.DateTime.Now.Ticks) },
            { "SessionTimestamp", executionMetadata?.ExecutionStartTimestamp ?? System.DateTime.Now.ToString("yyyyMMdd.HHmmss") },
            { "ExecutionModeValue", executionParameters.ExecutionMode },
            { "snowConfiguration", snowConfiguration },
            { "sourceLanguage", sourceLanguage },
            { "ItemMetadata", itemMetadata },
            { "DashboardMode", executionParameters.GetAdditionalFlagParameter("DashboardMode", false) },
            { "codeModelWriter", codeModelWriter },
            { "snowExecutionResult", snowExecutionResult },
            { "parsingProgressDescriptor", parsingProgressDescriptor },
            { "processingProgressDescriptor", processingProgressDescriptor },
            { "writeResultsProgressDescriptor", writeResultsProgressDescriptor },
            { "RepositoryDirectory", RepositoryDirectory() },
            { "SnowScript", ConversionParameterHelpers.GetTargetLanguage(executionParameters.GetAdditionalParameter("PLTargetLanguage", "")) == TargetLanguages.SnowScript },
            { "ScriptsToSnow", executionParameters.GetAdditionalFlagParameter("ScriptsToSnow", false) },
            { "SymbolTableProvider", null },
            { "UntrackableAstManager", null }
        };

        if (!string.IsNullOrWhiteSpace(executionParameters.GetAdditionalParameter("InputRepointing", "")))
        {
            // The three repointing sources overwrite one another in this order, so when several
            // are set the later one wins: Dbt beats Seldavex, which beats InputRepointing.
            result["RepointingTask.Input"] = new[] { Path.Combine(executionParameters.GetAdditionalParameter("InputRepointing", ""), "input.wsp") };
        }

        if (!string.IsNullOrWhiteSpace(executionParameters.GetAdditionalParameter("SeldavexRepointing", "")))
        {
            result["RepointingTask.Input"] = new[] { Path.Combine(executionParameters.GetAdditionalParameter("SeldavexRepointing", ""), "input.tblwsp") };
        }

        // Dbt points repointing at the main input.wsp instead of a separate repointing list.
        if (executionParameters.GetAdditionalFlagParameter("Dbt", false))
        {
            result["RepointingTask.Input"] = new[] { workspacePath };
        }

        // The ETL tasks all share the rebuilt ETL list; with no ETL path these keys are absent
        // from the dictionary, not set to null.
        if (!string.IsNullOrEmpty(replatformPath))
        {
            result["EtlPreprocessTask.Input"] = new[] { replatformPath };
            result["EtlPreConversionAssessmentTask.Input"] = new[] { replatformPath };
            result["EtlTransformationTask.Input"] = new[] { replatformPath };
            result["EtlEmbeddedSqlLineageStampingTask.Input"] = new[] { replatformPath };
            result["SsisNonAstLineageEmissionTask.Input"] = new[] { replatformPath };
            result["InfPcNonAstLineageEmissionTask.Input"] = new[] { replatformPath };
            result["EtlLineage.Input"] = new[] { replatformPath };
        }

        return result;
    }
    /// <summary>
    /// The counters are boxed as int and long, and unboxing needs those exact types, so readers
    /// must unbox coverage as int and totalProcessedLOC as long.
    /// </summary>
    private void PopulateT12ContextData(ref Dictionary<string, object> dict)
    {
        dict.Add("coverage", 0);
        dict.Add("totalProcessedLOC", 0L);
    }

    /// <summary>
    /// Stored as a plain bool, false unless the flag is given.
    /// </summary>
    private void PopulateOraContextData(ref Dictionary<string, object> dict)
    {
        dict.Add("ExecuteOracleLineage", executionParameters.GetAdditionalFlagParameter("ExecuteOracleLineage", false));
    }

    /// <summary>
    /// Stored as a plain bool, false unless the flag is given.
    /// </summary>
    private void PopulateTSqlContextData(ref Dictionary<string, object> dict)
    {
        dict.Add("useDatabase", executionParameters.GetAdditionalFlagParameter("UseDatabase", false));
    }

    /// <summary>
    /// Starts from the workspace setups, then adds flavors that tie the source language to file
    /// extensions, then adds encodings, either from the Encoding parameter or from the defaults.
    /// </summary>
    private ItemMetadata GetItemMetadata(string replatformPath, string seldavexPath)
    {
        var builder = CreateItemMetadataBuilder(replatformPath, seldavexPath);

        // Add flavors and encodings based on source language.
        builder.Add(new Zenletia.Common.Store.Loader.Flavor(sourceLanguage.ToString(), ".sql"));

        // These three languages also read .hql files under the same flavor name as .sql.
        if (sourceLanguage is Miberia.Snow.Common.SourceLanguage.Databricks or Miberia.Snow.Common.SourceLanguage.Hive or Miberia.Snow.Common.SourceLanguage.Snowflake)
        {
            builder.Add(new Zenletia.Common.Store.Loader.Flavor(sourceLanguage.ToString(), ".hql"));
        }

        // Druid adds .json and skips the Cp4d flow lookup even when an ETL path is set.
        if (sourceLanguage == Miberia.Snow.Common.SourceLanguage.Druid)
        {
            builder.Add(new Zenletia.Common.Store.Loader.Flavor(sourceLanguage.ToString(), ".json"));
        }
        else if (!string.IsNullOrEmpty(replatformPath))
        {
            // Each Cp4d flow listed in the ETL list file becomes its own Cp4dDataStage flavor,
            // keyed by the returned value.
            var cp4dDataStageFolderName = new RelevantEtlFileNameCollector(customLogger, null, true).ReadListedCp4dFlows(replatformPath);
            foreach (var item in cp4dDataStageFolderName)
            {
                builder.Add(new Zenletia.Common.Store.Loader.Flavor("Cp4dDataStage", item));
            }
        }

        // Add custom encoding if specified, otherwise add defaults
        var encodingValue = executionParameters.GetAdditionalParameter("Encoding", "");
        // An empty value, "0" or "default" in any casing selects the defaults; any other value is
        // treated as a numeric code page.
        if (!string.IsNullOrEmpty(encodingValue) &&
            !encodingValue.Equals("0", System.StringComparison.OrdinalIgnoreCase) &&
            !encodingValue.Equals("default", System.StringComparison.OrdinalIgnoreCase))
        {
            // A non-numeric value makes int.Parse throw FormatException, and an unknown code page
            // makes Encoding.GetEncoding throw, so a bad parameter fails the whole Build.
            var selectEncoding = GetEncoding(encodingValue);
            // One chosen encoding is registered per extension, covering the script, SQL and
            // DataStage extensions listed here.
            builder.Add(new Zenletia.Common.Store.Loader.Encoding(selectEncoding, ".bteq"));
            builder.Add(new Zenletia.Common.Store.Loader.Encoding(selectEncoding, ".bteq"));
            builder.Add(new Zenletia.Common.Store.Loader.Encoding(selectEncoding, ".btq"));
            builder.Add(new Zenletia.Common.Store.Loader.Encoding(selectEncoding, ".fl"));
            builder.Add(new Zenletia.Common.Store.Loader.Encoding(selectEncoding, ".fload"));
            builder.Add(new Zenletia.Common.Store.Loader.Encoding(selectEncoding, ".ml"));
            builder.Add(new Zenletia.Common.Store.Loader.Encoding(selectEncoding, ".mload"));
            builder.Add(new Zenletia.Common.Store.Loader.Encoding(selectEncoding, ".tp"));
            builder.Add(new Zenletia.Common.Store.Loader.Encoding(selectEncoding, ".tpump"));
            builder.Add(new Zenletia.Common.Store.Loader.Encoding(selectEncoding, ".tpt"));

            builder.Add(new Zenletia.Common.Store.Loader.Encoding(selectEncoding, ".sql"));
            builder.Add(new Zenletia.Common.Store.Loader.Encoding(selectEncoding, ".hql"));
            builder.Add(new Zenletia.Common.Store.Loader.Encoding(selectEncoding, ".dml"));
            builder.Add(new Zenletia.Common.Store.Loader.Encoding(selectEncoding, ".ddl"));
            builder.Add(new Zenletia.Common.Store.Loader.Encoding(selectEncoding, ".dsx"));
        }
        else
        {
            // When no encoding was chosen, only the ETL case gets an explicit entry; otherwise no
            // encoding is added at all.
            SetDefaultEncodings(replatformPath, builder);
        }

        return builder;
    }

    /// <summary>
    /// Adds code page 1252 for .dsx files, and only when an ETL list path exists.
    /// </summary>
    private static void SetDefaultEncodings(string replatformPath, ItemMetadata.Builder result)
    {
        if (!string.IsNullOrEmpty(replatformPath))
        {
            result.Add(new Zenletia.Common.Store.Loader.Encoding(Encoding.GetEncoding(1252), ".dsx"));
        }
    }

    /// <summary>
    /// Picks which workspace setups to combine, always adding the base workspace last, after the
    /// ETL and Seldavex setups. The first branch tests the raw parameter, while the others test the
    /// resolved seldavexPath. So a Seldavex parameter whose folder is missing, with no ETL, still
    /// takes the Seldavex-only branch.
    /// </summary>
    private ItemMetadata.Builder CreateItemMetadataBuilder(string etlWspPath, string seldavexPath)
    {
        // Druid uses its own base workspace; every other source language uses the T12 one.
        var workspace = sourceLanguage is Miberia.Snow.Common.SourceLanguage.Druid
                        ? WorkspaceSetup.DruidWorkspace
                        : WorkspaceSetup.T12Workspace;
        var seldavexWspPath = executionParameters.GetAdditionalParameter("SeldavexRepointing", "");

        // Seldavex only (no Etl)
        if (!string.IsNullOrEmpty(seldavexWspPath) && string.IsNullOrEmpty(etlWspPath))
        {
            var result = new ItemMetadata.Builder();
            result.Add(SeldavexWorkspaceSetup.CreateSeldavexWorkspaceSetup(Path.Combine(seldavexWspPath, "input.tblwsp")));
            result.Add(workspace);
            return result;
        }
        // Etl only (no Seldavex)
        if (string.IsNullOrEmpty(seldavexPath) && !string.IsNullOrEmpty(etlWspPath))
        {
            var result = new ItemMetadata.Builder();
            result.Add(EtlWorkspaceSetup.CreateEtlWorkspaceSetup(etlWspPath));
            result.Add(workspace);
            return result;
        }
        // Neither Seldavex and Etl
        if (string.IsNullOrEmpty(etlWspPath) && string.IsNullOrEmpty(seldavexPath))
        {
            var result = new ItemMetadata.Builder();
            result.Add(workspace);
            return result;
        }
        // Seldavex and Etl
        var result2 = new ItemMetadata.Builder();
        result2.Add(EtlWorkspaceSetup.CreateEtlWorkspaceSetup(etlWspPath));
        result2.Add(SeldavexWorkspaceSetup.CreateSeldavexWorkspaceSetup(seldavexPath));
        result2.Add(workspace);
        return result2;
    }

    private static Encoding GetEncoding(string encodingValue)
    {
        return Encoding.GetEncoding(int.Parse(encodingValue));
    }

    /// <summary>
    /// Returns the full path of etl_input.etlwsp inside the source folder. It returns null when the
    /// parameter is empty, and also when the folder is missing, in which case it logs a warning.
    /// </summary>
    private string GetEtlReplatformPathIfExists(bool resetWspFileIfExits = false)
    {
        var etlReplatformSourcePath = executionParameters.GetAdditionalParameter("EtlReplatformSourcesPath", "");

        if (string.IsNullOrEmpty(etlReplatformSourcePath)) return null;
        if (!Path.Exists(etlReplatformSourcePath))
        {
            customLogger?.LogWarning("Path for ETL replatform files does not exist: '{0}'", etlReplatformSourcePath);
            return null;
        }

        // No parameter needed, the wsp Name is mandatory
        var wspFilePath = Path.GetFullPath(Path.Combine(etlReplatformSourcePath, "etl_input.etlwsp"));

        // This is MANDATORY to reset the wsp file list every time to avoid including the old file list e.g. in PS debug
        if (resetWspFileIfExits)
        {
            // The old list is deleted before the collector writes a new one from the current
            // folder contents.
            ResetWorkspaceFileList(wspFilePath);
            // Whether Cp4d flows are collected depends on the source language, through
            // IncludesCp4dFlows.
            var relevantEtlFileNameCollector = new RelevantEtlFileNameCollector(customLogger, null,
                RelevantEtlFileNameCollector.IncludesCp4dFlows(sourceLanguage));
            relevantEtlFileNameCollector.CreateReplatformFileList(etlReplatformSourcePath, wspFilePath);
        }
        // When reset is false, the returned path may name a file that does not exist yet.
        return wspFilePath;
    }

    /// <summary>
    /// Mirrors the ETL lookup for input.tblwsp, always collecting with the third argument true;
    /// Build passes false, so here only the path is computed.
    /// </summary>
    private string GetSeldavexPathIfExists(bool resetWspFileIfExits = false)
    {
        var seldavexSourcePath = executionParameters.GetAdditionalParameter("SeldavexRepointing", "");

        if (string.IsNullOrEmpty(seldavexSourcePath)) return null;
        if (!Path.Exists(seldavexSourcePath))
        {
            customLogger?.LogWarning("Path for Seldavex repointing files does not exist: '{0}'", seldavexSourcePath);
            return null;
        }

        // No parameter needed, the wsp Name is mandatory
        var wspFilePath = Path.GetFullPath(Path.Combine(seldavexSourcePath, "input.tblwsp"));

        // This is MANDATORY to reset the wsp file list every time to avoid including the old file list e.g. in PS debug
        if (resetWspFileIfExits)
        {
            ResetWorkspaceFileList(wspFilePath);
            var relevantEtlFileNameCollector = new RelevantEtlFileNameCollector(customLogger, null, true);
            relevantEtlFileNameCollector.CreateReplatformFileList(seldavexSourcePath, wspFilePath);
        }
        return wspFilePath;
    }

    /// <summary>
    /// Produces the main workspace list path. For a single file, the list is written next to the
    /// file, replacing any old one. For example, an input path ending in a.sql gives input.wsp in
    /// the same folder, holding the header line, CRLF, then a.sql.
    /// </summary>
    private string CreateWorkspace()
    {
        string wsFileList;
        if (!executionParameters.GetAdditionalFlagParameter("IsInputDirectory", false))
        {
            var fileInfo = new FileInfo(executionParameters.InputPath);
            wsFileList = Path.Combine(fileInfo.DirectoryName, "input.wsp");
            File.WriteAllText(wsFileList, $"##plain-list-of-relative-files\r\n{fileInfo.Name}");
            return wsFileList;
        }

        wsFileList = Path.Combine(executionParameters.InputPath, "input.wsp");

        // Deleting the old list in directory mode keeps stale entries out. A failed delete is only
        // logged, and the same path is still returned.
        if (!ResetWorkspaceFileList(wsFileList))
        {
            customLogger?.LogWarning("There was an error trying to reset the workspace file list '{0}'", wsFileList);
        }

        return wsFileList;
    }

    /// <summary>
    /// Without ResumeRepository the CommonEF value is returned unchanged, empty included. With it,
    /// the checkpoint under &lt;resume&gt;/.miberia is copied into CommonEF and options are
    /// appended. For example, the result reads
    /// out;PreferStored=1;RestoreFrom=&lt;resume&gt;/.miberia/CommonEF-lineage;RestoreRun=&lt;id&gt;.
    /// </summary>
    private string RepositoryDirectory()
    {
        var repositoryPath = executionParameters.GetAdditionalParameter("CommonEF", "");
        var resumeFrom = executionParameters.GetAdditionalParameter("ResumeRepository", "");
        if (string.IsNullOrWhiteSpace(resumeFrom)) return repositoryPath;

        var miberia = Path.Combine(resumeFrom, ".miberia");
        var checkpoint = ResolveResumeRepository(miberia, executionParameters.GetAdditionalParameter("ResumeFrom", ""));
        var workingRepository = PrepareResumeRepository(checkpoint, repositoryPath);

        // Format "N" gives 32 hex digits without dashes, so each call tags the run with a new
        // identifier that has no separator characters.
        var restoreRun = Guid.NewGuid().ToString("N");
        return $"{workingRepository};PreferStored=1;RestoreFrom={checkpoint};RestoreRun={restoreRun}";
    }

    /// <summary>
    /// Replaces the resumed run's own repository folder with a copy of the supplied checkpoint, so the run works against
    /// the copy and the source checkpoint stays untouched for the next resume.
    /// </summary>
    internal static string PrepareResumeRepository(string checkpoint, string commonEf)
    {
        // Both checks run before anything is deleted. If the output folder sat inside the
        // checkpoint, or contained it, the recursive delete below would remove checkpoint data.
        if (string.IsNullOrWhiteSpace(commonEf))
            throw new ArgumentException($"A resume needs its own repository folder to copy the checkpoint '{checkpoint}' into.", nameof(commonEf));
        if (IsSameOrNested(checkpoint, commonEf))
            throw new ArgumentException($"The output repository '{commonEf}' overlaps the checkpoint '{checkpoint}'. Write the resumed run to an output folder outside the checkpoint.", nameof(commonEf));

        // The existing output folder is removed first, so the copy starts from an empty target and
        // leaves no earlier run's files behind.
        if (Directory.Exists(commonEf)) Directory.Delete(commonEf, recursive: true);
        LineageObjectReferenceCheckpoint.CopyRepository(checkpoint, commonEf);
        return commonEf;
    }

    /// <summary>
    /// Appending a separator makes the prefix test respect folder boundaries. For example, /data/cp
    /// and /data/cp2 become /data/cp/ and /data/cp2/, so they do not overlap, while /data/cp and
    /// /data/cp/out do. The comparison ignores case, so folders differing only in case count as
    /// overlapping.
    /// </summary>
    private static bool IsSameOrNested(string first, string second)
    {
        var resolvedFirst = ResolveLinks(first);
        var resolvedSecond = ResolveLinks(second);
        // Unverifiable link topology is treated as an overlap: guessing a disjoint mount risks preserving the source checkpoint.
        if (resolvedFirst is null || resolvedSecond is null) return true;
        var firstWithSeparator = $"{resolvedFirst}{Path.DirectorySeparatorChar}";
        var secondWithSeparator = $"{resolvedSecond}{Path.DirectorySeparatorChar}";
        return firstWithSeparator.StartsWith(secondWithSeparator, StringComparison.OrdinalIgnoreCase) || secondWithSeparator.StartsWith(firstWithSeparator, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Walks a path from its root one segment at a time. At the first existing directory that is a
    /// link, it rebuilds the path as the link target plus the remaining segments and starts a new
    /// pass. It stops when a pass finds no link, and returns null after 41 passes that each found
    /// one.
    /// </summary>
    private static string ResolveLinks(string path)
    {
        var current = Path.TrimEndingDirectorySeparator(Path.GetFullPath(path));
        for (var hops = 0; hops <= MaxLinkHops; hops++)
        {
            // The root is kept whole, for example a drive root or the single slash, and the rest
            // splits on the separator with empty pieces dropped.
            var root = Path.GetPathRoot(current) ?? string.Empty;
            var segments = current[root.Length..].Split(Path.DirectorySeparatorChar, StringSplitOptions.RemoveEmptyEntries);
            var resolved = root;
            string followed = null;
            for (var index = 0; index < segments.Length; index++)
            {
                var parent = resolved;
                resolved = Path.Combine(resolved, segments[index]);
                var entry = new DirectoryInfo(resolved);
                // Missing segments and files are kept as written, because DirectoryInfo reports
                // them as not existing; only directory links are followed.
                if (!entry.Exists || entry.LinkTarget is null) continue;

                // A relative target resolves against the link's parent. For example, /mnt/a
                // linking to ../b gives /b, so /mnt/a/x becomes /b/x.
                var target = Path.GetFullPath(entry.LinkTarget, parent);
                followed = Path.Combine([target, .. segments[(index + 1)..]]);
                break;
            }

            // A pass that followed no link has rebuilt the whole path, and that result is the
            // final resolved path.
            if (followed is null) return Path.TrimEndingDirectorySeparator(resolved);
            current = Path.TrimEndingDirectorySeparator(Path.GetFullPath(followed));
        }

        return null;
    }

    /// <summary>
    /// Which on-disk mount a resumed run reads the run state from. <c>lineage</c> continues from the lineage checkpoint;
    /// <c>symbols</c> continues from the symbols checkpoint. Without an explicit choice the lineage checkpoint is preferred,
    /// then the symbols one, then the plain repository mount.
    /// </summary>
    internal static string ResolveResumeRepository(string miberia, string resumeFrom)
    {
        // Both checkpoint folders sit beside the plain CommonEF folder under the same .miberia
        // directory.
        var lineage = Path.Combine(miberia, "CommonEF-lineage");
        var symbols = Path.Combine(miberia, "CommonEF-symbols");
        // The default chain checks that lineage and symbols exist, but returns the plain CommonEF
        // path without checking it.
        if (string.IsNullOrWhiteSpace(resumeFrom))
            return Directory.Exists(lineage) ? lineage : Directory.Exists(symbols) ? symbols : Path.Combine(miberia, "CommonEF");

        // The explicit choice is trimmed and matched without case, so " Lineage " selects the
        // lineage checkpoint. Any other word throws ArgumentException, and a chosen checkpoint
        // that is missing throws DirectoryNotFoundException.
        var selected = resumeFrom.Trim();
        var checkpoint = string.Equals(selected, "lineage", StringComparison.OrdinalIgnoreCase)
            ? lineage
            : string.Equals(selected, "symbols", StringComparison.OrdinalIgnoreCase)
                ? symbols
                : throw new ArgumentException($"--resume-from must be 'lineage' or 'symbols', got '{resumeFrom}'.");
        if (!Directory.Exists(checkpoint)) throw new DirectoryNotFoundException($"--resume-from {resumeFrom} needs the checkpoint folder '{checkpoint}'.");

        return checkpoint;
    }

    /// <summary>
    /// Asks the project registry which code units match the WHERE filter and turns their source
    /// files into full paths under the input folder. It returns null when no filter is set, or when
    /// the registry is disabled, which also logs a warning.
    /// </summary>
    private HashSet<string> ComputeWhereFilteredPaths()
    {
        var filter = executionParameters.GetAdditionalParameter("WhereFilter", "");
        if (string.IsNullOrEmpty(filter)) return null;

        if (executionParameters.GetAdditionalFlagParameter("DisableRegistry", false))
        {
            customLogger?.LogWarning("--where filter ignored because --disable-registry is set");
            return null;
        }

        var projectPath = executionParameters.GetAdditionalParameter("ProjectPath", "");
        var inputPath = executionParameters.InputPath;
        // Gives the input folder's location inside the project, used to strip that prefix from
        // registry paths. For example, project /p and input /p/src give src, so src/a.sql becomes
        // a.sql and then /p/src/a.sql.
        var inputFolderName = Path.GetRelativePath(
            Path.GetFullPath(projectPath),
            Path.GetFullPath(inputPath));

        // The using declaration disposes the registry when the method returns, after all matches
        // are read.
        using var registry = Registry.Open(projectPath);
        var includeDeps = executionParameters.GetAdditionalFlagParameter("WhereIncludeDependencies", false);
        var matchedUnits = registry.FindAll(new FindOptions
        {
            Filter = filter,
            IncludeDependencies = includeDeps
        });
        var relativePaths = ExtractRelativePaths(matchedUnits, inputFolderName);
        customLogger?.LogInformation(
            "WHERE filter matched {UnitCount} code units ({FileCount} source files, dependencies included: {IncludeDependencies})",
            matchedUnits.Count,
            relativePaths.Count,
            includeDeps);

        // Full paths make the set comparable to resolved file paths; the default string comparer
        // is case-sensitive.
        return new HashSet<string>(relativePaths.Select(p =>
            Path.GetFullPath(Path.Combine(inputPath, p))));
    }

    /// <summary>
    /// Units without a source path are dropped. The prefix is stripped only when it matches
    /// exactly, using the platform separator; other paths pass through unchanged, and duplicates
    /// collapse in the set.
    /// </summary>
    private static HashSet<string> ExtractRelativePaths(
        IReadOnlyList<CodeUnit> units, string inputFolderName)
    {
        var prefix = $"{inputFolderName}{Path.DirectorySeparatorChar}";
        return units
            .Where(u => u.Files?.Source?.Path is not null)
            .Select(u => u.Files.Source.Path)
            .Select(p => p.StartsWith(prefix, StringComparison.Ordinal) ? p[prefix.Length..] : p)
            .ToHashSet();
    }

    /// <summary>
    /// Returns true when the file is deleted or was never there, and false only when deletion
    /// throws, with the exception swallowed.
    /// </summary>
    private static bool ResetWorkspaceFileList(string wsFileList)
    {
        try
        {
            if (File.Exists(wsFileList))
            {
                File.Delete(wsFileList);
            }
            return true;
        }
        catch (System.Exception)
        {
            return false;
        }
    }
}
