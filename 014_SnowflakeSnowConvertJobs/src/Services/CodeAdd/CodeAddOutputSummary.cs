namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// What one source handler promoted into the project: how many files, and where.
/// </summary>
public sealed record CodeAddOutputSummary(
    CodeSourceKind Kind,
    int FilesPromoted,
    string DestinationPath);

/// <summary>
/// A staged file a handler rejected, with the error that says why.
/// </summary>
public sealed record CodeAddInvalidFile(
    string AbsolutePath,
    string RelativePath,
    Snowflake.SnowConvert.Results.Error Error);
