/*
 * Wraps a bare column reference of GEOGRAPHY or BYTES type that sits directly in a SELECT list in
 * a conversion function, so the column is output as text. Geography columns get ST_ASWKT and bytes
 * columns get BASE64_ENCODE, and the column name is bound before it becomes the single argument.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.BQ.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.BQToSnow.Utils;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQGeographyByteColumnReplacer : SingleReplaceAstDelegate<SqlSingleNameExpr, SqlFunctionExpr, BQToSnowContext>
{
  protected override bool IsApplicable(SqlSingleNameExpr node, BQToSnowContext ctx)
  {
    var columnType = GetColumnType(node, ctx);

    // Only direct children of the select body qualify, so the same column inside a WHERE clause or
    // a nested expression is left unchanged.
    return (columnType == SqlType.Geography || columnType == (SqlType)Miberia.BQ.Sql.Ast.BQType.Bytes) && ctx.Parent is SqlSelectBody;
  }

  protected override SqlFunctionExpr NewNode(SqlSingleNameExpr node, BQToSnowContext ctx) {
    var argumentList = Sql.ArgumentList(Sql.Argument(BQVariableNamesBinder.BindVariableName(node, ctx)));
    var snowflakeFunction = GetSnowflakeFunction(GetColumnType(node, ctx));

    return Sql.FunctionExpr(Sql.SingleNameExpr(snowflakeFunction), argumentList);
  }

  private static SqlSymbolType GetColumnType(SqlSingleNameExpr node, BQToSnowContext ctx) {
    return BQTypeSolver.Instance.GetType(node, key => ctx.SymbolResolver.GetSymbol(key));
  }

  private static string GetSnowflakeFunction(ISqlSymbolType symbolType) {
    if (symbolType.Value == SqlType.Geography) {
        return "ST_ASWKT";
    }

    // Anything other than geography lands here, and IsApplicable limits that to bytes.
    return "BASE64_ENCODE";
  }
}
