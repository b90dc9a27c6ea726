// Added: the interfaces of the Vertica SQL nodes that the first commit uses (in its node classes) but does
// not hold; written from their callers. They are roles: the node classes implement them.
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.Vt.Sql.Ast;

/// <summary>A Vertica SQL node.</summary>
public interface IVtAst : ISql
{
}

/// <summary>A Vertica SQL compound node.</summary>
public interface IVtCompound : IVtAst, ISqlCompound
{
}
