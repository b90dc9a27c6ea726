using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfConstantFill;

/*******************************************************************/
/**
<summary>
  <para> Represents a column of a TSQL table variable used to
  fill the null constants. </para>
</summary>
*/
public sealed record TSqlTableVariableConstantFillColumn(SqlName Name, SqlDataType Type);
