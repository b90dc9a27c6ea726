namespace Snowflake.SnowConvert.Jobs.Infrastructure.Python;

/// <summary>
/// The installed and pinned versions of a package that was held back.
/// </summary>
public sealed record HeldBackPackageVersion(string Installed, string Pinned);
