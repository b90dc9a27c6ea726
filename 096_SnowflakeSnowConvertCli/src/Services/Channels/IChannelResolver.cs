using Snowflake.SnowConvert.Core;

namespace Snowflake.SnowConvert.Cli.Services.Channels;

/// <summary>
/// Process-level resolver for the active <see cref="Channel"/>.
///
/// Resolution order (highest -> lowest):
///   1) explicit per-command override
///   2) <see cref="ScaiPaths.BuiltInChannelEnvVar"/> (passive publish/installer hand-off)
///      — overrides settings because in-app migration re-launches always need to
///      know which channel they were spawned for.
///   3) <see cref="ISettings.ChannelValue"/> from settings (env override + file override)
///   4) <see cref="Channel.Stable"/> default
/// </summary>
public interface IChannelResolver
{
    /// <summary>
    /// Returns the channel that this CLI process was hand-off'd onto via
    /// <see cref="ScaiPaths.BuiltInChannelEnvVar"/>, or <see langword="null"/> when the env
    /// var is unset or invalid.
    /// </summary>
    Channel? BuiltInChannel { get; }

    /// <summary>
    /// Resolves the channel for an update/install operation.
    /// One-shot bypass overrides are intentionally not persisted back to scai.config.json.
    /// </summary>
    ResolvedChannel ResolveUpdateChannel();

    /// <summary>
    /// Resolves the channel that per-command update checks target during the
    /// pre-command check.
    /// </summary>
    ResolvedChannel ResolveGateChannel();
}
