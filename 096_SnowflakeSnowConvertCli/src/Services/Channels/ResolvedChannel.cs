using Snowflake.SnowConvert.Cli.Services.Settings;
using Snowflake.SnowConvert.Core;

namespace Snowflake.SnowConvert.Cli.Services.Channels;

/// <summary>
/// A disambiguated result from the per-setting resolution chain: the value, which tier
/// supplied it, and where. Lets byte-for-byte per-tool <c>channel-info</c> reporting
/// recover the original source string while this lib does the actual resolving.
/// </summary>
public sealed record ResolvedChannel(Channel? Value, SettingSource Source, string? SourceLocation = null)
{
    /// <summary>No tier specified a channel.</summary>
    public static ResolvedChannel Unset { get; } = new(null, SettingSource.Unset, null);
}
