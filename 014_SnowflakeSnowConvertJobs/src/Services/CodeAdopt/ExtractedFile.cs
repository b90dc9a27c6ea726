namespace Snowflake.SnowConvert.Jobs.Services.CodeAdopt;

/// <summary>
/// One scanned file: its table and view objects plus the other object-kind words found in it.
/// </summary>
internal sealed record ExtractedFile(string Relative, IReadOnlyList<DdlObject> Objects, IReadOnlyList<string> OtherKinds,
    bool LooksLikeDdl);
