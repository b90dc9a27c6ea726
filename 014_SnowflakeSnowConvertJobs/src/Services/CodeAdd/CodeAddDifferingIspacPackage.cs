namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// One loose ISPAC package file whose bytes differ from the copy inside a sibling archive.
/// </summary>
/// <param name="ArchiveEntryPath">The differing archive entry, for display.</param>
/// <param name="LooseRelativePath">Where the same package staged from its loose file.</param>
public sealed record CodeAddDifferingIspacPackage(string ArchiveEntryPath, string LooseRelativePath);
