using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.IO.Abstractions;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Common.Dbt;
using Miberia.Snow.ProcessExtensibilityTasks.Dbt;
using Snowflake.Jinja.Scanner;

namespace Miberia.Snow.ProcessExtensibilityTasks;

/// <summary>
/// Pre-process (staging) task for dbt projects. Pre-process copies the source tree into the output
/// directory, skipping each project's own <c>target/</c> directory. The staging pass tokenizes
/// model <c>.sql</c> files in place, writes sidecars to the sidecars root, copies <c>macros/</c>
/// content verbatim to the final output and drops <c>database/</c> content from the staging copy.
/// </summary>
[Export("Ansi", typeof(IPreProcessTask))]
[Export("DB2", typeof(IPreProcessTask))]
[Export("Netezza", typeof(IPreProcessTask))]
[Export("Oracle", typeof(IPreProcessTask))]
[Export("PostgreSQL", typeof(IPreProcessTask))]
[Export("RedShift", typeof(IPreProcessTask))]
[Export("Sybase", typeof(IPreProcessTask))]
[Export("Transact", typeof(IPreProcessTask))]
[Export("Teradata", typeof(IPreProcessTask))]
[Export("AzureSynapse", typeof(IPreProcessTask))]
[Export("Hive", typeof(IPreProcessTask))]
[Export("Greenplum", typeof(IPreProcessTask))]
[Export("BigQuery", typeof(IPreProcessTask))]
[Export("Vertica", typeof(IPreProcessTask))]
[Export("Spark", typeof(IPreProcessTask))]
[Export("Databricks", typeof(IPreProcessTask))]
[Export("Snowflake", typeof(IPreProcessTask))]
public class DbtPreProcessTask : IPreProcessTask
{
  private readonly bool isDbtMode;
  private readonly ConcurrentBag<DbtUnsupportedEwi> unsupportedEwis = new();
  private readonly ConcurrentBag<string> stagedModelPaths = new();

  /// <summary>Project-relative directory segments whose contents are not models.</summary>
  private const string DatabaseSegment = "database";
  private const string MacrosSegment = "macros";

  /// <summary>Marker that names the placeholder view written as the first line of a staged model.</summary>
  public const string DdlStubSentinel = "__dbt_stub__";

  [ImportingConstructor]
  public DbtPreProcessTask([Import("DbtPreprocessing", AllowDefault = true)] bool dbtPreprocessing)
  {
    isDbtMode = dbtPreprocessing;
  }

  public DbtPreProcessTask()
  {
    isDbtMode = true;
  }

  public ILogger? Logger { get; set; }

  /// <summary>
  /// Collected after pre-processing so the orchestrator can emit <c>SSC-EWI-DBT0001</c>
  /// <c>Issues.csv</c> rows for non-migratable models.
  /// </summary>
  public IReadOnlyCollection<DbtUnsupportedEwi> UnsupportedEwis => unsupportedEwis;

  /// <summary>Absolute paths of model <c>.sql</c> files that converted successfully (stub wrap).</summary>
  public IReadOnlyCollection<string> StagedModelPaths => stagedModelPaths;

  public string TaskName => "dbt Jinja Pre-Process Task";

  /// <summary>
  /// In non-dbt mode returns <c>int.MaxValue</c> (inert); in dbt mode returns a negative order
  /// so the task executes first.
  /// </summary>
  public int Order => isDbtMode ? -100 : int.MaxValue;

  /// <summary>
  /// Pre-process the entire input tree by copying it to the output directory as-is.
  /// <c>target/</c> directories of dbt projects are skipped entirely.
  /// </summary>
  public void Execute(string inputDirectory, string outputDirectory)
  {
    if (!isDbtMode)
    {
      return;
    }

    // The output directory is created even when the input holds no files, so later stages can rely
    // on it existing.
    Directory.CreateDirectory(outputDirectory);
    CopyTreeVerbatim(inputDirectory, outputDirectory);
  }

  /// <summary>
  /// Classify a single dbt SQL document. Macro and database files are not analyzed; model files
  /// are scanned for Jinja.
  /// </summary>
  public static (FileCategory Category, JinjaScanResult? Result) ClassifyAndTokenize(string relative, string content, string filePath)
  {
    if (IsUnderMacrosDirectory(relative))
    {
      return (FileCategory.Macro, null);
    }

    if (IsUnderDatabaseDirectory(relative))
    {
      return (FileCategory.DatabaseArtifact, null);
    }

    JinjaScanResult result = JinjaAnalyzer.Analyze(content, filePath);
    return (FileCategory.Model, result);
  }

  /// <summary>
  /// In-place staging pass over each discovered project root: migratable models get tokenized
  /// and wrapped in a stub line, non-migratable models are written verbatim to the final output
  /// with an issue, macros are written verbatim to the final output and database artifacts are
  /// removed from the staging copy.
  /// </summary>
  public void TokenizeProjectsInPlace(string workingRoot, IReadOnlyList<string> projectRoots, string finalOutputRoot)
  {
    if (projectRoots == null || projectRoots.Count == 0)
    {
      return;
    }

    string sidecarsRoot = DbtStagingPaths.GetSidecarsRoot(workingRoot);
    foreach (var projectRoot in projectRoots)
    {
      if (!Directory.Exists(projectRoot))
      {
        continue;
      }

      // Files are processed in parallel, which is why the collected paths and issues live in
      // concurrent bags; one file's failure is logged and does not stop the others.
      Parallel.ForEach(EnumerateDbtSqlFiles(projectRoot), (file) =>
      {
        try
        {
          // Paths are taken relative to the working root, not the project root, so sidecars,
          // output files and stub hashes keep the project folder in their path.
          string relative = Path.GetRelativePath(workingRoot, file);
          string content = File.ReadAllText(file);
          (FileCategory category, JinjaScanResult? result) = ClassifyAndTokenize(relative, content, file);
          switch (category)
          {
            case FileCategory.Macro:
              // Macros leave the staging copy and go unchanged to the final output, so later
              // conversion stages never see them.
              File.Delete(file);
              WriteVerbatim(relative, content, finalOutputRoot);
              break;
            case FileCategory.DatabaseArtifact:
              File.Delete(file);
              break;
            case FileCategory.Model:
              // Result is never null here because ClassifyAndTokenize only returns a scan result
              // for the Model category.
              if (result!.IsMigratable)
              {
                // The stub line always comes first and is joined with a single newline, so the
                // tokenized text starts on the second line of the staged file.
                File.WriteAllText(file, BuildDdlStubLine(relative) + "\n" + result.TokenizedText);
                WriteSidecar(relative, result, sidecarsRoot, wasDdlWrapped: true);
                stagedModelPaths.Add(Path.GetFullPath(file));
              }
              else
              {
                // A non-migratable model is removed from staging so it is not converted, and its
                // original text goes to the final output instead.
                File.Delete(file);
                WriteSkippedWithEwi(relative, content, result, finalOutputRoot);
              }

              break;
          }
        }
        catch (Exception ex)
        {
          Logger?.LogError(ex, $"dbt staging error in '{file}'");
        }
      });
    }
  }

  private static string BuildDdlStubLine(string relative)
  {
    // The name is the first 8 hex digits of the MD5 of the relative path, so it is the same on
    // every run and differs per model path; relative paths that share those 8 digits get the same
    // stub name.
    string hash = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(relative))).Substring(0, 8).ToLowerInvariant();
    return "CREATE OR REPLACE VIEW " + DdlStubSentinel + hash + "__ AS";
  }

  private static IEnumerable<string> EnumerateDbtSqlFiles(string projectRoot)
    => Directory.EnumerateFiles(projectRoot, "*.sql", SearchOption.AllDirectories);

  private static bool IsUnderDatabaseDirectory(string relativePath)
    => DbtPathUtils.ContainsPathSegment(relativePath, DatabaseSegment);

  private static bool IsUnderMacrosDirectory(string relativePath)
    => DbtPathUtils.ContainsPathSegment(relativePath, MacrosSegment);

  private static void WriteVerbatim(string relative, string content, string finalOutputRoot)
    => WriteFileToOutput(relative, content, finalOutputRoot);

  private void WriteSidecar(string relative, JinjaScanResult result, string sidecarsRoot, bool wasDdlWrapped = false)
  {
    // A sidecar is skipped only when there are no map entries and no stub was written; staged
    // models always pass true, so they always get a sidecar, even with zero entries.
    if (result.MapEntries.Count == 0 && !wasDdlWrapped)
    {
      return;
    }

    var sidecar = new DbtJinjaMap
    {
      SourceRelativePath = relative.Replace(Path.DirectorySeparatorChar, '/'),
      Entries = new List<JinjaMapEntry>(result.MapEntries),
      WasDdlWrapped = wasDdlWrapped ? true : null,
    };
    sidecar.WriteToFile(DbtStagingPaths.GetSidecarPath(sidecarsRoot, relative));
    Logger?.LogInformation($"dbt: tokenized {result.MapEntries.Count} Jinja call(s) in {relative}");
  }

  /// <summary>
  /// Emit a file verbatim into the output tree, preserving project-relative layout.
  /// </summary>
  private static void WriteFileToOutput(string relative, string content, string outputRoot)
  {
    string outputPath = Path.Combine(outputRoot, relative);
    string? directory = Path.GetDirectoryName(outputPath);
    // A bare file name has no directory part, so there is nothing to create.
    if (!string.IsNullOrEmpty(directory))
    {
      Directory.CreateDirectory(directory);
    }

    File.WriteAllText(outputPath, content);
  }

  private void WriteSkippedWithEwi(string relative, string originalContent, JinjaScanResult result, string finalOutputRoot)
  {
    WriteFileToOutput(relative, originalContent, finalOutputRoot);
    CollectDbtEwis(relative, originalContent, result);

    Logger?.LogWarning(
      $"dbt: skipping conversion of '{relative}' (non-migratable); emitted verbatim with " +
      "SSC-EWI-DBT0001 in Issues.csv.");
  }

  /// <summary>
  /// Record a non-migratable model so the orchestrator can emit it as an <c>SSC-EWI-DBT0001</c> row.
  /// </summary>
  private void CollectDbtEwis(string relative, string originalContent, JinjaScanResult result)
  {
    // Counts lines by splitting on newline, so "a\nb\n" gives 3 because the trailing empty piece
    // is counted.
    int lineCount = originalContent.Split('\n').Length;
    IReadOnlyList<DbtJinjaAnnotation> joints = DbtJinjaEwiBuilder.ScanAnnotations(result, lineCount);
    // A model with no annotations adds no issue row, even though it was written to output
    // unconverted.
    if (joints.Count == 0)
    {
      return;
    }

    string sourcePath = relative.Replace(Path.DirectorySeparatorChar, '/');
    // The parse error text is used only when it is the single annotation; any other mix gets the
    // generic message.
    string message = joints.Count == 1 && joints[0].IsParseError
      ? $"parse error: {result.ParseError}"
      : "This dbt model could not be processed because it contains unsupported jinja constructs.";
    // Every issue points at line 1, column 0, whatever the annotations found.
    unsupportedEwis.Add(new DbtUnsupportedEwi(sourcePath, Line: 1, Column: 0, Description: message));
  }

  private static void CopyTreeVerbatim(string inputDirectory, string outputDirectory)
  {
    // Project roots are found once, before copying, so each file is checked against every
    // project's target directory.
    IReadOnlyList<string> projectRoots = DbtProjectDetector.FindProjectRoots(inputDirectory, null);

    foreach (var file in Directory.GetFiles(inputDirectory, "*", SearchOption.AllDirectories))
    {
      if (IsUnderDbtTarget(file, projectRoots))
      {
        continue;
      }

      string relativePath = Path.GetRelativePath(inputDirectory, file);
      string destinationPath = Path.Combine(outputDirectory, relativePath);
      string? destinationDirectory = Path.GetDirectoryName(destinationPath);
      if (!string.IsNullOrEmpty(destinationDirectory))
      {
        Directory.CreateDirectory(destinationDirectory);
      }

      // Overwrite allows re-running into an existing output directory.
      File.Copy(file, destinationPath, overwrite: true);
    }
  }

  /// <summary>
  /// A file is dbt build output when it resolves under *any* detected project's own
  /// <c>target/</c> directory — multi-project inputs hold one target dir per project.
  /// </summary>
  private static bool IsUnderDbtTarget(string file, IReadOnlyList<string> projectRoots)
  {
    foreach (var projectRoot in projectRoots)
    {
      var relative = Path.GetRelativePath(projectRoot, file);
      // A path starting with ".." or still rooted lies outside this project, for example on
      // another drive, so this root does not apply.
      if (relative.StartsWith("..", StringComparison.Ordinal) || Path.IsPathRooted(relative))
      {
        continue;
      }

      // Only the first segment below the project root is tested, so a nested folder named "target"
      // deeper in the tree is still copied; the match ignores case.
      if (relative.Split(Path.DirectorySeparatorChar, '/')[0]
        .Equals("target", StringComparison.OrdinalIgnoreCase))
      {
        return true;
      }
    }

    return false;
  }
}
