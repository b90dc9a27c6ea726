using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Cli.Services.Updates.Models;

/// <summary>
/// Represents the cached state of the update checker for a specific version.
/// Staleness is determined by the file's last write time, so no explicit expiration timestamp is stored.
/// Uses explicit JsonPropertyName to ensure compatibility with Jobs serialization context settings.
/// </summary>
internal class UpdateCheckCache
{
    /// <summary>
    /// Gets or sets the timestamp when the check was performed.
    /// Used for display so the user knows how old the cached data is.
    /// </summary>
    [JsonPropertyName("CheckedAt")]
    public DateTime CheckedAt { get; set; }

    /// <summary>
    /// Gets or sets the version of the application this cache belongs to.
    /// </summary>
    [JsonPropertyName("AppVersion")]
    public string? AppVersion { get; set; }

    /// <summary>
    /// Gets or sets the details of the available update if one was found.
    /// </summary>
    [JsonPropertyName("UpdateInfo")]
    public UpdateInfo? UpdateInfo { get; set; }

    /// <summary>
    /// Gets or sets the version for which the user has already been notified.
    /// Once set, subsequent 'convert' runs will not show the notice again for this version.
    /// Only actionable statuses (UpdateAvailable, UpdateRequired) set this.
    /// </summary>
    [JsonPropertyName("NotifiedVersion")]
    public string? NotifiedVersion { get; set; }

    /// <summary>
    /// Gets or sets the version for which the user last pressed 'l' (deferred) while the update was pending.
    /// Set on each change app version command while the same update is still available.
    /// One-notice-per-change-app-version: the notice is shown only when this is null (offer update).
    /// Cleared only when the user updates to the version that has this update (the update applied).
    /// </summary>
    [JsonPropertyName("DeferredNotifiedVersion")]
    public string? DeferredNotifiedVersion { get; set; }
}
