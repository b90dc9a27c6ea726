// Added: the first commit uses this interface (DrSetVariableStatement implements it; DrCompound and DrStat,
// also added, implement it) but does not hold it; written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Druid.Sql.Ast
{
	/// <summary>The root of every Druid syntax node.</summary>
	public interface IDrAst : ISql
	{
	}
}
