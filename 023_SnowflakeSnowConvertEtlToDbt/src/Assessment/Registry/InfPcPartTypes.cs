namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry;

/// <summary>
/// Named constants for the InfPc miner <c>PartType</c> strings used when registering
/// SynthesizedMapping instances. These are the canonical identifiers consumers report on; the
/// InfPc AST visitor maps AST node types to these constants before calling the registry.
/// </summary>
public static class InfPcPartTypes
{
    /// <summary>
    /// Canonical part-type strings; AST node types are mapped to these before they are registered.
    /// </summary>
    public const string MappletPartType = "Mapplet";

    public const string WorkletPartType = "Worklet";
}
