/*
 * Handles a numeric setting that may have a fractional part. Validate requires one value, parses
 * it with the invariant culture and checks it against inclusive schema bounds. Apply stores the
 * text exactly as typed, and ApplyDefault renders the schema default in the invariant culture.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Snowflake.SnowConvert.Jobs.Services.ConversionSettings.Models;

namespace Snowflake.SnowConvert.Cli.Services.DynamicSettings;

public class FloatSettingHandler : SettingHandler
{
    public FloatSettingHandler(Setting schema) : base(schema)
    {
    }

    public override bool Validate(List<string> values, [NotNullWhen(false)] out string? error)
    {
        if (values.Count != 1)
        {
            error = $"Option '--{Schema.CliLongName}' requires exactly one numeric value.";
            return false;
        }

        // NumberStyles.Float with the invariant culture accepts '1.5', '-2' and '1e3', but rejects
        // '1,5' and thousands separators.
        if (!double.TryParse(values[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var doubleValue))
        {
            error = $"Option '--{Schema.CliLongName}' requires a numeric value. Got: '{values[0]}'";
            return false;
        }

        // The bounds are inclusive: with MinValue 0, the value 0 passes and -0.1 fails.
        if (Schema.MinValue.HasValue && doubleValue < Schema.MinValue.Value)
        {
            error = $"Value for '--{Schema.CliLongName}' must be at least {Schema.MinValue}.";
            return false;
        }

        if (Schema.MaxValue.HasValue && doubleValue > Schema.MaxValue.Value)
        {
            error = $"Value for '--{Schema.CliLongName}' must be at most {Schema.MaxValue}.";
            return false;
        }

        error = null;
        return true;
    }

    public override void Apply(List<string> values, Dictionary<string, string> parameters)
    {
        // Stores the user's original text, not the parsed double, so '1e3' reaches the engine as
        // '1e3'.
        parameters[Schema.EngineName] = values[0];
    }

    public override void ApplyDefault(Dictionary<string, string> parameters)
    {
        if (Schema.DefaultValue != null)
        {
            var defaultValue = string.Empty;
            // Formatting through IFormattable with the invariant culture keeps '.' as the decimal
            // separator on any machine culture, so 0.5 becomes '0.5' and never '0,5'.
            if (Schema.DefaultValue is IFormattable doubleFormattable)
            {
                defaultValue = doubleFormattable.ToString(null, CultureInfo.InvariantCulture)
                               ?? throw new InvalidOperationException(
                                   $"Failed to format default value for --{Schema.CliLongName} as invariant culture string");
            }
            else
            {
                defaultValue = Schema.DefaultValue.ToString()!;
            }

            parameters[Schema.EngineName] = defaultValue;
        }
    }
}
