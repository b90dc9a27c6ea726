using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>A value pinned at a column and row, with the predicate it was pinned for.</summary>
internal readonly record struct FractionPin(
    int ColumnIndex,
    int Row,
    object Value,
    ExprState OwnPredicate);
