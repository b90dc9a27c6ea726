using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Neutral, pure-data model of one Transformer input link: its name, type and columns,
/// whether it is the stream input (<see cref="IsStream"/>) and the stage on the other end
/// (<see cref="PartnerStageId"/>).
/// </summary>
public sealed record DsxTransformerInputLink(
    string LinkName,
    string LinkType,
    IReadOnlyList<Models.Columns.Column> Columns,
    bool IsStream,
    string PartnerStageId);

/// <summary>
/// Neutral model of one Transformer output link: its routing metadata (constraint, reject
/// flags, row limit) and its derived columns.
/// </summary>
public sealed record DsxTransformerOutputLink(
    string LinkName,
    string Constraint,
    bool Reject,
    bool UnmatchedReject,
    IReadOnlyList<Models.Columns.ColumnExpression> Columns,
    bool ErrorPin,
    string RowLimit);
