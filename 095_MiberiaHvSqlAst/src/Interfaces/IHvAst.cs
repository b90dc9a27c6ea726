// Added: the first commit uses this interface (HvCompound, HvBinaryOperation and the other Hive node
// classes implement it, 062's Spark nodes too) but does not hold it; written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast;

/// <summary>The root of every Hive syntax node.</summary>
public interface IHvAst : ISql
{
}
