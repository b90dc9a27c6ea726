using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Jobs.Services.ConversionSettings.Models;

namespace Snowflake.SnowConvert.Cli.Services.DynamicSettings;

/// <summary>
/// Handles boolean settings. The CLI option is a flag (e.g. --imply-columns), so
/// applying it sets the engine parameter to "True"; when not provided it falls back
/// to the configured DefaultValue.
/// </summary>
public class BooleanSettingHandler : SettingHandler
{
    public BooleanSettingHandler(Setting schema) : base(schema)
    {
    }

    public override bool Validate(List<string> values, [MaybeNullWhen(true)] out string error)
    {
        // Any value, even an empty string, is rejected because the option is a flag.
        if (values.Count > 0)
        {
            error = $"Option '--{Schema.CliLongName}' is a flag and does not accept a value.";
            return false;
        }

        error = null;
        return true;
    }

    public override void Apply(List<string> values, Dictionary<string, string> parameters)
    {
        // Flag presence implies the setting is enabled.
        parameters[Schema.EngineName] = bool.TrueString;
    }

    public override void ApplyDefault(Dictionary<string, string> parameters)
    {
        // With no configured default the engine gets "False", so the parameter is always set.
        var defaultValue = Schema.DefaultValue?.ToString() ?? bool.FalseString;
        parameters[Schema.EngineName] = defaultValue;
    }
}
