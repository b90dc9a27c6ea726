namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Properties;

/// <summary>
/// A single entry of a DataStage encoding-v1.0.0 ordered list.
/// </summary>
/// <param name="Depth">Number of encoding-v1.0.0 depth marks (<c>\(3)</c>) prefixed to this entry.</param>
/// <param name="Token">The first field of the entry.</param>
/// <param name="Payload">The second field of the entry.</param>
/// <param name="Flag">The third field of the entry.</param>
public sealed record DsxEncodedListEntry(int Depth, string Token, string Payload, string Flag);
