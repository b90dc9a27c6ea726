/*
 * Turns a stepped FOR loop into a range FOR statement, and leaves the node as it is inside a
 * pipelined table function or when the bound shape is unknown. The body goes through bind and
 * capture hoisting and a non-empty guard, then is copied into the new loop under the recorded
 * index rename or the original index. Bounds come from the first iteration control only: their
 * comments are cut, collection-size bounds are resolved from the original node, and the comments
 * are put back. EWI decorations then flag the step, decimal literal bounds, WHEN, WHILE and any
 * extra controls.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Converts a numeric FOR loop:
///   FOR i IN [REVERSE] begin..end [BY step] [WHEN…][WHILE…]
/// into a Snowflake range FOR loop, marking unsupported parts for review.
/// Inside a pipelined table function the FOR statement is left unchanged.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSForLoopReplacer : OraToSSSingleReplaceAstDelegate<OraPlForLoopStatement, SqlStat, OraToSnowContext>
{
    /// <summary>
    /// These strings are passed as the last argument of SSQuirkEwiInLoopBy to name the clause the
    /// issue concerns.
    /// </summary>
    private const string WHILE = "WHILE";
    private const string WHEN = "WHEN";
    private const string BY = "BY";

    protected override SqlStat NewNode(OraPlForLoopStatement node, OraToSnowContext ctx)
    {
        // This early return skips every EWI, including the review marker that all other loops
        // receive.
        if (ctx.IsInsidePipelinedTableFunction)
            return node;

        SqlStat result;

        var transformedStatements = OraProcedureCallCaptureHelper.WithHoistedBindsAndCaptures(
            node.BasicLoop.Statements, ctx.ItemInstance);

        // Keep the loop body from ending up empty after hoisting.
        var nonEmptyStatements = EmptyBranchGuard.EnsureNonEmpty(transformedStatements, ctx.ItemInstance);

        // The copy carries the guarded statements in place of the original body.
        SqlBaseLoopBody copied = node.BasicLoop.Copy(
            Sequence.Create(nonEmptyStatements),
            null,
            null,
            ctx);

        OraPlIterator iterator = node.Iterator;
        OraPlIterandDeclarator declarator = iterator.IterandDecl;
        // Use the new loop index name when a rename was recorded for this loop.
        var loopIndexRenameTo = OraDecorations.GetLoopIndexRenameTo(node, ctx.ItemInstance);
        SqlName loopIndex = loopIndexRenameTo != null
            ? Sql.SimpleName(loopIndexRenameTo)
            : declarator.PlsIdentifier;

        Sequence<OraPlQualIterationCtl, SqlComma> iterationSeq = iterator.IterationCtlSeq;
        // Only the first control becomes the range; when the sequence holds more, AddForLoopEWIs
        // adds WhenAndWhilePredicatesNotSupportedInSSQuirkEwi.
        OraPlQualIterationCtl qualifiedIterationCtl = iterationSeq.First;
        OraPlIterationControl iterationControl = qualifiedIterationCtl.IterationControl;
        Option<SqlKeyword> reverse = qualifiedIterationCtl.Reverse;
        var reverseValue = reverse.HasValue;

        if (iterationControl is OraPlSteppedControl stepped)
        {
            ExtractLowerAndUpperBoundFromStepControl(ctx, stepped, out SqlExpr lowerBound, out SqlExpr upperBound);

            // The bounds may be new nodes after comment cutting or resolution, so the decorations
            // of the node's own bound expressions are copied onto them.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(upperBound, stepped.UpperBound);
            ctx.CurrentItem.SourceBuilder.CopyDecorations(lowerBound, stepped.LowerBound);

            result = Sql.ForStatement(
                AsInKeyword.In,
                Sf.ForRangeBody(lowerBound, upperBound, reverseValue),
                copied,
                Sql.NameList(new[] { loopIndex }));

            AddDecimalEWI(result, lowerBound, upperBound, ctx);
            // The step expression is never passed to ForRangeBody, so a BY clause only leaves an
            // EWI naming BY.
            if (stepped.By.HasValue)
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SSQuirkEwiInLoopBy, default(CommentPos), BY);
        }
        else
        {
            // Unsupported bound shape: leave as is and mark for review.
            result = node;
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.OraLoopUsingUnknownBoundType);
        }

        // This runs on both branches, so a loop that is kept unchanged also gets the review
        // markers.
        AddForLoopEWIs(result, iterationSeq.Count, qualifiedIterationCtl, ctx);

        return result;
    }

    private void ExtractLowerAndUpperBoundFromStepControl(
        OraToSnowContext ctx,
        OraPlSteppedControl stepped,
        out SqlExpr lowerBound,
        out SqlExpr upperBound)
    {
        lowerBound = stepped.LowerBound;
        upperBound = stepped.UpperBound;

        // Comments are removed before resolution and added back afterwards, so they survive even
        // when a bound is replaced by a translation or by literal 0.
        var lowerComments = CommentUtils.CutNodeComments(ref lowerBound, EmbeddedCommentsBehavior.All);
        var upperComments = CommentUtils.CutNodeComments(ref upperBound, EmbeddedCommentsBehavior.All);

        // ctx.OriginalNode must be an OraPlForLoopStatement or the cast throws. If its first
        // control is not stepped, originalStep is null and both bounds keep their transformed
        // form.
        var originalStep = ((OraPlForLoopStatement)ctx.OriginalNode).Iterator.IterationCtlSeq.First.IterationControl as OraPlSteppedControl;

        // Bounds built on collection methods of custom types are resolved from the original bound expressions.
        (lowerBound, upperBound) = (
            ResolveCustomTypeBound(originalStep?.LowerBound, lowerBound, ctx),
            ResolveCustomTypeBound(originalStep?.UpperBound, upperBound, ctx));

        lowerBound = lowerBound.AddOriginalComments(lowerComments);
        upperBound = upperBound.AddOriginalComments(upperComments);
    }

    /// <summary>
    /// Outcomes are checked in order: a collection-size translation of the original bound, then the
    /// transformed bound when no custom-type kind is recorded, otherwise literal 0.
    /// </summary>
    private SqlExpr ResolveCustomTypeBound(SqlExpr? originalBound, SqlExpr transformedBound, OraToSnowContext ctx)
    {
        if (originalBound != null
            && OraCollectionSizeMethodUtils.TryTranslate(originalBound, ctx, EwiProcessor, false, out var shadowTranslated))
        {
            return shadowTranslated;
        }

        var anomalyKind = originalBound != null ? OraDecorations.GetDecorationCustomTypeKindWithinExpression(originalBound, ctx.ItemInstance) : null;
        if (!anomalyKind.HasValue)
            return transformedBound; // real integer bound - unchanged

        // Non-translatable collection method: fall back to literal 0.
        return Sql.LiteralExpr(0);
    }

    private void AddForLoopEWIs(SqlStat result, int conditionCount, OraPlQualIterationCtl qualIteration, OraToSnowContext ctx)
    {
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.MightBeReviewedSSQuirkEwi);
        // conditionCount is the number of comma-separated iteration controls, so two controls
        // trigger this issue.
        if (conditionCount > 1)
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.WhenAndWhilePredicatesNotSupportedInSSQuirkEwi);

        if (qualIteration is null)
        {
            return;
        }

        if (qualIteration.PredClauseWhen.HasValue)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SSQuirkEwiInLoopBy, default(CommentPos), WHEN);
        }

        if (qualIteration.PredClauseWhile.HasValue)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SSQuirkEwiInLoopBy, default(CommentPos), WHILE);
        }
    }

    private void AddDecimalEWI(SqlStat result, SqlExpr lowerBound, SqlExpr upperBound, OraToSnowContext ctx)
    {
        // Only numeric literals are checked. 1.5 fails int.TryParse and adds
        // DecimalFlowControlInLoopStatement, 10 does not, and 3000000000 also fails because it
        // overflows int; variable or expression bounds never trigger it.
        var mightBeDecimal = lowerBound is SqlSignedNumericLiteral nl
            && !int.TryParse(nl.Literal.Text, out _);

        mightBeDecimal |= upperBound is SqlSignedNumericLiteral ul
            && !int.TryParse(ul.Literal.Text, out _);

        if (mightBeDecimal)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.DecimalFlowControlInLoopStatement);
        }
    }
}
