namespace Snowflake.SnowConvert.Assessment.Services.ConversionIssues;

/// <summary>One marker hit in converted output.</summary>
/// <param name="Code">EWI code.</param>
/// <param name="Description">Marker description.</param>
/// <param name="LineNumber">Line of the marker.</param>
public sealed record MarkerHit(string Code, string Description, int LineNumber);
