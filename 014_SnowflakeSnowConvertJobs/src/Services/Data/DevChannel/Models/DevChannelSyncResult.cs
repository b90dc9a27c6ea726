/*
 * Result of a dev-channel sync: the build identity, whether it was pushed, loaded images, and
 * per-service image paths.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel.Models;

public sealed record DevChannelSyncResult(
    string Channel,
    string Sha,
    string Version,
    string BuildTag,
    string Arch,
    bool Pushed,
    IReadOnlyList<string> LoadedImages,
    IReadOnlyDictionary<string, string> ServiceImagePaths);
