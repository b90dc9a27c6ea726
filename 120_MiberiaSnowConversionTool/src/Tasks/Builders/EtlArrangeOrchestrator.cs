using System.Text.Json;
using Microsoft.Extensions.Logging;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.EtlToDbt.Arrange;
using Snowflake.SnowConvert.EtlToDbt.Arrange.Dsx;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.VersionHandling;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Miberia.Snow.ConversionTool.Tasks.Builders;

/// <summary>
/// <b>ETL preprocessing orchestrator</b>.
///
/// Runs the DTSX / ISPAC / InfaPC / DataStage preprocessing chain:
/// - SSIS package version upgrade → <c>SsisPackageVersionUpgradeRunner</c>
/// - ISPAC archive extraction   → <c>IspacExtractor.ExtractIspacFiles</c>
/// - InfaPC workflow arrange    → <c>InformaticaWorkflowsArranger</c>
/// - DataStage export arrange   → <c>DsxWorkspaceArranger</c>
///
/// It operates over generic <c>WorkerExecutionParameters</c>, a <c>LoggerAdapter</c>,
/// and a <c>SnowExecutionResult</c> accumulator.
/// </summary>
internal sealed class EtlArrangeOrchestrator
{
	private const string ArrangeErrorKey = "ArrangeError";
	internal const string ParameterFileErrorKey = "EngineEtlArrangeParameterFileError";
	private const string EngineEtlArrangeInfPcSkippedCountKey = "EngineEtlArrangeInfPcSkippedCount";
	private const string EngineEtlArrangeInfPcSkippedKey = "EngineEtlArrangeInfPcSkipped";
	private const string EngineEtlArrangeDsxFilesArrangedKey = "EngineEtlArrangeDsxFilesArranged";
	private const string EngineEtlArrangeDsxFilesRejectedKey = "EngineEtlArrangeDsxFilesRejected";
	private const string EngineEtlArrangeDsxUnitsWrittenKey = "EngineEtlArrangeDsxUnitsWritten";
	private const string EngineEtlArrangeDsxRequirementGapsKey = "EngineEtlArrangeDsxRequirementGaps";

	private readonly LoggerAdapter? customLogger;
	private readonly SnowExecutionResult snowExecutionResult;
	private WorkerExecutionParameters executionParameters;
	private readonly IFileSystemService fileSystem;

	public EtlArrangeOrchestrator(
		LoggerAdapter? customLogger,
		SnowExecutionResult snowExecutionResult,
		WorkerExecutionParameters executionParameters,
		IFileSystemService fileSystem)
	{
		this.customLogger = customLogger;
		this.snowExecutionResult = snowExecutionResult;
		this.executionParameters = executionParameters;
		this.fileSystem = fileSystem;
	}

	/// <summary>
	/// Run the ETL preprocessing chain — DTSX SSIS upgrade, ISPAC extraction,
	/// InfaPC workflow split/arrange, DataStage arrange — over the supplied input directory.
	///
	/// The processed sub-paths are written next to the user-provided
	/// <c>EtlReplatformSourcesPath</c>; the new path is persisted back into the
	/// additional parameters and returned in the result. The original input path is
	/// preserved verbatim if any of the preprocessors throw, so a single
	/// failure does not break the entire pipeline.
	/// </summary>
	public WorkerExecutionParameters Orchestrate()
	{
		var pathForReplatform = executionParameters.GetAdditionalParameter("EtlReplatformSourcesPath", "");

		if (string.IsNullOrEmpty(pathForReplatform) || !Path.Exists(pathForReplatform))
		{
			// No input directory — nothing to prepare. Return parameters unchanged.
			return executionParameters;
		}

		// A parameter-file failure has already been recorded as an error, so the whole chain is
		// skipped and the input path is left unredirected.
		if (!TryReadParameterBinding(pathForReplatform, out var parameterBinding))
		{
			return executionParameters;
		}

		// SSIS detection is done on the original folder before any arranging, because later steps
		// may redirect EtlReplatformSourcesPath.
		var hasSsisContent = HasSsisContent(pathForReplatform);
		// DataStage runs first and is handed the original input path, not a redirected one; each
		// arranger reads the same user folder.
		var processedDataStagePackages = PrepareDataStageExportsForMigration(pathForReplatform);
		if (hasSsisContent)
		{
			// This sets EtlReplatformSourcesPath on the parameters object it holds, which may be a
			// copy already built by a DataStage redirect, so the SSIS path then wins over it.
			PrepareSsisPackagesForMigration(pathForReplatform);
		}

		// Informatica runs last; beside SSIS packages its split files join them in the SSIS processed
		// folder, so the redirect keeps both.
		var processedInformaticaPackages = PrepareInformaticaWorkflowsForMigration(pathForReplatform, parameterBinding, hasSsisContent);
		// The SSIS file count is ignored here; the presence of a .dtsx or .ispac file is enough to
		// avoid the no-sources error.
		if (!hasSsisContent && processedInformaticaPackages == 0 && processedDataStagePackages == 0)
		{
			// No recognized ETL source files at all (no SSIS packages, no Informatica workflow XMLs,
			// no DataStage exports). Name the exact path provided and the supported layouts.
			var message =
				$"EtlReplatformSourcesPath \"{pathForReplatform}\" contains no recognized ETL sources " +
				"(no SSIS packages, no Informatica PowerCenter workflow XML files, and no DataStage exports). " +
				"See the SCAI ETL Extraction Guide for the supported drop layout.";
			customLogger?.LogError(message);
			snowExecutionResult.Add(ArrangeErrorKey, message);
		}

		return executionParameters;
	}

	private int PrepareDataStageExportsForMigration(string inputPath)
	{
		try
		{
			// For example, "C:\src\" becomes "C:\src_Processed_Dsx", so the output sits beside the
			// folder and not inside it.
			var processedPath = Path.TrimEndingDirectorySeparator(inputPath) + "_Processed_Dsx";
			var arranger = new DsxWorkspaceArranger(customLogger, fileSystem);
			// StartTime is the single timestamp for this run. Produce it here so the
			// arranger and the split units all carry the same value.
			var arrangeResult = arranger.PrepareForMigration(
				inputPath: inputPath,
				processedPath: processedPath,
				reportsPath: executionParameters.ReportsPath,
				executionTimestamp: DateTime.Now.ToString("yyyyMMddHHmmssfff"));

			if (arrangeResult.FilesArranged > 0)
			{
				customLogger?.LogInformation(
					"DataStage exports arranged: {ArrangedCount} file(s) split into '{ProcessedPath}'.",
					arrangeResult.FilesArranged,
					processedPath);
				// Redirect only when something was split, so an empty processed folder never
				// replaces the user's input.
				RedirectSourcesPath(processedPath);
			}

			// Structured exposure of the arrange result so the pipeline can learn
			// that the DataStage run split inputs and which units exist,
			// without re-reading the logs.
			snowExecutionResult.Add(
				EngineEtlArrangeDsxFilesArrangedKey,
				JsonSerializer.Serialize(arrangeResult.FilesArranged));
			// The counts are recorded even when zero, so the result always carries all four
			// DataStage keys when arranging succeeds.
			snowExecutionResult.Add(
				EngineEtlArrangeDsxFilesRejectedKey,
				JsonSerializer.Serialize(arrangeResult.FilesRejected));
			snowExecutionResult.Add(
				EngineEtlArrangeDsxUnitsWrittenKey,
				JsonSerializer.Serialize(arrangeResult.UnitsWritten.ToDictionary(
					kv => kv.Key.ToString(),
					kv => kv.Value)));
			snowExecutionResult.Add(
				EngineEtlArrangeDsxRequirementGapsKey,
				JsonSerializer.Serialize(new
				{
					catalogueAbsent = arrangeResult.RequirementGapsCatalogueAbsent,
					nameNotFound = arrangeResult.RequirementGapsNameNotFound,
				}));

			return arrangeResult.FilesArranged;
		}
		catch (Exception ex)
		{
			customLogger?.LogError(ex, "Error during DataStage export preparation. Proceeding with original files.");
			return 0;
		}
	}

	private int PrepareSsisPackagesForMigration(string pathForReplatform)
	{
		// Orchestrate has already checked the path, so this guard only matters for other callers.
		if (string.IsNullOrEmpty(pathForReplatform) || !Path.Exists(pathForReplatform))
		{
			return 0;
		}

		try
		{
			// Create processed path by appending "_Processed_SSIS" to the original path
			var processedPath = Path.TrimEndingDirectorySeparator(pathForReplatform) + "_Processed_SSIS";

			// 1. Upgrade SSIS package versions.
			var versionRunner = new SsisPackageVersionUpgradeRunner(customLogger, fileSystem);
			var upgradeSummary = versionRunner.PrepareForMigration(pathForReplatform, processedPath);

			// 2. Extract ISPAC archives (also writes into the same processed folder).
			var ispacResult = IspacExtractor.ExtractIspacFiles(processedPath, customLogger, fileSystem);

			// DebugLogging
			if (customLogger != null)
			{
				customLogger.LogDebug(
					"ISPAC extraction: scan complete. {FilesFound} archive(s) found in {path}.",
					ispacResult.FilesFound,
					processedPath);
			}

			if (ispacResult.FilesFound > 0)
			{
				customLogger?.LogInformation(
					"ISPAC extraction: {FilesFound} archive(s) found, {FilesExtracted} extracted, {FilesSkipped} skipped, {FilesFailed} failed.",
					ispacResult.FilesFound,
					ispacResult.FilesExtracted,
					ispacResult.FilesSkipped,
					ispacResult.FilesFailed);
			}

			// 3. Redirect subsequent steps at the processed copy.
			this.executionParameters.SetAdditionalParameter("EtlReplatformSourcesPath", processedPath);

			if (upgradeSummary.AnyUpgradesPerformed)
			{
				customLogger?.LogInformation(
					"SSIS packages prepared: {UpgradedCount} file(s) upgraded. Migration will use processed copies at '{ProcessedPath}'.",
					upgradeSummary.FilesUpgraded,
					processedPath);
			}

			if (upgradeSummary.FilesFailed > 0)
			{
				customLogger?.LogError(
					"SSIS package preparation failures: {FailedCount} file(s) could not be prepared and may cause parsing errors.",
					upgradeSummary.FilesFailed);
			}

			// The return value is not used by Orchestrate, which relies on HasSsisContent instead.
			return upgradeSummary.TotalFilesProcessed;
		}
		catch (Exception ex)
		{
			customLogger?.LogError(
				ex,
				"Error during SSIS package preparation. Proceeding with original files.");
			return 0;
		}
	}

	private bool TryReadParameterBinding(
		string inputPath,
		out InfPcParameterBinding? parameterBinding)
	{
		parameterBinding = null;
		var pmRoot = this.executionParameters.GetAdditionalParameter(
			"ResolveInformaticaParametersPmRoot",
			"");

		// A blank root means parameter resolution is not requested: success with a null binding,
		// so arranging goes ahead without values.
		if (string.IsNullOrWhiteSpace(pmRoot))
		{
			return true;
		}

		if (!fileSystem.DirectoryExists(pmRoot))
		{
			FailParameterFile($"Informatica parameter root \"{pmRoot}\" was not found.");
			return false;
		}

		if (!TryCollectParameterFilePaths(inputPath, pmRoot, out var parameterFilePaths))
		{
			return false;
		}

		// The root was given on purpose, so finding no resolvable reference is treated as a hard
		// failure rather than a warning.
		if (parameterFilePaths.Count == 0)
		{
			FailParameterFile(
				$"Informatica parameter root \"{pmRoot}\" was set, but no parameter file using $PMRootDir could be resolved.");
			return false;
		}

		var definitions = new List<InfPcParameterDefinition>();
		var readableFileCount = 0;
		foreach (var path in parameterFilePaths)
		{
			// A missing or unreadable parameter file is only a warning; the failure comes only
			// when every file fails.
			if (!TryReadParameterFile(path, out var content, out var warning))
			{
				customLogger?.LogWarning("{Warning}", warning);
				continue;
			}

			readableFileCount++;
			definitions.AddRange(InfPcParameterFileParser.Parse(content, path));
		}

		// Unlike the earlier failures, this returns true with a null binding, so arranging still
		// runs without parameter values.
		if (readableFileCount == 0)
		{
			customLogger?.LogWarning(
				"Informatica parameter root \"{Root}\" was set, but no parameter file could be read. ETL arrange will continue without baking parameter values.",
				pmRoot);
			return true;
		}

		// Definitions are kept in the order of the files read, so Resolve sees them in that order.
		parameterBinding = InfPcParameterBinding.Resolve(definitions);
		foreach (var warning in parameterBinding.Warnings)
		{
			customLogger?.LogWarning("{Warning}", warning);
		}

		customLogger?.LogInformation(
			"Informatica parameter files supplied {Count} value(s) from {FileCount} file(s) under \"{Root}\" for ETL arrange.",
			parameterBinding.Values.Count,
			readableFileCount,
			pmRoot);

		return true;
	}

	private bool TryCollectParameterFilePaths(
		string inputPath,
		string pmRoot,
		out List<string> paths)
	{
		paths = [];
		var seenPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		// Every XML file under the input tree is read, not just workflow exports; one unreadable
		// or malformed file stops the whole lookup.
		foreach (var sourcePath in fileSystem.GetFiles(inputPath, "*.xml", CaseInsensitiveRecursive))
		{
			string content;
			try
			{
				content = fileSystem.ReadAllText(sourcePath);
			}
			catch (Exception ex) when (
				ex is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
			{
				FailParameterFile(
					$"Informatica source \"{sourcePath}\" could not be read while locating parameter files. {ex.Message}");
				return false;
			}
			IReadOnlyList<string> references;
			try
			{
				references = InfPcParameterFileLocator.ReadReferences(content);
			}
			catch (System.Xml.XmlException ex)
			{
				FailParameterFile(
					$"Informatica source \"{sourcePath}\" could not be read while locating parameter files. {ex.Message}");
				return false;
			}

			foreach (var reference in references)
			{
				var resolution = InfPcParameterFileLocator.Resolve(reference, pmRoot);
				// Warning-level failures skip just that reference; any other failure aborts
				// collection.
				if (!resolution.Succeeded)
				{
					if (resolution.IsWarning)
					{
						customLogger?.LogWarning("{Warning}", resolution.Message);
						continue;
					}

					FailParameterFile(resolution.Message!);
					return false;
				}

				// The comparison ignores case, so two references that differ only in letter case
				// are read once.
				if (seenPaths.Add(resolution.ResolvedPath!))
				{
					paths.Add(resolution.ResolvedPath!);
				}
			}
		}

		return true;
	}

	private bool TryReadParameterFile(string path, out string content, out string warning)
	{
		try
		{
			// A missing file returns a warning rather than an exception, so the caller treats it
			// like an unreadable file.
			if (!fileSystem.FileExists(path))
			{
				content = string.Empty;
				warning = $"Informatica parameter file \"{path}\" was not found.";
				return false;
			}

			content = fileSystem.ReadAllText(path);
			warning = string.Empty;
			return true;
		}
		catch (Exception ex) when (
			ex is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
		{
			content = string.Empty;
			warning = $"Informatica parameter file \"{path}\" could not be read. {ex.Message}";
			return false;
		}
	}

	/// <summary>
	/// The message is stored under two keys: the general arrange error and the parameter-file
	/// error.
	/// </summary>
	private void FailParameterFile(string message)
	{
		customLogger?.LogError("{Message}", message);
		snowExecutionResult.Add(ArrangeErrorKey, message);
		snowExecutionResult.Add(ParameterFileErrorKey, message);
	}

	private int PrepareInformaticaWorkflowsForMigration(
		string inputPath,
		InfPcParameterBinding? parameterBinding,
		bool hasSsisContent)
	{
		try
		{
			// Mirror the SSIS / ISPAC convention: append "_Processed_InfPc" (or the SSIS folder's suffix) to the original source path.
			var processedPath = Path.TrimEndingDirectorySeparator(inputPath) + (hasSsisContent ? "_Processed_SSIS" : "_Processed_InfPc");

			var arranger = new InformaticaWorkflowsArranger(customLogger, fileSystem);
			var result = arranger.PrepareForMigration(inputPath, processedPath, parameterBinding);

			// Log a warning for every skipped file through the custom logger.
			foreach (var skip in result.Skipped)
			{
				// Relative paths keep the logs and the JSON independent of where the source folder
				// sits.
				var relativeSource = Path.GetRelativePath(inputPath, skip.FilePath);
				customLogger?.LogWarning(
					"[Arrange-InfPc] {Message}",
					FormatSkipMessage(relativeSource, skip));
			}

			if (result.Skipped.Count > 0)
			{
				customLogger?.LogInformation(
					"[Arrange-InfPc] Skipped {Count} file(s) — they were not workflow exports. See warnings above.",
					result.Skipped.Count);

				// Structured exposure: the skip count and per-skip metadata are recorded
				// so they can be reviewed without re-reading the log.
				var skippedDetails = result.Skipped.Select(s => new InfPcSkipDto(
					Path: Path.GetRelativePath(inputPath, s.FilePath),
					Reason: s.Reason.ToString(),
					WorkflowCount: s.WorkflowCount,
					ElementCounts: s.ElementCounts));
				snowExecutionResult.Add(
					EngineEtlArrangeInfPcSkippedCountKey,
					JsonSerializer.Serialize(result.Skipped.Count));
				snowExecutionResult.Add(
					EngineEtlArrangeInfPcSkippedKey,
					JsonSerializer.Serialize(skippedDetails));
			}

			// Without split output, no redirect is done, so the ETL step uses whatever path an
			// earlier step set, or the original.
			if (result.FilesScanned > 0 && result.FilesCopied == 0)
			{
				customLogger?.LogWarning(
					"[Arrange-InfPc] Scanned {ScannedCount} file(s) but none produced split output — all source XMLs failed to parse or had unresolvable structure. " +
					"The redirect to the processed folder was skipped; the original input directory will be used by the ETL step.",
					result.FilesScanned);
			}

			if (result.FilesCopied > 0)
			{
				customLogger?.LogInformation(
					"Informatica files arranged: {CopiedCount} split file(s) written to '{ProcessedPath}'.",
					result.FilesCopied,
					processedPath);
				RedirectSourcesPath(processedPath);
			}

			return result.FilesCopied;
		}
		catch (Exception ex)
		{
			customLogger?.LogError(ex, "Error during Informatica workflow preparation. Proceeding with original files.");
			return 0;
		}
	}

	private void RedirectSourcesPath(string processedPath)
	{
		// A new dictionary and a new parameters object are built instead of mutating, so a
		// parameters object held by the caller keeps the old path; callers must use the returned
		// value.
		var additionalParameters = new Dictionary<string, string>(executionParameters.AdditionalParameters)
		{
			["EtlReplatformSourcesPath"] = processedPath,
		};
		executionParameters = new WorkerExecutionParameters(
			executionParameters.InputPath,
			executionParameters.OutputPath,
			executionParameters.ReportsPath,
			executionParameters.LogsPath,
			executionParameters.ExecutionMode,
			additionalParameters,
			executionParameters.ExecutionMetadata);

	}

	/// <summary>
	/// This goes straight to Directory rather than through fileSystem, so it always looks at the
	/// real disk.
	/// </summary>
	private static bool HasSsisContent(string path) =>
		Directory.EnumerateFiles(path, "*.dtsx", CaseInsensitiveRecursive).Any() ||
		Directory.EnumerateFiles(path, "*.ispac", CaseInsensitiveRecursive).Any();

	private static readonly EnumerationOptions CaseInsensitiveRecursive = new()
	{
		RecurseSubdirectories = true,
		MatchCasing = MatchCasing.CaseInsensitive,
	};

	private static string FormatSkipMessage(string relativePath, InfPcArrangeSkip skip) =>
		skip.Reason switch
		{
			InfPcSkipReason.NoWorkflow
				=> $"Skipping \"{relativePath}\": file could not be split (parse failure, empty repository, or missing element/folder name). See the SCAI Informatica PowerCenter Extraction Guide.",
			_ => $"Skipping \"{relativePath}\": unknown reason ({skip.Reason}).",
		};

	/// <summary>
	/// Skip-record DTO for the ETL arrange telemetry key. JSON properties are camel-cased.
	/// </summary>
	/// <param name="Path">Relative path of the skipped file under the source tree.</param>
	/// <param name="Reason">Enum name of the skip reason (e.g. <c>ArrangeError</c>).</param>
	/// <param name="WorkflowCount">Number of <c>&lt;WORKFLOW&gt;</c> declarations on the source file root.</param>
	/// <param name="ElementCounts">Per-element-type count inventory (e.g. <c>SESSION → 9</c>) the file carried.</param>
	private sealed record InfPcSkipDto(
		[property: System.Text.Json.Serialization.JsonPropertyName("path")] string Path,
		[property: System.Text.Json.Serialization.JsonPropertyName("reason")] string Reason,
		[property: System.Text.Json.Serialization.JsonPropertyName("workflowCount")] int WorkflowCount,
		[property: System.Text.Json.Serialization.JsonPropertyName("elementCounts")] IReadOnlyDictionary<string, int> ElementCounts);
}
