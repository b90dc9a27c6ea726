namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// Input for rebasing a custom image onto a target image version.
/// </summary>
public sealed record CustomImageRebaseRequest(
    string SnowConnectionName,
    string Role,
    string CustomImage,
    string ImageName,
    string TargetVersion);
