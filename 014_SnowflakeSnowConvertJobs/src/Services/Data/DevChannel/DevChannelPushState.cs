namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

using System;

/// <summary>
/// Record of a dev-channel push: commit, version and time.
/// </summary>
public sealed record DevChannelPushState(string Sha, string Version, DateTimeOffset PushedAt);
