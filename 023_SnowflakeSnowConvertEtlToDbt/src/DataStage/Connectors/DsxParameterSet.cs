/*
 * Holds one parameter set's field defaults, its override values and all of its parsed value files.
 * The registry fills the overrides from the first value file. DeclaresField checks all three
 * sources, and ResolveValueFileField looks up one field in a named value file.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

/// <summary>
/// Immutable model of a DataStage CParameterSet record, built by <see cref="DsxParameterSetRegistry"/>.
/// </summary>
public record DsxParameterSet(
    IReadOnlyDictionary<string, string> FieldDefaults,
    IReadOnlyDictionary<string, string> ParamValueOverrides)
{
    public IReadOnlyList<DsxValueFile> ValueFiles { get; init; } = Array.Empty<DsxValueFile>();

    public bool DeclaresField(string field) =>
        FieldDefaults.ContainsKey(field)
        || ParamValueOverrides.ContainsKey(field)
        || ValueFiles.Any(file => file.Values.ContainsKey(field));

    public string Modified { get; init; } = string.Empty;

    public string? ResolveValueFileField(string valueFile, string field)
    {
        // Value file names are matched without regard to case, and the first match wins. A missing
        // file or field returns null rather than falling back to a default.
        var file = ValueFiles.FirstOrDefault(candidate =>
            string.Equals(candidate.Name, valueFile, StringComparison.OrdinalIgnoreCase));

        return file is null || !file.Values.TryGetValue(field, out var value)
            ? null
            : DsxJobParameterDefaultResolver.NormalizeResolvedValue(value);
    }
}
