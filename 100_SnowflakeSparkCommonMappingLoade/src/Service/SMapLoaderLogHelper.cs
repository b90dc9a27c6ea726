/*
 * Formats loader messages and sends them to an optional logger. Error messages are also stored in
 * a list that lasts as long as the helper. The file count is only logged, while directory, parse
 * and duplicate problems are both logged and stored.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Parser;
using Microsoft.Extensions.Logging;

namespace Snowflake.SparkCommon.MappingLoader.Service
{
    [ExcludeFromCodeCoverage]
    internal class SMapLoaderLogHelper
    {
        private const string InputDirectoryNotFoundLogMessageFormat = "The directory ({0}) cannot be found.";
        private const string FileLoadCountMessageFormat = "[SMA] Total .map files load: {0}";
        private const string DuplicatedMappingMessageFormat = "[SMA] The mapping for {0} to {1} already exists (target {2} was ignored).";
        private const string FileWithParsingErrorsMessageFormat = "[SMA] File {0} has parsing errors.";
        public SMapLoaderLogHelper(ILogger logger)
        {
            Logger = logger;
            ErrorList = new List<string>();
        }

        /// <summary>
        /// May be null, and every call uses ?., so messages are still collected in ErrorList when
        /// there is no logger.
        /// </summary>
        private ILogger Logger { get; }

        /// <summary>
        /// Nothing here ever clears this list, and GetErrorMessageList returns this same instance,
        /// so it grows across repeated loads.
        /// </summary>
        private IList<string> ErrorList { get; }

        public IList<string> GetErrorMessageList()
        {
            return ErrorList;
        }

        public void LogLoadFilesCount(int count)
        {
            var message = string.Format(FileLoadCountMessageFormat, count);
            Logger?.LogInformation(message);
        }

        public void LogInputDirectoryError(string inputDirectory)
        {
            var message = string.Format(InputDirectoryNotFoundLogMessageFormat, inputDirectory);
            ErrorList.Add(message);
            Logger?.LogError(message);
        }

        /// <summary>
        /// Each parse error becomes its own list entry, using its ToString text.
        /// </summary>
        public void LogParserErrors(IList<ParseError> errors)
        {
            foreach (var parseError in errors)
            {
                ErrorList.Add(parseError.ToString());
                Logger?.LogError(parseError.ToString());
            }
        }

        /// <summary>
        /// The arguments fill the format by position: the existing target goes in {1} and the
        /// ignored target in {2}.
        /// </summary>
        public void LogDuplicatedMapping(string sourceName, string targetName, string targetFullname)
        {
            var message = string.Format(DuplicatedMappingMessageFormat, sourceName, targetName, targetFullname);
            ErrorList.Add(message);
            Logger?.LogError(message);
        }

        public void LogFileWithParsingError(string file)
        {
            var message = string.Format(FileWithParsingErrorsMessageFormat, file);
            ErrorList.Add(message);
            Logger?.LogError(message);
        }
    }
}
