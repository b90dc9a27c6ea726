using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// Only Rebased sets RebasedRef, and Failed carries the Failure error.
/// </summary>
public enum CustomImageRebaseOutcome
{
    Rebased,
    AlreadyOnTarget,
    /// <summary>Not built <c>FROM</c> the offline image — user-provided, never rebased.</summary>
    NotBuiltOnPinnedImage,
    Failed,
}

/// <summary>Rebases a user-CS's base image onto the pinned dev-channel image (<c>docker buildx imagetools</c>).</summary>
public interface ICustomImageRebaser
{
    /// <summary>
    /// Returns an outcome instead of throwing for images that are not rebasable or are already on
    /// the target.
    /// </summary>
    Task<CustomImageRebaseResult> RebaseAsync(CustomImageRebaseRequest request, CancellationToken cancellationToken = default);
}
