using System.Text.Json;
using Newtonsoft.Json.Linq;
using Snowflake.SnowConvert.Jobs.Services.ConversionSettings.Models;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// Builds the flattened <c>code settings</c> payload from the visible conversion settings.
/// </summary>
internal static class CodeSettingsCatalog
{
    /// <summary>
    /// Returns a JSON-serialization-safe version of a possibly-Newtonsoft-derived setting
    /// default. A <see cref="JToken"/> is re-serialized and read back as a
    /// <see cref="JsonElement"/>, which <c>System.Text.Json</c> serializes losslessly.
    /// Plain CLR (<c>string</c>/<c>int</c>/<c>bool</c>) defaults and <c>null</c> pass
    /// through unchanged.
    /// </summary>
    private static object? ToPlainValue(object? value)
    {
        // A JToken would not serialize correctly through System.Text.Json, so only tokens are
        // converted.
        if (value is not JToken token)
        {
            return value;
        }

        // Round-trips the token through compact JSON text. The result is cloned because the
        // element must outlive the disposed document.
        using var document = JsonDocument.Parse(token.ToString(Newtonsoft.Json.Formatting.None));
        return document.RootElement.Clone();
    }

    public static IReadOnlyList<CodeSettingEntry> BuildEntries(
        IReadOnlyList<Setting> visibleSettings,
        IReadOnlyDictionary<string, string> currentValues)
    {
        // Sorts by group and then by long name, so the output order stays stable between runs.
        var entries = visibleSettings
            .OrderBy(s => s.Group)
            .ThenBy(s => s.CliLongName)
            .Select(s =>
            {
                // A setting with no current value gets a null current value rather than failing.
                currentValues.TryGetValue(s.CliLongName, out var current);
                return new CodeSettingEntry(
                    LongName: s.CliLongName,
                    ShortName: s.CliShortName,
                    Kind: s.Kind.ToString().ToLowerInvariant(),
                    Group: s.Group,
                    HelpText: s.HelpText,
                    Options: s.Options,
                    Default: ToPlainValue(s.DefaultValue),
                    Optional: s.Optional,
                    AllowsMultiple: s.AllowsMultipleChoices,
                    Min: s.MinValue,
                    Max: s.MaxValue,
                    CurrentValue: current);
            })
            .ToList();
        return entries;
    }
}
