/*
 * Handles source files whose parse produced errors, one item at a time through UpdateItem. A file
 * that has fatal errors, is not in filesToIgnore and is not .sql or .hql gets an issue registered
 * and an error logged under its file id. In Full execution mode it also gets an output copy of its
 * original text, preceded by a commented banner that describes the error. Any other file that
 * still carries errors only gets the issue and the log entry. The error location is read first
 * from the first line of the pretty-printed source and otherwise from the first recorded parser
 * error, and the AST builder is returned unchanged in every case.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Parser;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Miberia.Assessment.AssessmentMode.Interfaces;
using static Miberia.Common.Tasks.EFCustomTask;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Logging.FileId;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnow.Assessment;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using static Snowflake.SnowConvert.SparkCommon.Utils.CommentsHelper;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks
{
    [ExcludeFromCodeCoverage]
    public class ParsingErrorsTask : ItemsTaskBase
    {
        /// <summary>
        /// Passed to CommentCode as the line-comment marker, so the banner above the copied input
        /// is commented out in the output file.
        /// </summary>
        private const string CommentToken = "//";
        private const string FileNotConvertedMessage =
            "This file was not converted, so it is expected to still have references to the Spark API";

        private readonly IFileSystem fileSystem;
        private readonly IAssessmentContext assessmentContext;

        /// <summary>
        /// The greedy prefix backtracks to the last quoted pair that has no quote after it. For
        /// example, "mismatched input 'x' expecting 'y'" captures "y".
        /// </summary>
        private static readonly Regex LastQuotedValue = new("^.*'([^']*)'[^']*$");

        [TaskParam(Required = true)] protected readonly string inputPath;

        [TaskParam(Required = true)] protected readonly string outputPath;

        [TaskParam] protected ICodeModelWriter codeModelWriter;

        /// <summary>
        /// Nullable; only ExecutionMode.Full leads to an output file being written, so null or any
        /// other mode only registers and logs.
        /// </summary>
        [TaskParam(Required = true)] private ExecutionMode? ExecutionModeValue;

        [TaskParam(Required = true)] private IFileIdStorage fileIdStorage;

        /// <summary>
        /// Compared against item.Name, so entries must use the same form of the path as the parsed
        /// items.
        /// </summary>
        [TaskParam(Required = true)] private ISet<string> filesToIgnore;

        public ParsingErrorsTask() : base("Processing parsing errors", true)
        {
            fileSystem = new FileSystem();
            // Stays null and is passed as such into every PySclTasksContext built by
            // GetEwiMessage.
            assessmentContext = null;
        }

        public override RepositoryItemBuilder UpdateItem(IAstSource item, ref AstSourceBuilder builder)
        {
            var astSource = item as AstSource;

            // Ignored files, files without fatal errors and SQL/HQL files fall through to the
            // lighter recovered-error check.
            if (!ShouldProcessThisFile(item))
            {
                CheckForRecoveredParsingErrors(astSource);
                return builder;
            }

            ProcessParsingError(astSource);
            return builder;
        }

        private static string GetLastTokenTextFromMessage(ImmutableArray<string> firstErrorMessage)
        {
            // Only the first message string is read; when it has no quoted value, the token is
            // empty.
            var match = LastQuotedValue.Match(firstErrorMessage[0]);
            return match.Success ? match.Groups[1].Value : string.Empty;
        }

        private static string PrintSource(AstSource astSource)
        {
            return PrettyPrintUtils.SclPrettyPrint(astSource, false);
        }

        private static string GetParsingErrorLocationMessage(IParsingErrorLocation parsingErrorLocation)
        {
            return
                $"The parsing error was found at: line {parsingErrorLocation.Line}, column {parsingErrorLocation.Column}. When trying to parse '{parsingErrorLocation.Token}'.";
        }

        private static string GetParsingErrorMessage(string ewiMessage, IParsingErrorLocation parsingErrorLocation)
        {
            var parsingErrorBuilder = new StringBuilder();
            // The closing banner is appended without a newline, because GetParsingErrorOutputCode
            // adds one before the original code.
            var commentStart = new string('*', 118);
            var parsingErrorLocationMessage = GetParsingErrorLocationMessage(parsingErrorLocation);

            parsingErrorBuilder.AppendLine(commentStart);
            parsingErrorBuilder.AppendLine(ewiMessage);
            parsingErrorBuilder.AppendLine(parsingErrorLocationMessage);
            parsingErrorBuilder.AppendLine(FileNotConvertedMessage);
            parsingErrorBuilder.Append(commentStart);
            return parsingErrorBuilder.ToString();
        }

        private static IParsingErrorLocation GetParsingErrorLocation(AstSource source)
        {
            // Splitting on each character of the newline means "\r\n" produces empty entries
            // between lines, but element 0 is still the first printed line.
            var firstLine = PrintSource(source).Split(Environment.NewLine.ToCharArray()).FirstOrDefault() ??
                            string.Empty;
            var matchCollection = new Regex(@"'([^']+)' @\((\d+), (\d+)\)").Matches(firstLine);
            var line = 0;
            var column = 0;
            var token = string.Empty;

            if (matchCollection.Any())
            {
                // Skip(1) drops the whole-match group, leaving [token, line, column]; when the
                // line holds several matches, the last one wins.
                var values = matchCollection.Last().Groups.Values
                    .Skip(1)
                    .Select(x => x.Value)
                    .ToArray();
                // A missing or non-numeric capture falls back to 0 rather than failing.
                line = int.TryParse(values.ElementAtOrDefault(1), out var l) ? l : 0;
                column = int.TryParse(values.ElementAtOrDefault(2), out var c) ? c : 0;
                token = values.ElementAtOrDefault(0);
            }
            else if (source.Errors.Count > 0)
            {
                // Fallback: the first parser error supplies the line and column, and its first
                // message supplies the token.
                var parseError = source.Errors[0];
                line = parseError.Line;
                column = parseError.Column;
                token = GetLastTokenTextFromMessage(parseError.Message);
            }

            return new ParsingErrorLocation(token, line, column);
        }

        private void CheckForRecoveredParsingErrors(AstSource source)
        {
            if (source.Errors.Count > 0)
            {
                var fileName = source.Name;
                var nodeType = source.GetType().ToString();
                var parsingErrorLocation = GetParsingErrorLocation(source);
                // The returned text is discarded; the call is made only so the issue gets
                // registered.
                GetEwiMessage(fileName, nodeType, parsingErrorLocation);

                LogFileWithParsingErrorsWasIdentified(fileName);
            }
        }

        private string GetEwiMessage(string fileName, string nodeType, IParsingErrorLocation parsingErrorLocation)
        {
            // A fresh context and EwiCatalog are built on each call, so nothing is shared between
            // files here.
            var pySclTasksContext = new PySclTasksContext(codeModelWriter, assessmentContext, Logger, new SparkCommon.Issues.EwiCatalog());
            // The issue is registered against the path relative to inputPath, not the absolute
            // file name.
            var relativeInputPath = PathsHelper.TrimStartPath(fileName, inputPath);
            var issueSparkCode = SclIssueResources.GetInstance().FileWithParsingErrorsIssueCode;

            // The returned text becomes the first line inside the banner when ProcessParsingError
            // writes an output file.
            return pySclTasksContext.IssueManager.GetAndRegisterIssue(issueSparkCode, projectId,
                relativeInputPath, 0, parsingErrorLocation.Line, parsingErrorLocation.Column, nodeType, true);
        }

        private void CreateOutputFile(string sourceName, string parsingErrorMessage)
        {
            try
            {
                var newOutputCode = GetParsingErrorOutputCode(sourceName, parsingErrorMessage, CommentToken);
                var fileName = PathsHelper.TrimStartPath(sourceName, inputPath);
                // Mirrors the item's position below inputPath under outputPath, so subfolder
                // structure is kept.
                var outputFilePath = Path.Combine(outputPath, fileName);

                DirectoriesHelper.CreateDirectory(outputPath);
                FilesHelper.CreateFile(outputFilePath, newOutputCode);
            }
            catch (Exception exception)
            {
                // Failures are logged and not rethrown, so one unwritable file does not stop the
                // task from handling the rest.
                Logger?.LogError("{SourceName}{colonSign}Error {SourceName} {FileName} {Message} {Source} {StackTrace}",
                    sourceName, "₡", sourceName, Path.GetFileName(sourceName),
                    exception.Message, exception.Source, exception.StackTrace);
            }
        }

        private string GetParsingErrorOutputCode(string sourceName, string parsingErrorMessage, string commentToken)
        {
            // Reads the raw file from disk rather than printing the AST, so the output keeps the
            // original text exactly below the banner.
            var inputCode = fileSystem.File.ReadAllText(sourceName);
            return CommentCode(parsingErrorMessage, commentToken) + Environment.NewLine + inputCode;
        }

        private void ProcessParsingError(AstSource source)
        {
            var fileName = source.Name;
            var nodeType = source.GetType().ToString();
            var parsingErrorLocation = GetParsingErrorLocation(source);
            var ewiMessage = GetEwiMessage(fileName, nodeType, parsingErrorLocation);

            LogFileWithParsingErrorsWasIdentified(fileName);

            if (ExecutionModeValue is ExecutionMode.Full)
            {
                var parsingErrorMessage = GetParsingErrorMessage(ewiMessage, parsingErrorLocation);
                CreateOutputFile(fileName, parsingErrorMessage);
            }
        }

        private void LogFileWithParsingErrorsWasIdentified(string fileName)
        {
            // The log uses the id from fileIdStorage in place of the file name.
            var loggerFileId = fileIdStorage.Get(fileName);
            var fileErrorMessage = "File: " + loggerFileId + " has parsing errors";
            Logger?.LogError($"{{FileName}}{{Separator}}{{Message}}", loggerFileId, "₡",
                fileErrorMessage);
        }

        private bool ShouldProcessThisFile(IAstSource item)
        {
            var fileName = item.Name;
            var fileToBeIgnored = filesToIgnore.Contains(fileName);
            var hasFatalErrors = SourceUtils.HasFatalErrors(item);
            var isSqlFile = IsSqlFile(fileName);
            // All three conditions must hold: not ignored, has fatal errors, and not SQL/HQL.
            return !fileToBeIgnored && hasFatalErrors && !isSqlFile;
        }

        private bool IsSqlFile(string fileName)
        {
            var extension = fileSystem.Path.GetExtension(fileName);
            // string.Equals here is ordinal and case-sensitive, so ".SQL" or ".Hql" are not
            // treated as SQL files.
            var containsSqlExtension = extension.Equals(".sql");
            var containsHqlExtension = extension.Equals(".hql");
            return containsSqlExtension || containsHqlExtension;
        }
    }
}
