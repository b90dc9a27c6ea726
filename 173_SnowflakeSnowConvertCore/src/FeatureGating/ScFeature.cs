namespace Snowflake.SnowConvert.Core.FeatureGating;

/// <summary>
/// A registered feature whose visibility is controlled by the SnowConvert release
/// channel. A feature is disabled when the build channel exceeds its
/// <see cref="MaxChannel"/>.
/// </summary>
public sealed record ScFeature
{
    /// <summary>
    /// The constructor is private, so the static fields declared here are the only features that
    /// exist.
    /// </summary>
    private ScFeature(string name, Channel maxChannel)
    {
        Name = name;
        MaxChannel = maxChannel;
    }

    /// <summary>Canonical feature name appended to failure events (e.g. "DataPreflight").</summary>
    public string Name { get; }

    /// <summary>Maximum channel that admits the feature; feature is disabled when build channel exceeds this.</summary>
    public Channel MaxChannel { get; }

    /// <summary>
    /// Data Preflight stage actions. Visible only on the Dev channel.
    /// </summary>
    public static readonly ScFeature DataPreflight = new(
        "DataPreflight",
        Channel.Dev);

    /// <summary>
    /// Canonical <c>(key, value)</c> tuples to add to a failure event at a gated
    /// site. The channel value comes from
    /// <see cref="ChannelExtensions.ToCanonicalString(Channel)"/>.
    /// </summary>
    public (string Key, object Value)[] ToFailureContext() => new[]
    {
        ("Feature", Name),
        ("Channel", (object)ChannelExtensions.ToCanonicalString(MaxChannel))
    };
}
