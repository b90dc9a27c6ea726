using System.Text;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Assessment.Services.PowerBi;

/// <summary>
/// Makes text taken from manifests, archives and exceptions safe to put into diagnostics and
/// artifacts: credential values (password=…, token: …) are masked and control characters
/// (line breaks, tabs, escape codes) become single spaces, so one message stays on one line.
/// </summary>
public static partial class PowerBiDiagnosticText
{
    private const string Mask = "***";

    public static string Sanitize(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return string.Empty;
        }

        var masked = Credential().Replace(value, match => match.Groups["key"].Value + match.Groups["sep"].Value + Mask);
        var text = new StringBuilder(masked.Length);
        var previousWasSpace = false;
        foreach (var character in masked)
        {
            if (char.IsControl(character))
            {
                if (!previousWasSpace)
                {
                    text.Append(' ');
                }
                previousWasSpace = true;
                continue;
            }

            text.Append(character);
            previousWasSpace = character == ' ';
        }

        return text.ToString().Trim();
    }

    [GeneratedRegex(
        @"(?<key>\b(?:password|pwd|secret|client[_ ]?secret|token|access[_ ]?token|api[_ ]?key|account[_ ]?key|shared[_ ]?access[_ ]?key)\b)(?<sep>\s*[=:]\s*)(?<value>""[^""]*""|'[^']*'|[^;,\s]+)",
        RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex Credential();
}
