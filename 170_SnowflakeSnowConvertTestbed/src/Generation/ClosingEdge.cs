using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// A table's foreign key edge, closed against the entity it references: the parent and which of
/// the table's foreign key columns feed which of that parent's key columns.
/// </summary>
/// <param name="Parent">The referenced entity.</param>
/// <param name="ChildColumns">The table's foreign key columns, in declaration order.</param>
/// <param name="ParentColumns">The parent's key columns feeding each of those foreign key columns.</param>
internal readonly record struct ClosingEdge(
    string Parent,
    IReadOnlyList<string> ChildColumns,
    IReadOnlyList<string> ParentColumns);
