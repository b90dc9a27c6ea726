/*
 * Turns per-scope field assignments into indented JSON shaped as scope, then key, then
 * VariableConfigEntry, with each entry typed VARCHAR and marked as a parameter. Scopes and keys
 * are sorted ordinally, so the output does not depend on input order.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

using Newtonsoft.Json;
using Snowflake.SnowConvert.EtlToDbt.Variables;

public static class DsxConfigJson
{
    public const string FieldDataType = "VARCHAR";
    private const string DollarEscape = @"\u0024";

    public static string Serialize(
        IReadOnlyDictionary<string, IReadOnlyList<DsxFieldAssignment>> sections
    )
    {
        var buckets = new SortedDictionary<string, SortedDictionary<string, VariableConfigEntry>>(
            StringComparer.Ordinal
        );
        foreach (var (scope, fields) in sections)
        {
            // When a scope repeats a key, DistinctBy keeps the first assignment, so ToDictionary
            // cannot throw; e.g. [A=1, A=2] gives A=1.
            var entries = fields
                .DistinctBy(field => field.Key, StringComparer.Ordinal)
                .ToDictionary(
                    field => field.Key,
                    field => new VariableConfigEntry
                    {
                        Value = field.Value,
                        Type = FieldDataType,
                        IsParameter = true,
                    },
                    StringComparer.Ordinal
                );
            buckets[scope] = new SortedDictionary<string, VariableConfigEntry>(
                entries,
                StringComparer.Ordinal
            );
        }
        return JsonConvert.SerializeObject(buckets, Formatting.Indented).Replace(
            "$",
            DollarEscape,
            StringComparison.Ordinal
        );
    }
}
