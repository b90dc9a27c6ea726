namespace Snowflake.SnowConvert.Core.FeatureGating;

/// <summary>
/// Decides whether a given <see cref="ScFeature"/> is enabled in the current build.
/// </summary>
public interface IFeatureGate
{
    ///<summary>
    /// True when the current build's channel admits <paramref name="feature"/>,
    /// i.e. the build channel is at most <c>feature.MaxChannel</c>.
    /// </summary>
    public bool IsEnabled(ScFeature feature);
}
