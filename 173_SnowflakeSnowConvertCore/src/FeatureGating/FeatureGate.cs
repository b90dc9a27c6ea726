namespace Snowflake.SnowConvert.Core.FeatureGating;

/// <summary>
/// Default in-process implementation of <see cref="IFeatureGate"/>. Fixed to a
/// single channel at construction; <see cref="IsEnabled"/> is a single integer
/// compare.
/// </summary>
public sealed class FeatureGate : IFeatureGate
{
    /// <summary>
    /// Comparison relies on enum order Dev &lt; Preview &lt; Stable, so reordering members changes
    /// every gating decision.
    /// </summary>
    private readonly Channel _buildChannel;

    /// <summary>
    /// Constructs a gate fixed to <paramref name="buildChannel"/>.
    /// </summary>
    public FeatureGate(Channel buildChannel)
    {
        // The channel is fixed for the gate's lifetime; changing the build channel needs a new
        // gate.
        _buildChannel = buildChannel;
    }

    /// <inheritdoc />
    public bool IsEnabled(ScFeature feature)
        => _buildChannel <= feature.MaxChannel;
}
