/*
 * Handles an integer setting. The value must be a single entry that int.TryParse accepts and that
 * lies inside the inclusive schema bounds; its original text is stored under the engine name.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Jobs.Services.ConversionSettings.Models;

namespace Snowflake.SnowConvert.Cli.Services.DynamicSettings;

public class IntSettingHandler : SettingHandler
{
    public IntSettingHandler(Setting schema) : base(schema)
    {
    }

    public override bool Validate(List<string> values, [NotNullWhen(false)] out string? error)
    {
        if (values.Count != 1)
        {
            error = $"Option '--{Schema.CliLongName}' requires exactly one integer value.";
            return false;
        }

        // Text with a fraction such as '1.5', or outside the Int32 range such as '3000000000',
        // fails parsing here and is reported as not an integer.
        if (!int.TryParse(values[0], out var intValue))
        {
            error = $"Option '--{Schema.CliLongName}' requires an integer value. Got: '{values[0]}'";
            return false;
        }

        // The bounds are inclusive: with MaxValue 10, the value 10 passes and 11 fails.
        if (Schema.MinValue.HasValue && intValue < Schema.MinValue.Value)
        {
            error = $"Value for '--{Schema.CliLongName}' must be at least {Schema.MinValue}.";
            return false;
        }

        if (Schema.MaxValue.HasValue && intValue > Schema.MaxValue.Value)
        {
            error = $"Value for '--{Schema.CliLongName}' must be at most {Schema.MaxValue}.";
            return false;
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
            // The default is stored through ToString, with no bounds check.
            parameters[Schema.EngineName] = Schema.DefaultValue.ToString()!;
        }
    }
}
