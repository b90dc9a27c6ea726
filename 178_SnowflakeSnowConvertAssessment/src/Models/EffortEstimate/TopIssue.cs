namespace Snowflake.SnowConvert.Assessment.Models.EffortEstimate;

/// <summary>
/// One top issue: an EWI code's name, severity, and occurrence count
/// across all write units.
/// </summary>
public sealed record TopIssue
{
    /// <summary>EWI code (e.g. <c>SSC-EWI-S0001</c>).</summary>
    public required string Code { get; init; }

    /// <summary>Short name of the EWI (e.g. "Statement not supported by Snowflake").</summary>
    public required string Name { get; init; }

    /// <summary>Severity of the EWI (e.g. "Critical", "Warning", "Info").</summary>
    public required string Severity { get; init; }

    /// <summary>Total occurrences of this code across all write units.</summary>
    public required int Occurrences { get; init; }
}
