/*
 * Adds base 10 to LOG calls that have a single argument, so LOG(x) becomes LOG(10, x).
 * SelectionKey limits the rule to LOG. IsApplicable passes only one-argument calls, so calls that
 * already give two arguments are left alone.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow {
  [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
  [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
  [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
  [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
  [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
  public class SqlLogReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, ToSnowContext> {
    protected override object SelectionKey => "LOG";
    private const Int32 Base10 = 10;

    protected override Boolean IsApplicable(SqlFunctionExpr node, ToSnowContext context) {
      // For example, LOG(100) qualifies. LOG(2, 8) and a LOG with no arguments do not.
      return node.ArgumentList.Arguments.Count == 1;
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, ToSnowContext ctx) {
      var argList = node.ArgumentList.Arguments;

      // The base goes first and the original argument second. For example, LOG(100) becomes
      // LOG(10, 100), which is 2.
      List<SqlArgumentBase> argsList = new() { Sql.Argument(Sql.SignedNumericLiteral(Base10)), argList[0] };

      // Only the argument list is replaced. The function name comes from the original node through
      // Copy.
      return node.Copy(argumentList: Sql.ArgumentList(argsList), trackerTokenSource: ctx);
    }
  }
}
