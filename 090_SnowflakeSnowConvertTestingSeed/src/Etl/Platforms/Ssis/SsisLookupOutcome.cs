namespace Snowflake.SnowConvert.Testing.Seed.Etl.Platforms.Ssis;

/// <summary>
/// Tri-state outcome of an SSIS master-package lookup against the SSISDB catalog.
/// </summary>
internal enum SsisLookupOutcome
{
    /// <summary>
    /// The package is present.
    /// </summary>
    Found,

    /// <summary>
    /// The catalog was queried successfully and the package is absent.
    /// </summary>
    NotDeployed,

    /// <summary>
    /// The lookup couldn't determine presence.
    /// </summary>
    Unknown,
}
