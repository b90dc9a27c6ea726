// Replaces Zenletia.Common.AST.PartitionInfo of the maker's framework (not in the first commit): the
// partition a parser reads its input in, passed by ref through the statement rules (005's partitioned
// Unit/Statement), which ask it before each statement whether the current part is complete.
namespace Zenletia.Common.AST;

/// <summary>A part of the input measured in statements.</summary>
public struct PartitionInfo
{
    private int remaining;

    /// <param name="statementsPerPart">How many statements the current part holds.</param>
    public PartitionInfo(int statementsPerPart)
    {
        remaining = statementsPerPart;
    }

    /// <summary>
    /// True once the part holds all its statements; otherwise the statement about to be read is
    /// counted into the part.
    /// </summary>
    public bool IsPartComplete()
    {
        if (remaining <= 0)
            return true;
        remaining--;
        return false;
    }
}
