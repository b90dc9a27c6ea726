using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// The structured parse result for a DataStage Funnel stage: all incoming input
/// links concatenated back-to-back, with an <see cref="Operator"/> fixing how
/// their column-sets reconcile.
/// </summary>
public class DsxFunnelTransformation : Transformation
{
    /// <summary>
    /// The Funnel operator string; empty when none was read.
    /// </summary>
    public string Operator { get; set; } = string.Empty;

    /// <summary>
    /// The Funnel's input arms, in input order. Each arm's
    /// <see cref="DsxFunnelArm.PinName"/> is the upstream pin.
    /// </summary>
    public IReadOnlyList<DsxFunnelArm> Arms { get; set; } = Array.Empty<DsxFunnelArm>();

    /// <summary>
    /// One entry per output column: the column name and, per input pin that
    /// contributes to it, the upstream column name read through that pin.
    /// </summary>
    public IReadOnlyList<DsxFunnelOutputColumn> FunnelOutputColumns { get; set; }
        = Array.Empty<DsxFunnelOutputColumn>();
}

/// <summary>
/// One incoming input link of the Funnel.
/// </summary>
/// <param name="PinName">The pin keying the upstream edge.</param>
public sealed record DsxFunnelArm(string PinName);

/// <summary>
/// One Funnel output column and its per-input sources.
/// </summary>
/// <param name="Name">The output column name.</param>
/// <param name="SourceByPin">
/// Keyed by the contributing input's pin; the value is the upstream column
/// name read through that pin.
/// </param>
public sealed record DsxFunnelOutputColumn(
    string Name,
    IReadOnlyDictionary<string, string> SourceByPin);
