/*
 * Holds data for one join: its line number, parent line, a string of concatenated numbers, the
 * JoinType, and flags for a self join and for left and right aliases.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

namespace Snowflake.SnowConvert.SparkCommon.Utils;

[ExcludeFromCodeCoverage]
public class Join
{
    public string ParentLineNumber { get; set; } = string.Empty;

    public string ConcatenatedNumbers { get; set; } = string.Empty;

    /// <summary>
    /// Leaves both strings empty and every other property at its default; the other constructor is
    /// the only way to set the init-only ones.
    /// </summary>
    public Join()
    {
    }

    public Join(int lineNumber, string parentLineNumber, string concatenatedNumbers, JoinType type, bool isSelfJoin, bool hasLeftAlias, bool hasRightAlias)
    {
        LineNumber = lineNumber;
        ParentLineNumber = parentLineNumber;
        ConcatenatedNumbers = concatenatedNumbers;
        Type = type;
        IsSelfJoin = isSelfJoin;
        HasLeftAlias = hasLeftAlias;
        HasRightAlias = hasRightAlias;
    }

    public int LineNumber { get; init; }

    public JoinType Type { get; init; }

    public bool IsSelfJoin { get; init; }

    public bool HasLeftAlias { get; init; }

    public bool HasRightAlias { get; init; }
}
