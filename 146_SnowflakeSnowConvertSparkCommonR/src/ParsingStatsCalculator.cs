/*
 * Computes parsing statistics over the file inventory. It first drops ignored items. It then
 * splits the remaining files into code files and notebooks by their technology. Each group is
 * divided into files with and without parsing errors. Code files are judged by their own
 * ParseResult, and notebooks by the parsing results of their supported cells. The score compares
 * error-free files to all processed files, using two decimals. Both inventory sequences are stored
 * as given and enumerated only when GetParsingStats runs.
 */
using System.Collections.Immutable;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Reports
{
    public class ParsingStatsCalculator
    {
        private IEnumerable<FileInventoryItem> FileInventoryItems { get; }

        private IEnumerable<NotebookCellsInventoryItem> NotebookCellsInventoryItems { get; }

        public ParsingStatsCalculator(
            IEnumerable<FileInventoryItem> fileInventoryItems,
            IEnumerable<NotebookCellsInventoryItem> notebookCellsInventoryItems)
        {
            FileInventoryItems = fileInventoryItems;
            NotebookCellsInventoryItems = notebookCellsInventoryItems;
        }

        /// <summary>
        /// Retrieves parsing statistics from inventory items.
        /// </summary>
        public ParsingStats GetParsingStats()
        {
            // Materializing the list once means both splits and the total count use the same
            // snapshot, rather than each re-running the Ignored filter.
            var processedFiles = GetProcessedFiles().ToImmutableList();
            var (parsingErrorCodeFiles, noErrorCodeFiles) = GetProcessedCodeFiles(processedFiles);
            var (parsingErrorNotebookFiles, noErrorNotebooksFiles) = GetProcessedNotebookFiles(processedFiles);

            // For example, with 10 processed files, 8 error-free code files and 1 notebook whose
            // checked cells all parsed, the values 9 and 10 are passed with precision 2.
            var parsingScore = CalculateParsingScore(
                noErrorCodeFiles.Concat(noErrorNotebooksFiles).Count(),
                processedFiles.Count);

            // Each group combines its error and error-free lists, so these counts equal the
            // processed code files and the processed notebook files.
            var codeFiles = noErrorCodeFiles.Concat(parsingErrorCodeFiles);
            var notebookFiles = noErrorNotebooksFiles.Concat(parsingErrorNotebookFiles);

            return new ParsingStats
            {
                ProcessedCodeFiles = codeFiles.Count(),
                ProcessedNotebookFiles = notebookFiles.Count(),
                ProcessedCodeFilesWithParsingErrors = parsingErrorCodeFiles.Count,
                ProcessedNotebookFilesWithParsingErrors = parsingErrorNotebookFiles.Count,
                ParsingScore = parsingScore
            };
        }

        private static double CalculateParsingScore(
            int totalProcessedFilesWithoutParsingErrors,
            int totalProcessedFiles)
        {
            return CalculatorUtils.CalculatePercentage(totalProcessedFilesWithoutParsingErrors, totalProcessedFiles, 2);
        }

        private static bool IsNotebook(FileInventoryItem fileInventoryItem)
        {
            // Only these four technologies count as notebooks. Any other technology is treated as
            // a code file and judged by its ParseResult.
            return fileInventoryItem.Technology is Technology.JupyterNotebook or Technology.DatabricksPythonNotebook
                or Technology.ScalaJupyterNotebook or Technology.DatabricksScalaNotebook;
        }

        private static (IList<FileInventoryItem> ParsingErrorCodeFiles, IList<FileInventoryItem>
            NoParsingErrorCodeFiles) GetProcessedCodeFiles(IEnumerable<FileInventoryItem> processedFiles)
        {
            var processedCodeFiles = processedFiles.Where(item => !IsNotebook(item));
            var parsingErrorFiles = new List<FileInventoryItem>();
            var noParsingErrorCodefiles = new List<FileInventoryItem>();

            foreach (var item in processedCodeFiles)
            {
                // Any ParseResult other than Successful counts as a parsing error.
                if (item.ParseResult == ParseResult.Successful)
                {
                    noParsingErrorCodefiles.Add(item);
                }
                else
                {
                    parsingErrorFiles.Add(item);
                }
            }

            return (parsingErrorFiles, noParsingErrorCodefiles);
        }

        private (IList<FileInventoryItem> ParsingErrorNotebookFiles, IList<FileInventoryItem>
            NoParsingErrorNotebookFiles) GetProcessedNotebookFiles(IEnumerable<FileInventoryItem> processedFiles)
        {
            var processedNotebookFiles = processedFiles.Where(IsNotebook);
            var parsingErrorProcessedNotebookFiles = new List<FileInventoryItem>();
            var noParsingErrorProcessedNotebookFiles = new List<FileInventoryItem>();

            foreach (var processedNotebookFile in processedNotebookFiles)
            {
                // Only cells belonging to this file with SupportedStatus true are checked, and
                // each cell's ParsingResult must equal the exact string "Successful". A notebook
                // with no such cells counts as error-free, because All returns true on an empty
                // sequence. The whole cell inventory is scanned once for each notebook.
                if (NotebookCellsInventoryItems
                    .Where(
                        item => string
                            .Equals(item.FileId, processedNotebookFile.FileId) && item.SupportedStatus)
                    .All(item => string.Equals(item.ParsingResult, "Successful")))
                {
                    noParsingErrorProcessedNotebookFiles.Add(processedNotebookFile);
                }
                else
                {
                    parsingErrorProcessedNotebookFiles.Add(processedNotebookFile);
                }
            }

            return (parsingErrorProcessedNotebookFiles, noParsingErrorProcessedNotebookFiles);
        }

        /// <summary>
        /// Ignored items are left out of both the score's numerator and its denominator.
        /// </summary>
        private IEnumerable<FileInventoryItem> GetProcessedFiles() =>
            FileInventoryItems.Where(item => !item.Ignored);
    }
}
