namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

/// <summary>
/// A parsed DataStage value file: its name and its decoded values by key.
/// </summary>
/// <param name="Name">Relative path of the value file, using / separators.</param>
/// <param name="Values">Every decoded value keyed by its element key.</param>
public record DsxValueFile(string Name, IReadOnlyDictionary<string, string> Values);
