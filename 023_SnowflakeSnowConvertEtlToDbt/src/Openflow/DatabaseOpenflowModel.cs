namespace Snowflake.SnowConvert.EtlToDbt.Openflow;

/// <summary>
/// Database source table mapped to one Openflow landing table.
/// </summary>
/// <param name="SourceTable">Neutral source table name.</param>
/// <param name="LandingDatabase">Original landing database.</param>
/// <param name="LandingSchema">Original landing schema.</param>
/// <param name="LandingTable">Original landing table.</param>
public sealed record DatabaseOpenflowTableMapping(
    string SourceTable,
    string LandingDatabase,
    string LandingSchema,
    string LandingTable);

/// <summary>
/// Serializer input for one Openflow flow specification.
/// </summary>
/// <param name="FlowFileName">Complete flow specification filename.</param>
/// <param name="FlowContents">Serialized JSON specification.</param>
/// <param name="MappingAssets">JSON mapping assets referenced by the flow.</param>
public sealed record DatabaseOpenflowArtifactSet(
    string FlowFileName,
    string FlowContents,
    System.Collections.Generic.IReadOnlyList<DatabaseOpenflowMappingAsset> MappingAssets);

/// <summary>
/// One serialized Openflow column mapping asset.
/// </summary>
/// <param name="FileName">Mapping asset filename.</param>
/// <param name="Contents">Serialized mapping JSON.</param>
public sealed record DatabaseOpenflowMappingAsset(string FileName, string Contents);
