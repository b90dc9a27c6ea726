/*
 * Handles a free-text setting: exactly one value, optionally checked against the schema's regular
 * expression, and stored unchanged under the engine name.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Jobs.Services.ConversionSettings.Models;

namespace Snowflake.SnowConvert.Cli.Services.DynamicSettings;

public class TextSettingHandler : SettingHandler
{
    public TextSettingHandler(Setting schema) : base(schema)
    {
    }

    public override bool Validate(List<string> values, [NotNullWhen(false)] out string? error)
    {
        if (values.Count != 1)
        {
            error = $"Option '--{Schema.CliLongName}' requires exactly one value.";
            return false;
        }

        // IsMatch succeeds on a match anywhere in the value unless the pattern is anchored; for
        // example, the pattern '\d+' accepts 'v2'. A pattern the Regex constructor cannot parse
        // throws ArgumentException here instead of producing an error message.
        if (!string.IsNullOrEmpty(Schema.Regex))
        {
            var regex = new Regex(Schema.Regex);
            if (!regex.IsMatch(values[0]))
            {
                error = $"Value '{values[0]}' for '--{Schema.CliLongName}' does not match the required format.";
                return false;
            }
        }

        error = null;
        return true;
    }

    public override void Apply(List<string> values, Dictionary<string, string> parameters)
    {
        parameters[Schema.EngineName] = values[0];
    }

    public override void ApplyDefault(Dictionary<string, string> parameters)
    {
        if (Schema.DefaultValue != null)
        {
            // The default is stored through ToString without the regular expression check.
            parameters[Schema.EngineName] = Schema.DefaultValue.ToString()!;
        }
    }
}
