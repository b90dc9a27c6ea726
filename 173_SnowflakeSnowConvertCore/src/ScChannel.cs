using System;

namespace Snowflake.SnowConvert.Core;

/// <summary>
/// SnowConvert release channel. Mutually-exclusive tier controlling which features
/// are visible. A lower value is a less widely shipped channel.
/// </summary>
public enum Channel
{
    /// <summary>Visible only on the developer build.</summary>
    Dev,

    /// <summary>Visible on the dev build and on preview builds.</summary>
    Preview,

    /// <summary>Standard shipping bits.</summary>
    Stable
}

/// <summary>
/// Serialization helpers for <see cref="Channel"/>, so every caller emits the same
/// wire string without re-implementing the switch.
/// </summary>
public static class ChannelExtensions
{
    /// <summary>
    /// Canonical wire string for <paramref name="channel"/>. Returns
    /// "dev" / "preview" / "stable".
    /// </summary>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// Thrown if <paramref name="channel"/> is not a defined <see cref="Channel"/> member.
    /// </exception>
    public static string ToCanonicalString(this Channel channel)
    {
        // The switch is closed over the three named members; a value cast from an undefined
        // integer reaches the throwing arm instead of producing a string.
        return channel switch
        {
            Channel.Dev => ScConstants.ChannelNames.Dev,
            Channel.Preview => ScConstants.ChannelNames.Preview,
            Channel.Stable => ScConstants.ChannelNames.Stable,
            _ => throw new ArgumentOutOfRangeException(nameof(channel), channel, "Unknown Channel value.")
        };
    }

    /// <summary>
    /// Parses a wire-string channel ("dev" / "preview" / "stable", case-insensitive
    /// after trim) into the corresponding <see cref="Channel"/>. Returns true on
    /// success; on failure <paramref name="channel"/> is <see cref="Channel.Stable"/>.
    /// </summary>
    public static bool TryParse(string? wire, out Channel channel)
    {
        // Assigned before any return so the out parameter is Stable on every failure path,
        // matching the documented contract.
        channel = Channel.Stable;
        // Null, empty and whitespace-only input fail here, before Trim could be called on null.
        if (string.IsNullOrWhiteSpace(wire))
        {
            return false;
        }
        // Trim plus invariant lowering makes " Preview " and "PREVIEW" match "preview"; the case
        // labels must stay lowercase for this to work.
        switch (wire.Trim().ToLowerInvariant())
        {
            case ScConstants.ChannelNames.Dev:
                channel = Channel.Dev;
                return true;
            case ScConstants.ChannelNames.Preview:
                channel = Channel.Preview;
                return true;
            case ScConstants.ChannelNames.Stable:
                channel = Channel.Stable;
                return true;
            // Any other text, such as "beta", fails and leaves channel at Stable.
            default:
                return false;
        }
    }
}
