/*
 * Replaces a top-level ROLLBACK. Outside a procedure a ROLLBACK carrying a WORK or TRANSACTION
 * keyword is copied without it. A rollback decorated as undoing DDL gets an issue comment.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Top-level ROLLBACK: outside a procedure the WORK/TRANSACTION keyword is dropped, and a rollback
/// of DDL statements is flagged.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSRollbackReplacer : TopLevelUnitReplaceAstDelegate<SqlRollback, SqlRollback, RSToSnowContext>
{
    protected override bool ReplaceTopLevel(SqlRollback node, RSToSnowContext ctx, out SqlRollback result)
    {
        result = node;
        if (!ctx.IsInsideProcedure && node.WorkOrTransaction.HasTransactionKeyword())
        {
            result = node.Copy(Option<SqlWorkTransactionKeyword>.Empty, trackerTokenSource: null);
        }

        // The decoration is read from the incoming node, while the issue goes on the result, which
        // may be the keyword-free copy.
        if (Decorations.GetDecorationRollbackOfDdlStatements(node, ctx.ItemInstance))
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.RSRollbackOfDdlStatements, CommentPos.Above);
        }
        // Returning true always reports the node as replaced, even when result is the unchanged
        // input.
        return true;
    }
}
