/*
 * Handles a multi-valued setting by joining all values of one argument into a single string with
 * the '<|>' separator. That joined string is what gets stored under the engine name.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json.Linq;
using Snowflake.SnowConvert.Jobs.Services.ConversionSettings.Models;

namespace Snowflake.SnowConvert.Cli.Services.DynamicSettings;

public class ListSettingHandler : SettingHandler
{
    /// <summary>
    /// For example, the values a and b become 'a&lt;|&gt;b', and an empty list becomes an empty
    /// string.
    /// </summary>
    private const string Separator = "<|>";

    public ListSettingHandler(Setting schema) : base(schema)
    {
    }

    /// <summary>
    /// Any number of values is accepted, including zero, and values are not checked.
    /// </summary>
    public override bool Validate(List<string> values, [NotNullWhen(false)] out string? error)
    {
        error = null;
        return true;
    }

    public override void Apply(List<string> values, Dictionary<string, string> parameters)
    {
        parameters[Schema.EngineName] = string.Join(Separator, values);
    }

    public override void ApplyDefault(Dictionary<string, string> parameters)
    {
        if (Schema.DefaultValue == null)
        {
            return;
        }

        // A JSON array default is joined with the same separator as user values, so the engine
        // sees one format either way.
        if (Schema.DefaultValue is JArray jArray)
        {
            parameters[Schema.EngineName] = string.Join(Separator, jArray.Select(x => x.ToString()));
        }
        else
        {
            parameters[Schema.EngineName] = Schema.DefaultValue.ToString()!;
        }
    }
}
