// Added: the first commit uses this interface (in its node classes, the parser and callers) but does
// not hold it; written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast;

/// <summary>What follows PARTITION BY in a Sybase CREATE TABLE: a range, hash or composite partitioning scheme.</summary>
public interface ISyPartitionSpecification : ISyAst, Zenletia.Common.AST.ICompound
{
}
