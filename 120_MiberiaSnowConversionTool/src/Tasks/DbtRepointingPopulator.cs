/*
 * Adds dbt rows to the repointing report. The EWI issues are first counted per parent file. Then
 * each existing file under the output path whose slash-normalized relative path is in the model
 * set or the unsupported set becomes one report item. That item's status comes from unsupported
 * membership first and the issue count second. An error on any file is logged and that file is
 * skipped.
 */
using System.ComponentModel.Composition;
using System.IO;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Issues;

namespace Miberia.Snow.ConversionTool.Tasks;

[Export]
public class DbtRepointingPopulator
{
    private const string DbtTechnology = "dbt";

    public static void PopulateRepointingReport(
        IEtlAndBiRepointingCalculator calculator,
        IEwiProcessor ewiProcessor,
        string outputPath,
        IReadOnlySet<string> dbtModelRelativePaths,
        IReadOnlySet<string> dbtUnsupportedPaths,
        IEnumerable<string> filePaths,
        ILogger? logger)
    {
        // The lookup is built once, before the loop, and every file is matched against it.
        Dictionary<string, int> ewiByFilePath = BuildEwiLookup(ewiProcessor);

        foreach (string filePath in filePaths)
        {
            try
            {
                if (!File.Exists(filePath))
                {
                    continue;
                }

                string relativePath = Path.GetRelativePath(outputPath, filePath);
                // Files outside the output path produce a relative path starting with "..", so
                // with output "/out" the file "/other/x.sql" gives "../other/x.sql" and is
                // skipped.
                if (relativePath.StartsWith("..", StringComparison.Ordinal))
                {
                    continue;
                }

                // Separators are normalized to '/', so entries in both sets must use forward
                // slashes and be relative to the output path.
                string normalizedRelative = relativePath.Replace(Path.DirectorySeparatorChar, '/');
                bool isUnsupported = dbtUnsupportedPaths.Contains(normalizedRelative);
                bool isModel = dbtModelRelativePaths.Contains(normalizedRelative);

                if (!isUnsupported && !isModel)
                {
                    continue;
                }

                EtlAndBiRepointStatus repointStatus;
                string statusReason;

                // Unsupported takes precedence over issue counts. A listed model with 2 issues
                // becomes PartiallySupported with "Converted with 2 conversion issue(s)…", and a
                // model with no issues becomes Repointed.
                if (isUnsupported)
                {
                    repointStatus = EtlAndBiRepointStatus.Unsupported;
                    statusReason  = "Contains unsupported Jinja constructs; manual migration required.";
                }
                else if (ewiByFilePath.TryGetValue(normalizedRelative, out int ewiCount))
                {
                    repointStatus = EtlAndBiRepointStatus.PartiallySupported;
                    statusReason  = $"Converted with {ewiCount} conversion issue(s); review EWI comments in output.";
                }
                else
                {
                    repointStatus = EtlAndBiRepointStatus.Repointed;
                    statusReason  = string.Empty;
                }

                calculator.Add(new EtlAndBiRepointingReportItem
                {
                    Technology               = DbtTechnology,
                    Type                     = "Model",
                    Subtype                  = "SQL Model",
                    FullName                 = normalizedRelative,
                    FileName                 = Path.GetFileName(filePath),
                    ContainsSql              = true,
                    Status                   = repointStatus,
                    PendingWork              = repointStatus != EtlAndBiRepointStatus.Repointed,
                    PendingWorkDescription   = statusReason,
                });
            }
            catch (Exception ex)
            {
                // The exception is swallowed so the remaining files are still processed, and it is
                // logged only when a logger is given.
                if (logger is not null)
                {
                    logger.LogError(ex, "dbt report population error for '{FilePath}'", filePath);
                }
            }
        }
    }

    /// <summary>
    /// A null processor gives an empty lookup, so every listed model is then Repointed. Keys ignore
    /// case, so a file matches when its ParentFile, with separators normalized, equals the relative
    /// path apart from case.
    /// </summary>
    private static Dictionary<string, int> BuildEwiLookup(IEwiProcessor? ewiProcessor)
    {
        var lookup = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        if (ewiProcessor is null)
        {
            return lookup;
        }

        foreach (EwiInfo issue in ewiProcessor.Issues)
        {
            string normalizedParent = issue.ParentFile.Replace(Path.DirectorySeparatorChar, '/');
            // Each issue adds one to its file's count, so three issues with the same parent give
            // 3.
            lookup[normalizedParent] = lookup.TryGetValue(normalizedParent, out int existing)
                ? existing + 1
                : 1;
        }

        return lookup;
    }
}
