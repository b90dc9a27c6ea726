namespace Snowflake.SnowConvert.Testing.Seed.Etl.Platforms.Ssis;

/// <summary>
/// Where one SSIS package lives: the store holding it plus the store's own identifiers.
/// </summary>
internal sealed record SsisPackageLocation(string PackageStore, string? Folder, string? Project, string? PackageName);
