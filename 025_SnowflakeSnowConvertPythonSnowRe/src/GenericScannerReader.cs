using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Miberia.Common.AssessmentModel.Writer;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Snowflake.SnowConvert.SparkCommon.Assessment;

namespace Snowflake.SnowConvert.PythonSnow.Reports
{
    /// <summary>
    /// Metrics reader that reads metrics from the Generic Scanner.
    /// </summary>
    public class GenericScannerReader
    {
        // The codeProcessorName used to extract or get the result of the scanner
        private const string GenericScanner = "GenericScanner";
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="codeModelWriter">The writer whose output is read to extract the scanner result</param>
        public GenericScannerReader(ICodeModelWriter codeModelWriter)
        {
            CodeModelWriter = codeModelWriter;
        }

        /// <summary>
        /// Gets the number of files processed by the scanner.
        /// </summary>
        public int FileCount { get; private set; }
        private ICodeModelWriter CodeModelWriter { get; set; }

        /// <summary>
        /// Gets the word counts from the code processed.
        /// </summary>
        /// <param name="reader">The reader to get the word count from.</param>
        /// <returns>A list of <see cref="WordCountsEntry"/>.</returns>
        public static IList<WordCountsEntry> GetWordCounts(ICodeModelReader reader)
        {
            // Keeps only words that are not excluded keywords.
            return InventoryProcessingUtils.GetWordCount(reader, entry => !ExcludedKeywordsList.IsExcludedKeyword(entry)).ToList();
        }

        /// <summary>
        /// Reads the result of the Generic Scanner.
        /// </summary>
        /// <returns>A list of word counts <see cref="WordCountsEntry"/>.</returns>
        public IList<WordCountsEntry> ReadGenericScannerAssessment()
        {
            // Only the concrete CodeModelWriter exposes OutputPath; any other writer yields an
            // empty list and FileCount stays 0.
            if (CodeModelWriter is CodeModelWriter codeModelWriter)
            {
                // The writer is disposed before its output is read back, so it cannot be used to
                // write again after this call.
                CodeModelWriter.Dispose();
                // Scanner results are looked up in the parent folder of the writer's output path,
                // under the GenericScanner processor name.
                var reader = new Miberia.Common.AssessmentModel.Reader.AssessmentModelReader(Directory.GetParent(codeModelWriter.OutputPath).FullName).CreateCodeModelReader(GenericScanner);
                FileCount = reader.ReadFileEntries().Count();

                return GetWordCounts(reader);
            }

            return new List<WordCountsEntry>();
        }

    }
}
