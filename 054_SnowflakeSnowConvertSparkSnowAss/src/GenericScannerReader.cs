/*
 * Reads back what the generic scanner wrote. It closes the code model writer and opens an
 * assessment model reader on the directory that holds the writer's output path. It then counts the
 * scanner's file entries into FileCount and returns the word counts with excluded keywords
 * removed.
 */
using Miberia.Common.AssessmentModel.Reader;
using Miberia.Common.AssessmentModel.Writer;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Snowflake.SnowConvert.SparkSnow.Assessment
{
    public class GenericScannerReader
    {
        private ICodeModelWriter CodeModelWriter { get; set; }
        private const string GenericScanner = "GenericScanner";

        public GenericScannerReader(ICodeModelWriter codeModelWriter)
        {
            CodeModelWriter = codeModelWriter;
        }

        public int FileCount { get; private set; }

        /// <summary>
        /// Only a concrete CodeModelWriter has an output path to locate; any other writer yields an
        /// empty list and leaves FileCount as it was, which is 0 if it was never set. The writer is
        /// disposed first, so nothing more can be written through it afterwards.
        /// </summary>
        public IList<WordCountsEntry> ReadGenericScannerAssessment()
        {
            if (CodeModelWriter is CodeModelWriter writer)
            {
                CodeModelWriter.Dispose();
                var dir = Directory.GetParent(writer.OutputPath);
                var readerProvider = new AssessmentModelReader(dir.FullName);
                var reader = readerProvider.CreateCodeModelReader(GenericScanner);
                FileCount = reader.ReadFileEntries().Count();
                return GetWordCounts(reader);
            }

            return new List<WordCountsEntry>();
        }

        public static IList<WordCountsEntry> GetWordCounts(ICodeModelReader reader)
        {
            return InventoryProcessingUtils
            .GetWordCount(reader, entry => !ExcludedKeywordsList.IsExcludedKeyword(entry))
            .ToList();
        }
    }
}
