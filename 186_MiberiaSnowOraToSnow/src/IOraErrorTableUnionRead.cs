using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Converts an Oracle error-logging table read into a union of tables.
/// </summary>
public interface IOraErrorTableUnionRead
{
	/// <summary>
	/// Call Applies before Build; Build is only meant for references that Applies accepted.
	/// </summary>
	bool Applies(
		OraNameObjectReference node,
		OraToSnowContext ctx);

	SqlTableFactor Build(
		OraNameObjectReference node,
		OraToSnowContext ctx);
}
