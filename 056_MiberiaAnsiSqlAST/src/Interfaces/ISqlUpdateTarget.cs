// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlUpdateTarget : ISqlCompound
{
    /// <summary>The alias the target is given, when it has one.</summary>
    Option<SqlAsCorrelationName> GetCorrelationName();
}
