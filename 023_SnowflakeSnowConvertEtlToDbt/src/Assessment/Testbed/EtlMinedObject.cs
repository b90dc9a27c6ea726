namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;

/// <summary>
/// One mined ETL object: its store key, display id and object type.
/// </summary>
public sealed record EtlMinedObject(string StoreKey, string DisplayId, string ObjectType);
