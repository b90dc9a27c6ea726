/*
 * Pulls the line, column and failing token out of the first message of a parser error by matching
 * a fixed message pattern.
 */
using System.Collections.Immutable;
using System.Text.RegularExpressions;
using Zenletia.Common.Tools.Parser;

namespace Snowflake.SnowConvert.PythonSnow.Common.Utils;

public class SqlParsingErrorExtractor
{
    // The parsing logic is following this pattern where each variable is a group of regex.
    private const string ParsingErrorFormat =
        @"Unrecognized token on line (?<LocationLineStat>.*) column (?<LocationColumnStat>.*) of the source code starting at '(?<LocationFailedTk>.*)'";

    public object[] GetAdditionalDetails(ParseError parseError)
    {
        // Only the first message is inspected; any later ones are ignored.
        var firstParsingError = parseError.Message.FirstOrDefault();

        if (string.IsNullOrEmpty(firstParsingError))
        {
            return Array.Empty<object>();
        }

        // When the text does not match, each group's Value is an empty string, so three empty
        // strings are returned rather than an error.
        var match = Regex.Match(firstParsingError, ParsingErrorFormat);
        var groups = match.Groups;

        var lineLocation = groups["LocationLineStat"].Value;
        var columnLocation = groups["LocationColumnStat"].Value;
        var failedLocation = groups["LocationFailedTk"].Value;

        return [lineLocation, columnLocation, failedLocation];
    }
}
