/*
 * Converts a T-SQL CLOSE into a Snowflake close statement during Snowflake Scripting migration.
 * The cursor is named by its decorated lifetime name when one exists; otherwise the original close
 * target is kept. Closing a GLOBAL cursor also adds an issue decoration.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

[Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlToSSCursorCloseReplacer : TSqlSingleReplaceAstDelegate<TSqlClose,TSqlStat, TSqlToSnowContext>
{
  protected override bool IsApplicable(TSqlClose node, TSqlToSnowContext context)
  {
    return context.ShouldMigrateToSnowScript;
  }

  protected override TSqlStat NewNode(TSqlClose node, TSqlToSnowContext ctx)
  {
    var result = Sql.CloseStatement(GetClosedCursor(node, ctx));
    if (node.Global.HasValue)
    {
      EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SSCGlobalCursorStatementRemoved,
        args: "CLOSE GLOBAL CURSOR");
    }
    return TSql.Stat(result);
  }

  /// <summary>Uses the decorated lifetime name of the cursor when present.</summary>
  private static SqlCloseStatementValue GetClosedCursor(TSqlClose node, TSqlToSnowContext ctx)
  {
    var lifetime = TSqlDecorations.GetCursorLifetimeName(node, ctx.ItemInstance);
    // Without a lifetime decoration, node.Value is reused as is, so a target that is not a plain
    // name also passes through unchanged.
    return lifetime != null ? Sql.CloseStatementName(Sql.SimpleName(lifetime)) : node.Value;
  }
}
