/*
 * Rewrites a positioned CURRENT OF reference into an AND chain of equality tests between key
 * columns and host parameters, read from a flat name list decorated on the node. GetPredicate
 * prefers the list on the context's original node, and IsApplicable uses the same lookup, so only
 * nodes with a complete pair are replaced.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>Replaces a positioned reference such as <c>WHERE CURRENT OF c</c> with the cursor's key predicate.</summary>
[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlToSSCurrentOfKeyReplacer : TSqlSingleReplaceAstDelegate<SqlCurrentOf, SqlExpr, TSqlToSnowContext>
{
  private static SqlEmit Sql => SqlEmit.Instance;

  protected override bool IsApplicable(SqlCurrentOf node, TSqlToSnowContext ctx) =>
    ctx.ShouldMigrateToSnowScript && GetPredicate(node, ctx).Count >= 2;

  protected override SqlExpr NewNode(SqlCurrentOf node, TSqlToSnowContext ctx)
  {
    var predicate = GetPredicate(node, ctx);
    SqlExpr condition = null;
    // Entries alternate column and variable: [ID, @K, REV, @R] gives ID = host @K AND REV = host
    // @R, and an odd trailing entry is skipped.
    for (var i = 0; i + 1 < predicate.Count; i += 2)
    {
      var comparison = Sql.Eql(
        Sql.SingleNameExpr(predicate[i]),
        Sql.HostParameterName(Sql.SingleNameExpr(predicate[i + 1])));
      condition = condition == null ? comparison : Sql.And(condition, comparison);
    }
    return condition;
  }

  /// <summary>Reads the key predicate decorated on the original node when available.</summary>
  private static List<string> GetPredicate(SqlCurrentOf node, TSqlToSnowContext ctx)
  {
    if (ctx.OriginalNode is SqlCurrentOf original)
      node = original;
    return TSqlDecorations.GetPositionedKeyPredicate(node, ctx.ItemInstance) ?? [];
  }
}
