// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlExplicitTypedNode : ISqlCompound
{
    /// <summary>Whether a DECFLOAT type under this node may stay DECFLOAT in Snowflake (089 reads it).</summary>
    bool AllowsDecFloatTypeInSF { get; }
}
