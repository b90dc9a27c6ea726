using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// One table's per-group binding plan: the delivered pins, the anchor run, the parent chain tie,
/// the foreign key columns, and the closing edges with their key runs.
/// </summary>
/// <param name="Table">The physical table name.</param>
/// <param name="Pins">Every cell delivered for this table.</param>
/// <param name="IsAnchor">true when AnchorKeyColumns is the group's picked anchor run.</param>
/// <param name="AnchorKeyColumns">This table's cut of the group anchor's key run.</param>
/// <param name="ParentOnChain">The parent serving this table on the chain; null when there is none.</param>
/// <param name="FkChildColumns">One outgoing foreign key group's child columns.</param>
/// <param name="FkParentColumns">The parent key run each child column takes values from.</param>
/// <param name="OwnKeyColumns">The table's own key columns.</param>
/// <param name="ClosingEdges">The foreign key edges of the table, each closed against its referenced entity.</param>
/// <param name="ClosingKeyColumns">The closed key run per ClosingEdges entry.</param>
internal sealed record TableBinding(
    string Table,
    IReadOnlyList<ColumnPin> Pins,
    bool IsAnchor,
    IReadOnlyList<string> AnchorKeyColumns,
    string? ParentOnChain,
    IReadOnlyList<string> FkChildColumns,
    IReadOnlyList<string> FkParentColumns,
    IReadOnlyList<string> OwnKeyColumns,
    IReadOnlyList<ClosingEdge> ClosingEdges,
    IReadOnlyList<IReadOnlyList<string>> ClosingKeyColumns);
