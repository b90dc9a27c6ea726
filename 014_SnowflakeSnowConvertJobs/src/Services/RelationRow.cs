/*
 * Holds a line number and named fields; Field returns an empty string for absent names.
 */
namespace Snowflake.SnowConvert.Jobs.Services;

internal sealed record RelationRow(int Line, IReadOnlyDictionary<string, string> Fields)
{
    public string Field(string name) => Fields.TryGetValue(name, out var value) ? value : "";
}
