/*
 * Mutable struct grouping a collection name, index and value expressions, and a Captured flag;
 * copies don't share changes.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow;

public struct CollectionElementWriteLocalContext
{
	public string CollectionName;
	public SqlExpr OracleIndex;
	public SqlExpr OracleValue;
	public bool Captured;
}
