/*
 * Reads an assessment output folder. The folder holds one subfolder per code model plus
 * session-level ".pam" tables. Subfolder names other than Logs and Output are treated as code
 * model names, and each one is opened as a CodeModelReader rooted at that subfolder. Session files
 * are read through CsvObjectReader with the matching converter. A missing session file gives an
 * empty sequence, not an error.
 */
using Miberia.Common.AssessmentModel.Utils;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Common.AssessmentModel.Reader
{
    [ExcludeFromCodeCoverage]
    public class AssessmentModelReader : IAssessmentModelReader
    {
        /// <summary>
        /// The root output folder, which all code model subfolders and session files are resolved
        /// against.
        /// </summary>
        private readonly string folderPath;

        public AssessmentModelReader(string path)
        {
            folderPath = path;
        }

        /// <summary>
        /// The iterator reads nothing until it is enumerated. It then creates one reader per name
        /// without checking that the folder holds any data.
        /// </summary>
        public IEnumerable<ICodeModelReader> CreateAllCodeModelReaders()
        {
            var codeProcessorsNames = GetAllCodeModelNames();
            foreach (var codeProcessorName in codeProcessorsNames)
            {
                yield return CreateCodeModelReader(codeProcessorName);
            }
        }

        public ICodeModelReader CreateCodeModelReader(string codeProcessorName)
        {
            var fullpath = Path.Combine(folderPath, codeProcessorName);
            return new CodeModelReader(fullpath);
        }

        public IEnumerable<string> GetAllCodeModelNames()
        {
            // The Logs and Output subfolders are skipped because they are not code models. The
            // match is exact and case-sensitive, so "logs" would still be returned.
            var directories = Directory.EnumerateDirectories(folderPath);
            foreach (var directory in directories)
            {
                var name = Utils.Utils.ExtractNameFromFullPath(directory);
                if (name.Equals("Logs") || name.Equals("Output"))
                {
                    continue;
                }
                yield return name;
            }
        }

        public ProductSession GetProductSession()
        {
            // First() throws InvalidOperationException when product_session_info.pam is missing or
            // has no rows, because DeserializeObjects then yields an empty sequence.
            return DeserializeObjects<ProductSession, Execution.ProductSessionConverter>("product_session_info").First();
        }

        public IEnumerable<ExecutionError> ReadExecutionErrors() => DeserializeObjects<ExecutionError, Execution.ExecutionErrorConverter>("execution_errors");

        /// <summary>
        /// Builds "&lt;folder&gt;/&lt;fileName&gt;.pam". When the file does not exist it returns an
        /// empty sequence, so callers cannot tell an absent file from an empty table.
        /// </summary>
        private IEnumerable<TEntity> DeserializeObjects<TEntity, TConverter>(string fileName) where TEntity : class where TConverter : ITableRecordConverter<TEntity>, new()
        {
            var filePath = Path.Combine(folderPath, fileName + ".pam");
            if (!File.Exists(filePath))
            {
                return Enumerable.Empty<TEntity>();
            }
            return CsvObjectReader<TEntity>.ReadAll(filePath, new TConverter());
        }
    }
}
