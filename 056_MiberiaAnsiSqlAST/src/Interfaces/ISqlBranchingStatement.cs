// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlBranchingStatement : ISqlCompound
{
    /// <summary>The arms of the construct, in source order (each implementer holds it).</summary>
    System.Collections.Generic.IEnumerable<SqlBranchArm> GetBranchArms();
}
