namespace Snowflake.SnowConvert.Testing.Seed.Etl.Platforms.Ssis;

/// <summary>
/// Result of one package lookup: its outcome and, when known, where the package lives.
/// </summary>
internal sealed record SsisPackageLookup(SsisLookupOutcome Outcome, SsisPackageLocation? Location)
{
    internal static readonly SsisPackageLookup NotDeployed = new(SsisLookupOutcome.NotDeployed, null);
    internal static readonly SsisPackageLookup Unknown = new(SsisLookupOutcome.Unknown, null);
}
