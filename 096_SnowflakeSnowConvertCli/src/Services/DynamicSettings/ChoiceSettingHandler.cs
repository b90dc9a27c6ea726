/*
 * Checks a choice option's CLI values against the schema's allowed options and writes them into
 * the engine parameter dictionary under the schema's engine name, joining several selections with
 * a fixed separator. The default comes from the schema and may be a JSON array or a single value.
 * Apply does no checking of its own.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Jobs.Services.ConversionSettings.Models;

namespace Snowflake.SnowConvert.Cli.Services.DynamicSettings;

/// <summary>
/// Handles choice settings (single- or multi-select of a predefined set).
/// </summary>
public class ChoiceSettingHandler : SettingHandler
{
    private const string Separator = "<|>";

    public ChoiceSettingHandler(Setting schema) : base(schema)
    {
    }

    public override bool Validate(List<string> values, [MaybeNullWhen(true)] out string error)
    {
        // A null AllowsMultipleChoices counts as single-select. This test runs first, so two
        // values on a single-select option report this error even if both values are invalid.
        if (Schema.AllowsMultipleChoices != true && values.Count > 1)
        {
            error = $"Option '--{Schema.CliLongName}' does not allow multiple values.";
            return false;
        }

        if (values.Count == 0)
        {
            error = $"Option '--{Schema.CliLongName}' requires a value.";
            return false;
        }

        // When the schema has no option list, or an empty one, any non-empty set of values passes.
        if (Schema.Options is { Count: > 0 })
        {
            foreach (var value in values)
            {
                if (!Schema.Options.Contains(value))
                {
                    var allowed = string.Join(", ", Schema.Options);
                    error = $"Invalid value '{value}' for '--{Schema.CliLongName}'. Valid options: {allowed}";
                    return false;
                }
            }
        }

        error = null;
        return true;
    }

    public override void Apply(List<string> values, Dictionary<string, string> parameters)
    {
        // For example, values ["a", "b"] become "a<|>b", and a single value is stored unchanged.
        parameters[Schema.EngineName] = string.Join(Separator, values);
    }

    public override void ApplyDefault(Dictionary<string, string> parameters)
    {
        if (Schema.DefaultValue is null)
        {
            // With no default, the engine name stays absent from the parameters.
            return;
        }

        if (Schema.DefaultValue is Newtonsoft.Json.Linq.JArray jArray)
        {
            // A JSON array default is flattened with the same separator that Apply uses, so
            // defaults and user input have the same shape.
            parameters[Schema.EngineName] = string.Join(Separator, jArray.Select(x => x.ToString()));
        }
        else
        {
            parameters[Schema.EngineName] = Schema.DefaultValue.ToString();
        }
    }
}
