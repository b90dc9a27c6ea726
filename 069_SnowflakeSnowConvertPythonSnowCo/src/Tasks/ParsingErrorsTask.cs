/*
 * Handles parsed sources that failed to parse. A file with fatal errors (not ignored, not SQL)
 * gets an issue registered and an error logged. It is then copied to the output folder with that
 * message commented in as a header. Every other file only has its recovered parsing errors
 * reported as issues. Error locations come from the first pretty-printed line of the tree or,
 * failing that, from the parser's error messages via three regexes, and issues go through a
 * PySclTasksContext built anew for each registration.
 */
using System.IO.Abstractions;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Parser;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using static Miberia.Common.Tasks.EFCustomTask;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.SparkCommon.Logging.FileId;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Issues;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.PythonSnow.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

[ExcludeFromCodeCoverage]
public class ParsingErrorsTask : ItemsTaskBase
{
    /// <summary>
    /// Comment prefixes picked per source type by GetCommentToke and applied to each header line by
    /// CommentsHelper.CommentCode.
    /// </summary>
    private const string PythonCommentToken = "#";
    private const string ScalaCommentToken = "//";
    /// <summary>
    /// Closing sentence of the header in both GetParsingErrorMessage overloads.
    /// </summary>
    private const string FileNotConvertedMessage = "This file was not converted, so it is expected to still have references to the Spark API";

    private readonly IFileSystem fileSystem;
    private readonly IAssessmentContext assessmentContext;

    /// <summary>
    /// Trimmed from file names before recovered issues are registered, and its full form is cut out
    /// of the source directory to rebuild the relative path under outputPath.
    /// </summary>
    [TaskParam(Required = true)]
    private readonly string inputPath;

    [TaskParam(Required = true)]
    private readonly string outputPath;

    [TaskParam]
    private ICodeModelWriter codeModelWriter;

    [TaskParam(Required = true)]
    private ExecutionMode? ExecutionModeValue;

    [TaskParam(Required = true)]
    private IFileIdStorage fileIdStorage;

    /// <summary>
    /// Compared with the source name exactly; an ignored file is never rewritten but still goes
    /// through the recovered-error check.
    /// </summary>
    [TaskParam(Required = true)]
    private ISet<string> filesToIgnore;

    [TaskParam(Required = true)]
    private IEwiCatalog ewiCatalog;

    /// <summary>
    /// Group 1 leaves out the leading space, so a message ending in " at cell 3" yields "at cell
    /// 3", which becomes the issue's additional text.
    /// </summary>
    private static readonly Regex CellRegex = new(@" (at cell [0-9]+)", RegexOptions.Compiled);
    /// <summary>
    /// The greedy ^.* plus [^']*$ make group 1 the last quoted value, e.g. "expected ';' got 'x'"
    /// gives x.
    /// </summary>
    private static readonly Regex LastQuotedValue = new(@"^.*'([^']*)'[^']*$");
    private static readonly Regex LastTokenWithLocation = new(@"'([^']*)' at line (\d+), column (\d+)[^']*$");

    public ParsingErrorsTask(IFileSystem fileSystem, bool parallelize) : base("Processing parsing errors", parallelize)
    {
        this.fileSystem = fileSystem;
        assessmentContext = null;
    }

    /// <summary>
    /// The builder is handed back untouched in every path; the work here is done through issues,
    /// logs and output files.
    /// </summary>
    public override RepositoryItemBuilder UpdateItem(IAstSource item, ref AstSourceBuilder builder)
    {
        var source = item as AstSource;
        // Files that are ignored, SQL or without fatal errors are not rewritten, but may still
        // carry errors the parser recovered from.
        if (!ShouldProcessThisFile(source))
        {
            CheckForRecoveredParsingErrors(source);

            return builder;
        }

        // Only a PySource can report a custom error; that case is handled as mixed indentation.
        if (HasCustomErrors(source))
        {
            ProcessCustomError(source);
        }
        else
        {
            ProcessParsingError(source);
        }

        return builder;
    }

    /// <summary>
    /// This method checks if the file was parsed with recovery and has errors.
    /// </summary>
    private void CheckForRecoveredParsingErrors(AstSource source)
    {
        var fileName = source.Name;
        // Python, Scala and notebook JSON sources report one issue per recorded error instead of
        // one per file.
        if (source is SclSource || source is PySource || source is Json.AST.JsonSource)
        {
            ReportErrorsFromErrorCollection(source);
            return;
        }

        // Other source types register a single file-level issue, and only when they have errors
        // and are not SQL.
        if (SqlUtils.IsSqlFile(source.Name) || source.Errors.Count <= 0)
        {
            return;
        }

        var nodeType = source.GetType().ToString();
        var parsingErrorLocation = GetParsingErrorLocation(source);
        GetEwiMessage(source, fileName, nodeType, parsingErrorLocation);
        LogFileWithParsingErrorsWasIdentified(fileName);
    }

    private void ReportErrorsFromErrorCollection(AstSource source)
    {
        var fileName = source.Name;
        // A file with no errors is neither logged nor reported.
        if (source.Errors.Count <= 0) return;

        // Logged once per file, before the per-error issues.
        LogFileWithParsingErrorsWasIdentified(fileName);

        foreach (var error in source.Errors)
        {
            // An error with no node and code 0 produces no issue.
            if (error.Node == null && error.Code == 0)
            {
                continue;
            }
            var parsingErrorLocation = GetFailedTokenLocation(error);
            var nodeType = source.GetType().ToString();
            var additionalText = GetCellMessageIfExists(error);
            // The code depends only on the source type, so a notebook's JSON errors count as
            // Python ones.
            var parsingErrorIssueCode = GetErrorCodeForParsingWithRecovery(source);
            GetEwiMessageForRecovered(fileName, nodeType, parsingErrorLocation, parsingErrorIssueCode, additionalText);
        }
    }

    private static string GetErrorCodeForParsingWithRecovery(AstSource source)
    {
        return source is not SclSource ? SmaIssues.Python.ParsingErrorWithRecovery : SmaIssues.Scala.ParsingErrorWithRecovery;
    }

    /// <summary>
    /// Only the first message string is inspected; an empty message array gives an empty string.
    /// </summary>
    private static string GetCellMessageIfExists(ParseError firstError)
    {
        if (firstError.Message.Length > 0)
        {
            var match = CellRegex.Match(firstError.Message[0]);
            if (match.Success)
            {
                return match.Groups[1].Value;
            }
        }
        return string.Empty;
    }


    private string GetEwiMessageForRecovered(string fileName, string nodeType, IParsingErrorLocation parsingErrorLocation, string parsingErrorIssueCode, string additionalText = "")
    {
        var context = new PySclTasksContext(codeModelWriter, assessmentContext, Logger, ewiCatalog);
        // The issue is recorded against the path relative to inputPath rather than the full source
        // path.
        var ewiFileName = fileName.TrimStartPath(inputPath);
        return context.IssueManager.GetAndRegisterIssue(parsingErrorIssueCode, projectId,
            ewiFileName, 0, parsingErrorLocation.Line, parsingErrorLocation.Column,
            nodeType, true, additionalText);
    }

    private static bool HasCustomErrors(AstSource astSource) => astSource is PySource pySource && pySource.HasCustomError();

    /// <summary>
    /// Pretty-prints the tree and searches its first line for 'token' @(line, col). The last match
    /// wins, so "'a' @(4, 10) ... 'b' @(6, 2)" gives b at 6, 2. Without a match the first parser
    /// error is used, and with no errors either the result is an empty token at 0, 0.
    /// </summary>
    private static IParsingErrorLocation GetParsingErrorLocation(AstSource astSource)
    {
        var sourceAsText = PrintSource(astSource) ?? string.Empty;
        // Splitting on each newline character still leaves the first line as element zero when
        // lines end in "\r\n".
        var firstLine = sourceAsText.Split(Environment.NewLine.ToCharArray()).FirstOrDefault() ?? string.Empty;
        var regex = new Regex(@"'([^']+)' @\((\d+), (\d+)\)");
        var matches = regex.Matches(firstLine);

        var line = 0;
        var col = 0;
        var token = string.Empty;

        if (matches.Any())
        {
            // Skip(1) drops the whole-match group, leaving token, line and column at indexes 0, 1
            // and 2; unparsable numbers fall back to 0.
            var groups = matches.Last().Groups.Values
                .Skip(1)
                .Select(x => x.Value).ToArray();
            line = int.TryParse(groups.ElementAtOrDefault(1), out var aux) ? aux : 0;
            col = int.TryParse(groups.ElementAtOrDefault(2), out aux) ? aux : 0;
            token = groups.ElementAtOrDefault(0);
        }
        else if (astSource.Errors.Count > 0)
        {
            var firstError = astSource.Errors[0];
            var failedTokenLocation = GetFailedTokenLocation(firstError);
            line = failedTokenLocation.Line;
            col = failedTokenLocation.Column;
            token = failedTokenLocation.Token;
        }

        return new ParsingErrorLocation(token, line, col);
    }

    private static string PrintSource(AstSource astSource)
    {
        return astSource switch
        {
            PySource => PrettyPrintUtils.PyPrettyPrint(astSource, false),
            SclSource => PrettyPrintUtils.SclPrettyPrint(astSource, false),
            _ => null
        };
    }

    /// <summary>
    /// The parser's error stands at the start of the construct it could not parse; the message's last token
    /// ("FAILED TOKEN: ':' at line 5, column 7.") is where it failed, and the location reported with that token.
    /// </summary>
    private static IParsingErrorLocation GetFailedTokenLocation(ParseError error)
    {
        // With no message the pattern fails and the location falls back to the error's own line
        // and column, paired with the last quoted token of the message.
        var match = LastTokenWithLocation.Match(error.Message.FirstOrDefault() ?? string.Empty);
        return match.Success
            ? new ParsingErrorLocation(match.Groups[1].Value, int.Parse(match.Groups[2].Value), int.Parse(match.Groups[3].Value))
            : new ParsingErrorLocation(GetLastTokenTextFromMessage(error.Message), error.Line, error.Column);
    }

    private static string GetLastTokenTextFromMessage(System.Collections.Immutable.ImmutableArray<string> firstErrorMessage)
    {
        var match = LastQuotedValue.Match(firstErrorMessage[0]);
        if (match.Success)
        {
            return match.Groups[1].Value;
        }
        return string.Empty;
    }

    /// <summary>
    /// Short header used for mixed indentation: the issue message and the closing note, with no
    /// border or location.
    /// </summary>
    private static string GetParsingErrorMessage(string ewiMessage)
    {
        var stringMessage = new StringBuilder();

        stringMessage.AppendLine(ewiMessage);
        stringMessage.Append(FileNotConvertedMessage);

        return stringMessage.ToString();
    }

    /// <summary>
    /// Full header: a border of 118 asterisks, the issue message, the location sentence, the
    /// closing note and the border again.
    /// </summary>
    private static string GetParsingErrorMessage(string ewiMessage, IParsingErrorLocation parsingErrorLocation)
    {
        var stringMessage = new StringBuilder();
        var topAndBottomLine = new string('*', 118);
        var locationMessage = GetParsingErrorLocationMessage(parsingErrorLocation);

        stringMessage.AppendLine(topAndBottomLine);

        stringMessage.AppendLine(ewiMessage);
        stringMessage.AppendLine(locationMessage);
        stringMessage.AppendLine(FileNotConvertedMessage);
        stringMessage.Append(topAndBottomLine);

        return stringMessage.ToString();
    }

    private static string GetParsingErrorLocationMessage(IParsingErrorLocation parsingErrorLocation)
    {
        return
            $"The parsing error was found at: line {parsingErrorLocation.Line}, column {parsingErrorLocation.Column}. When trying to parse '{parsingErrorLocation.Token}'.";
    }

    /// <summary>
    /// Returns null for sources that are neither Python nor Scala (a notebook's JSON has no comments), so such a
    /// file is copied without the header.
    /// </summary>
    private static string GetCommentToke(AstSource astSource) =>
        astSource switch
        {
            PySource => PythonCommentToken,
            SclSource => ScalaCommentToken,
            _ => null
        };

    /// <summary>
    /// Returns null for sources that are neither Python (a notebook included) nor Scala.
    /// </summary>
    private static IIssue GetParsingErrorIssue(AstSource astSource)
    {
        // A notebook (JSON source) of this task is a Python one, as GetErrorCodeForParsingWithRecovery reads it.
        var isPyCode = astSource is PySource or Json.AST.JsonSource;
        var code = string.Empty;

        if (isPyCode)
        {
            code = SmaIssues.Python.ParsingError;
        }

        if (astSource is SclSource)
        {
            code = SmaIssues.Scala.ParsingError;
        }

        if (string.IsNullOrEmpty(code))
        {
            return null;
        }

        var issueType = new IssueType(
                  "This code section has parsing errors",
                  IssueCategory.Warning,
                  string.Empty);

        return new Issue(code, issueType);
    }

    /// <summary>
    /// An explicit issue takes precedence over the one derived from the source type; the returned
    /// message becomes the header text.
    /// </summary>
    private string GetEwiMessage(AstSource astSource, string fileName, string nodeType, IParsingErrorLocation parsingErrorLocation, IIssue issue = null)
    {
        var context = new PySclTasksContext(codeModelWriter, assessmentContext, Logger, ewiCatalog);
        var issueToRegister = issue ?? GetParsingErrorIssue(astSource);

        return context.IssueManager.RegisterIssue(issueToRegister, projectId,
            fileName, 0, parsingErrorLocation.Line, parsingErrorLocation.Column,
            nodeType, true);
    }

    private bool ShouldProcessThisFile(AstSource source)
    {
        var shouldIgnore = filesToIgnore.Contains(source.Name);
        var hasFatalErrors = source.HasFatalErrors();
        var isSqlFile = SqlUtils.IsSqlFile(source.Name);

        // All three must hold: not ignored, fatal errors present, and not a SQL file.
        return !shouldIgnore && hasFatalErrors && !isSqlFile;
    }

    private void ProcessCustomError(AstSource astSource)
    {
        var fileName = astSource.Name;
        var nodeType = astSource.GetType().ToString();
        // The location is registered with the issue even though the short header does not print
        // it.
        var parsingErrorLocation = GetParsingErrorLocation(astSource);

        var issue = new Issue(SmaIssues.Python.MixedIndentationError,
            new IssueType(
                "File has mixed indentation (spaces and tabs).",
                IssueCategory.Warning,
                "File has mixed indentation")
        );

        var ewiMessage = GetEwiMessage(astSource, fileName, nodeType, parsingErrorLocation, issue);
        var indentationErrorMessage = "File: " + fileName + " has indentation errors.";

        // Unlike LogFileWithParsingErrorsWasIdentified, this logs the raw file name instead of its
        // id from fileIdStorage.
        Logger?.LogError("{FileName}{Separator}{Message}", fileName, "₡", indentationErrorMessage);

        var parsingErrorMessage = GetParsingErrorMessage(ewiMessage);
        var commentToken = GetCommentToke(astSource);

        CreateOutputFile(fileName, parsingErrorMessage, commentToken);
    }

    private void ProcessParsingError(AstSource astSource)
    {
        var fileName = astSource.Name;
        var nodeType = astSource.GetType().ToString();
        var parsingErrorLocation = GetParsingErrorLocation(astSource);
        var ewiMessage = GetEwiMessage(astSource, fileName, nodeType, parsingErrorLocation);

        LogFileWithParsingErrorsWasIdentified(fileName);

        var parsingErrorMessage = GetParsingErrorMessage(ewiMessage, parsingErrorLocation);
        var commentToken = GetCommentToke(astSource);

        CreateOutputFile(fileName, parsingErrorMessage, commentToken);
    }

    private void LogFileWithParsingErrorsWasIdentified(string fileName)
    {
        // Logs the id stored for the file rather than its path.
        var idFile = fileIdStorage.Get(fileName);
        var parsingErrorMessage = "File: " + idFile + " has parsing errors";
        Logger?.LogError("{FileName}{Separator}{Message}", idFile, "₡", parsingErrorMessage);
    }

    /// <summary>
    /// Any failure while building or writing the copy is logged and swallowed, so the caller
    /// carries on with the next file.
    /// </summary>
    private void CreateOutputFile(string sourceName, string parsingErrorMessage, string commentToken)
    {
        try
        {
            var parsingErrorOutputCode = GetParsingErrorOutputCode(sourceName, parsingErrorMessage, commentToken);
            var fullInputPath = Path.GetFullPath(inputPath);
            // Every occurrence of the full input path is removed from the source directory. With
            // inputPath "/in" and source "/in/a/b.py", the directory "/in/a" becomes "a" and the
            // copy goes to outputPath/a/b.py.
            var relativePath = Path.GetDirectoryName(sourceName)?
                .Replace(fullInputPath, string.Empty)
                .TrimStart(Path.DirectorySeparatorChar)
                ?? string.Empty;

            var errorDirectoryPath = Path.Combine(outputPath, relativePath);
            var errorFilePath = Path.Combine(errorDirectoryPath, Path.GetFileName(sourceName));

            if (!Directory.Exists(errorDirectoryPath))
            {
                Directory.CreateDirectory(errorDirectoryPath);
            }

            // File.Create truncates an existing file, so a rerun replaces the earlier copy.
            using var outputStream = File.Create(errorFilePath);
            var codeAsByteArray = new UTF8Encoding(true).GetBytes(parsingErrorOutputCode);

            outputStream.Write(codeAsByteArray, 0, codeAsByteArray.Length);
        }
        catch (Exception e)
        {
            Logger?.LogError("{SourceName}{colonSign}Error {SourceName} {FileName} {Message} {Source} {StackTrace}",
                sourceName,
                "₡",
                sourceName, Path.GetFileName(sourceName), e.Message, e.Source, e.StackTrace);
        }
    }

    private string GetParsingErrorOutputCode(string sourceName, string parsingErrorMessage, string commentToken)
    {
        // The original text is read through fileSystem; with no comment token (JSON and other
        // types) it is written back without any header.
        var sourceCode = fileSystem.File.ReadAllText(sourceName);
        if (commentToken is null)
        {
            return sourceCode;
        }

        var commentedParsingErrorMessage = CommentsHelper.CommentCode(parsingErrorMessage, commentToken);
        return commentedParsingErrorMessage + Environment.NewLine + sourceCode;
    }
}
