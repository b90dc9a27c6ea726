namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// Outcome of checking or rebasing a custom image onto a dev-channel image.
/// </summary>
public sealed record CustomImageRebaseResult(
    CustomImageRebaseOutcome Outcome,
    string? RebasedImage = null,
    string? BaseVersion = null,
    string? Reason = null);
