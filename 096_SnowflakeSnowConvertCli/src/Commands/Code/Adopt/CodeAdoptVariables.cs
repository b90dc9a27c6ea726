/*
 * Shared parsing helpers for the adopt commands: FlagName trims an option template to its flag,
 * and Parse turns repeated NAME=VALUE arguments into a case-insensitive dictionary or an ADO0002
 * failure.
 */
using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Cli.Commands.Code.Adopt;

internal static class CodeAdoptVariables
{
    public static string FlagName(string option) => option.Split(' ', 2)[0];

    public static Snowflake.SnowConvert.Results.Result<IReadOnlyDictionary<string, string>> Parse(
        IEnumerable<string> variables)
    {
        Dictionary<string, string> result = new(StringComparer.OrdinalIgnoreCase);
        foreach (string item in variables)
        {
            // Splits at the first '=' only: A=b=c gives A and b=c, while A or =x fails.
            string[] part = item.Split('=', 2);
            if (part.Length != 2 || part[0].Length == 0)
            {
                return Snowflake.SnowConvert.Results.Result<IReadOnlyDictionary<string, string>>.Failure(
                    "ADO0002",("Detail", $"--var expects NAME=VALUE, got '{item}'"));
            }
            // Duplicates overwrite earlier values, ignoring case.
            result[part[0]] = part[1];
        }
        return Snowflake.SnowConvert.Results.Result<IReadOnlyDictionary<string, string>>.Success(result);
    }
}
