/*
 * Turns a T-SQL TRY...CATCH inside a script node into a Snow Script compound block. The try
 * statements form the body, and an EXCEPTION section holds one WHEN OTHER THEN handler with the
 * catch statements. Each side is first guarded for nested blocks and then passed to
 * EnsureNonEmpty. Before that, LowerExitLabels may rewrite forward exit-label transfers in the try
 * body.
 */
using Zenletia.Common.AST;
namespace Miberia.Snow.TSqlToSnow;

using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.Snow.TSqlToSnow.Utilities;

[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]

public class TSqlToSSTryCatchReplacer : TSqlSingleReplaceAstDelegate<Transact.Sql.Ast.TSqlTryCatchStatement, SqlStat, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Commented;

    protected override bool IsApplicable(Transact.Sql.Ast.TSqlTryCatchStatement node, TSqlToSnowContext context)
    {
        return
            context.IsInsideScriptNode() && context.ShouldMigrateToSnowScript;
    }

    protected override SqlStat NewNode(Transact.Sql.Ast.TSqlTryCatchStatement node, TSqlToSnowContext ctx)
    {
        // Nested blocks are guarded first, so the empty-block check sees the guarded catch body.
        var catchStatement = Sequence.Create(TSqlEmptyBlockGuard.EnsureNonEmpty(
            TSqlSnowScriptBranchGuard.GuardNestedBlocks(node.CatchStatement, ctx),
            ctx.ItemInstance));

        // The true flags select the WHEN ... THEN form. Its only condition is OTHER, so this one
        // handler covers whatever error the try body raises, as CATCH does.
        var exceptionHandler = Sql.ExceptionHandler(
            when: true,
            condition: [Sf.ExceptionOther()],
            then: true,
            statements: catchStatement);

        // EXCEPTION keyword, no FOR form and no separate action handler; the list holds only the
        // one handler built above.
        var exceptionHandlerSection = Sql.ExceptionHandlerSection(
            declareOrException: DeclareOrExceptionKeyword.Exception,
            exceptionActionHandler: null,
            @for: false,
            new List<SqlExceptionHandler> { exceptionHandler });

        var tryStatements = Sequence.Create(TSqlEmptyBlockGuard.EnsureNonEmpty(
            TSqlSnowScriptBranchGuard.GuardNestedBlocks(LowerExitLabels(node, ctx), ctx),
            ctx.ItemInstance));

        // The null first and last arguments leave those parts of the compound statement unset.
        return Sf.CompoundStat(
            null,
            tryStatements,
            exceptionHandlerSection,
            null);
    }

    /// <summary>
    /// Rewrite the try-body's forward exit-label transfers claimed by
    /// TSqlTryExitLabelShape. When the pattern does not fit, the body is
    /// kept unchanged and the transfers left unsupported are reported.
    /// </summary>
    private Sequence<ISqlStatement> LowerExitLabels(Transact.Sql.Ast.TSqlTryCatchStatement node, TSqlToSnowContext ctx)
    {
        var node2 = node;
        // The claim lookup uses the context's original node when that is a try-catch, while the
        // rewrite below works on the current node's try statements.
        if ((ctx).OriginalNode is Transact.Sql.Ast.TSqlTryCatchStatement orig)
        {
            node2 = orig;
        }
        var result = TSqlTryExitLabelShape.ClaimFor(node2, ctx.GotoTryExitLabelClaim);
        // With no claimed transfers, the body is returned unchanged.
        if (result.IsEmpty)
        {
            return node.TryStatement;
        }

        var rewritten = TSqlBatchExitLabelShape.Rewrite(node.TryStatement.ToList(), result, ctx.ItemInstance);
        // A null result from Rewrite means the shape did not fit. MarkUnconsumed then reports the
        // claimed transfers, and the original body is kept.
        if (rewritten != null)
        {
            return Sequence.Create(rewritten);
        }

        TSqlBatchExitLabelShape.MarkUnconsumed(node.TryStatement, ctx, EwiProcessor, result);
        return node.TryStatement;
    }
}
