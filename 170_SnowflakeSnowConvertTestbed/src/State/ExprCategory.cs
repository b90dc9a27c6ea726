/*
 * Ten expression categories, from boolean connectives and comparisons to leaf, opaque and unknown.
 */
namespace Snowflake.SnowConvert.Testbed.State;

internal enum ExprCategory
{
    And = 0,
    Or = 1,
    Not = 2,
    Comparison = 3,
    Count = 4,
    Exists = 5,
    Function = 6,
    Leaf = 7,
    Opaque = 8,
    Unknown = 9,
}
