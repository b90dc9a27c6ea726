/*
 * Turns a value that is a single $ or $$ parameter token into a {{name}} reference and returns any
 * other value trimmed.
 */
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

[Export(typeof(IInfPcSessionLocationParameterBinder))]
public sealed class InfPcSessionLocationParameterBinder : IInfPcSessionLocationParameterBinder
{
    private static readonly Regex ParameterTokenRegex = new(@"^\$\$?(\w+)$", RegexOptions.Compiled);

    public string Bind(string rawValue)
    {
        var trimmed = rawValue.Trim();
        var match = ParameterTokenRegex.Match(trimmed);
        // E.g. " $$SRC_SCHEMA " becomes {{SRC_SCHEMA}}, while dbo and $$A.B stay as written.
        return match.Success ? "{{" + match.Groups[1].Value + "}}" : trimmed;
    }
}
