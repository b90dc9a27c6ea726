/*
 * Turns raw parser error text into a one-line message giving the file, line, column and offending
 * text. The last match of the pattern wins; with no match, a generic message naming only the file
 * id is returned.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System;

namespace Snowflake.SnowConvert.Python.Parser
{
    public static class ParsingErrorsUtils
    {
        public static string GetParsingErrorMessage(string fileContent, string fileId)
        {
            string gibberishError = $"{fileId} has a parsing a error.";
            char[] newlinechar = Environment.NewLine.ToCharArray();
            string pythonFile = fileContent.TrimStart(newlinechar);
            Regex error = new Regex(@" @\((\d+), (\d+)\).* was.*'([^']+)'");
            var matches = error.Matches(pythonFile).Cast<Match>().Select(m => m).ToArray();
            if (matches.Any())
            {
                var errorMatch = matches.Last();
                string wrongText = GetValue(errorMatch, 3);
                string line = GetValue(errorMatch, 1);
                string column = GetValue(errorMatch, 2);
                gibberishError = $"An error was found in {fileId} at: line {line}, column {column}. When trying to parse '{wrongText}'";
            }

            return gibberishError;
        }

        /// <summary>
        /// Returns "Empty" when index is past the group count and "NoValue" when that group did not
        /// capture.
        /// </summary>
        private static string GetValue(Match errorInformation, int index)
        {
            const string EmptyGroup = "Empty";
            string valueObtained = EmptyGroup;
            var groups = errorInformation.Groups;
            if (groups.Count > index)
            {
                var errorInformationGroup = groups[index];
                valueObtained = errorInformationGroup.Success ? errorInformationGroup.Value : "NoValue";
            }

            return valueObtained;
        }
    }
}
