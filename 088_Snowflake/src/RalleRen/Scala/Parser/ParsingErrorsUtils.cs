/*
 * Builds a one-line parse-error message for a file. It looks first for the last `'token' @(line,
 * column)` marker on the first non-blank line of the file content. If there is none, it uses the
 * first error recorded on the parsed source. If there is neither, it returns a generic message.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.Parser;

public static class ParsingErrorsUtils
{
    public static string GetParsingErrorMessage(string fileContent, string fileId, SclSource source)
    {
        var errorMessage = string.Empty;
        // Leading newline characters are trimmed first, so blank lines at the top do not hide the
        // marker line.
        var firstLine =
            fileContent.TrimStart(Environment.NewLine.ToCharArray()).Split(Environment.NewLine.ToCharArray()).FirstOrDefault();

        var errRegex = new Regex(@"'([^']+)' @\((\d+), (\d+)\)");

        var matches = errRegex.Matches(firstLine).Cast<Match>().Select(m => m).ToArray();

        if (matches.Any())
        {
            // When the line holds several markers, the last one wins; for example "'}' @(12, 4)"
            // yields token "}", line "12" and column "4".
            var errorInformation = matches.Last();

            var errorToken = GetValue(errorInformation, 1);
            var errorLine = GetValue(errorInformation, 2);
            var errorColumn = GetValue(errorInformation, 3);
            errorMessage = FormatErrorMessage(fileId, errorLine, errorColumn, errorToken);
        }
        else if (source.Errors.Count > 0)
        {
            var sourceError = source.Errors[0];
            // The greedy `.*` keeps the text of the last quoted pair; for "found 'a' expecting
            // 'b'" the result is "b". A message without quotes does not match and is kept whole.
            var reportedFoundToken = Regex.Replace(sourceError.Message[0], @"^.*'([^']*)'[^']*$", "$1");
            var errorLine = sourceError.Line;
            var errorColumn = sourceError.Column;
            errorMessage = FormatErrorMessage(fileId, errorLine, errorColumn, reportedFoundToken);
        }
        else
        {
            errorMessage = $"{fileId} has a parsing a error.";
        }

        return errorMessage;
    }

    private static string FormatErrorMessage(string fileId, object errorLine, object errorColumn, string errorToken)
    {
        return $"An error was found in {fileId} at: line {errorLine}, column {errorColumn}. When trying to parse '{errorToken}'";
    }

    private static string GetValue(Match errorInformation, int index)
    {
        // The result is "Empty" when the match has no group at this index, and "NoValue" when the
        // group exists but did not take part in the match.
        var value = "Empty";
        var groups = errorInformation.Groups;
        if (groups.Count > index)
        {
            Group item = groups[index];
            value = item.Success ? item.Value : "NoValue";
        }

        return value;
    }
}
