/*
 * Rewrites FOR loops for Snowflake and tracks labelled loop variables while the loop's body is
 * visited. A loop classified as Decline is commented out with an issue. A classified loop that has
 * a row source becomes a compound statement: a resultset LET, then a cursor FOR over that
 * resultset, with record-field references in the body bound to the cursor. Otherwise the loop is
 * kept, or copied with a body that keeps only a referenced label. While the body is visited,
 * BeforeChildren records "label.variable" in the context and AfterChildren removes it. Meanwhile
 * PgQualifiedNameExprInLoopsReplacer flags any qualified name that matches.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.PgToSnow;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Exported under four dialect contracts. PgAssessmentConfig imports the "Pg-&gt;Snow" ones as
/// translation rules.
/// </summary>
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgForStatementReplacer : SingleReplaceAstDelegate<SqlForStatement, ISqlStatement, PgToSnowContext>
{
    private static readonly PgEmit PgEmitter = PgEmit.Instance;
    private static readonly SqlEmit SqlEmitter = SqlEmit.Instance;

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    public override bool PreserveInnerComments => false;

    /// <summary>
    /// A named loop is applicable even when unclassified, so that its qualified variable name is
    /// tracked during the body visit. In that case NewNode returns the node unchanged unless the
    /// label-preserving flag is set.
    /// </summary>
    protected override bool IsApplicable(SqlForStatement node, PgToSnowContext ctx)
        => ctx.PreserveOnlyReferencedLoopLabels ||
           HasLoopName(node, ctx) ||
           ClassifiedKindOf(node, ctx) != PgRecordUsageKind.Unclassified;

    protected override void BeforeChildren(SqlForStatement node, PgToSnowContext ctx)
    {
        if (HasLoopName(node, ctx))
        {
            // Adds the name before the children are visited so that qualified references inside
            // the body can be matched. AfterChildren removes it again.
            ctx.FullyQualifiedVariableNamesOfForStatements.Add(GetQualifiedName(node, ctx));
        }
        base.BeforeChildren(node, ctx);
        // A declined loop keeps its original shape, so there is no point recursing into its body.
        if (ClassifiedKindOf(node, ctx) == PgRecordUsageKind.Decline)
        {
            // Skips the declined loop's children.
            ctx.Visitor.SkipChildren(false);
        }
    }

    protected override void AfterChildren(SqlForStatement node, PgToSnowContext ctx)
    {
        if (HasLoopName(node, ctx))
        {
            // Removing the name here keeps references after the loop from being flagged.
            ctx.FullyQualifiedVariableNamesOfForStatements.Remove(GetQualifiedName(node, ctx));
        }
        base.AfterChildren(node, ctx);
    }

    protected override ISqlStatement NewNode(SqlForStatement node, PgToSnowContext ctx)
    {
        var kind = ClassifiedKindOf(node, ctx);
        if (kind == PgRecordUsageKind.Decline)
        {
            // The enclosing statement is commented out, and the same node is returned so the tree
            // keeps its shape.
            CommentOutDeclinedLoop(node, ctx);
            return node;
        }

        // Null unless label preservation is on, so by default the new body carries no label.
        var referencedLabel = GetReferencedLoopLabel(node, ctx);
        var body = Sql.ForDoLoopBody(Sequence.Create<ISqlStatement>(EmptyBranchGuard.EnsureNonEmpty(node.LoopBody.Statements, ctx.ItemInstance)), end_: true, referencedLabel);

        // The "is ... or ..." pattern binds tighter than &&, so this reads as (kind is one of the
        // three) and (a row source exists).
        if (kind is PgRecordUsageKind.Elide or PgRecordUsageKind.DynamicFor or PgRecordUsageKind.CaptureHandlerField &&
            PgRecordUsageClassifier.RowSourceOf(node) is { } rowSource)
        {
            // The loop variable's simple name, which becomes the cursor name that record fields
            // are bound against.
            var cursorName = PgRecordUsageClassifier.SimpleNameOf(node.NameList.Names.First);
            var bindable = CollectScriptingBindableNames(ctx);
            // Rewrites record-field uses in the body against the row source. The bindable names
            // come from the enclosing procedure.
            var bodyStatements = PgRecordFieldDmlBind.BindRecordFieldsInSqlStatements(EmptyBranchGuard.EnsureNonEmpty(node.LoopBody.Statements, ctx.ItemInstance), cursorName, rowSource, ctx, bindable);
            // A bare handler loop stores a field into its receiver under the captured name.
            if (kind == PgRecordUsageKind.CaptureHandlerField)
            {
                var loop = ClassifiedLoop(node, ctx);
                // Falls back to an empty field name when there is no classified loop or no
                // captured-field decoration.
                var capturedField = (loop is null ? null : PgDecorations.GetCapturedRecordField(loop, ctx.ItemInstance)) ?? string.Empty;
                var capturedName = PgDecorations.ResolveCapturedRecordCaptureName(loop, ctx.ItemInstance, capturedField);
                // Placed at index 0 so the capture runs before the rest of the body. Example: with
                // captured name v, cursor r and field f, this emits v := r.f.
                bodyStatements.Insert(0, PgEmitter.Stat(
                    PgEmitter.AssignStat(
                        SqlEmitter.SingleNameExpr(capturedName),
                        SqlEmitter.AssignOperator(AssignOperators.ColonAssign),
                        SqlEmitter.QualifiedNameExpr(SqlEmitter.SingleNameExpr(cursorName), SqlEmitter.SingleNameExpr(capturedField))),
                    true));
            }
            var cursorBody = Sql.ForDoLoopBody(Sequence.Create<ISqlStatement>(bodyStatements), end_: true, referencedLabel);
            var cursorName2 = PgRecordUsageClassifier.ResultsetNameFor();
            // An EXECUTE row source gives a LET from the execute for all three kinds. Any other
            // source gives a LET from the query only for Elide and CaptureHandlerField. DynamicFor
            // over a non-EXECUTE source gets null and so is declined.
            SfStat? resultsetLet = (rowSource as SqlExecute) is { } executeSource
                ? PgRecordResultsetExpand.CreateResultsetLetFromExecute(cursorName2, executeSource, ctx)
                : kind is PgRecordUsageKind.Elide or PgRecordUsageKind.CaptureHandlerField
                    ? PgRecordResultsetExpand.CreateResultsetLetFromQuery(cursorName2, rowSource, bindable, ctx)
                    : null;
            if (resultsetLet is null)
            {
                // The lowering cannot apply here, so decline and keep the loop.
                CommentOutDeclinedLoop(node, ctx);
                return node;
            }
            // The LET must come first so that the rewritten FOR can iterate over the resultset
            // name it declares.
            return Sql.CompoundStat(
                Sequence.Create<ISqlStatement>(
                    resultsetLet,
                    Sf.Stat(node.Copy(null, null, Sf.ForCursorBody(Sql.SimpleName(cursorName2)), cursorBody, ctx), semicolon: true)));
        }

        if (ctx.PreserveOnlyReferencedLoopLabels)
        {
            // Reaches here only when the loop did not take the resultset rewrite. The copy swaps
            // in a body whose end label is the referenced one, or no label at all.
            return node.Copy(null, null, null, body, ctx);
        }

        return node;
    }

    private static SqlName? GetReferencedLoopLabel(SqlForStatement node, PgToSnowContext ctx)
    {
        if (!ctx.PreserveOnlyReferencedLoopLabels)
        {
            return null;
        }

        var referencedLabel = PgDecorations.GetReferencedLoopLabel(node, ctx.ItemInstance);
        // Falls back to the retained original node when the current node has no label decoration.
        if (string.IsNullOrEmpty(referencedLabel) && ctx.OriginalNode is SqlForStatement originalNode)
        {
            referencedLabel = PgDecorations.GetReferencedLoopLabel(originalNode, ctx.ItemInstance);
        }

        return string.IsNullOrEmpty(referencedLabel) ? null : Sql.SimpleName(referencedLabel);
    }

    // The enclosing procedure's adopted variable names; an empty (never null) set when there is none.
    private static HashSet<string> CollectScriptingBindableNames(PgToSnowContext ctx)
    {
        // Takes the first SqlCreateProcedure among ctx.GetParents(). The empty set uses a
        // case-insensitive comparer.
        if (ctx.GetParents().FirstOfType<SqlCreateProcedure>(ctx) is not { } procedure)
        {
            return new(System.StringComparer.OrdinalIgnoreCase);
        }

        // Prefer the enclosing procedure's decoration; fall back to computing it from
        // the source when the decoration is absent.
        return PgDecorations.GetScriptingBindableNames(procedure, ctx.ItemInstance)
            ?? PgRecordUsageClassifier.SourceOwnedNamesIn(procedure);
    }

    /// <summary>
    /// Unclassified when neither the node nor the retained original has a classification.
    /// </summary>
    private static PgRecordUsageKind ClassifiedKindOf(SqlForStatement node, PgToSnowContext ctx)
        => ClassifiedLoop(node, ctx) is { } loop
            ? PgRecordUsageClassifier.ClassificationOf(loop, ctx)
            : PgRecordUsageKind.Unclassified;

    // Comments out the statement enclosing a declined loop, or the loop itself
    // when there is no enclosing statement.
    private void CommentOutDeclinedLoop(SqlForStatement node, PgToSnowContext ctx)
    {
        // Targets the first PgStat among the parents, or the loop itself if there is none.
        var target = ctx.GetParents().FirstOfType<PgStat>(ctx) ?? (ICompound)node;
        // The marker is set only after the issue is added and the code is commented out. A second
        // visit therefore returns here, without a duplicate issue or a second comment-out.
        if (Decorations.HasCommentOutMarker(target, ctx.ItemInstance))
        {
            // Already handled by another rule; do not report or comment it twice.
            return;
        }
        EwiProcessor.AddEwiDecoration(target, ctx, IssueName.LoopCommentedOut);
        Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, target);
        Decorations.SetHasCommentOutMarker(target, ctx.ItemInstance);
    }

    /// <summary>
    /// Prefers the current node, then the original. Callers use the returned loop both for
    /// classification and for the captured-field decorations.
    /// </summary>
    private static ICompound? ClassifiedLoop(SqlForStatement node, PgToSnowContext ctx)
    {
        if (PgRecordUsageClassifier.ClassificationOf(node, ctx) != PgRecordUsageKind.Unclassified)
        {
            return node;
        }
        // After this rule runs, ctx.Node is already the rewritten node, so classify the
        // retained original rather than silently failing to lower.
        if (ctx.OriginalNode is SqlForStatement originalNode &&
            PgRecordUsageClassifier.ClassificationOf(originalNode, ctx) != PgRecordUsageKind.Unclassified)
        {
            return originalNode;
        }
        return null;
    }

    /// <summary>
    /// The label decoration is read from ctx.Parent, not the loop. An end label on the body also
    /// counts as a name.
    /// </summary>
    private static bool HasLoopName(SqlForStatement node, PgToSnowContext ctx) =>
        !string.IsNullOrEmpty(Decorations.GetDecorationLabelOfLoop(ctx.Parent, ctx.ItemInstance)) || node.LoopBody.EndLabelName.HasValue;

    private static string GetQualifiedName(SqlForStatement node, PgToSnowContext ctx)
    {
        var label = Decorations.GetDecorationLabelOfLoop(ctx.Parent, ctx.ItemInstance);
        // The decoration label wins over the end label. Callers check HasLoopName first, so
        // EndLabelName has a value whenever the label is empty.
        var loopName = string.IsNullOrEmpty(label) ? node.LoopBody.EndLabelName.Value.GetName(NameFormat.SimpleQualified) : label;
        // Example: label outer and loop variable r give "outer.r". This is the form
        // PgQualifiedNameExprInLoopsReplacer compares against.
        return $"{loopName}.{node.NameList.Names.First.GetName(NameFormat.SimpleQualified)}";
    }
}

/// <summary>
/// Flags qualified names that refer to a FOR variable through its loop label, while that loop's
/// body is being visited.
/// </summary>
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgQualifiedNameExprInLoopsReplacer : BaseCommentOutEwiReplacer<SqlQualifiedNameExpr, PgToSnowContext>
{
    /// <summary>
    /// OverrideAll priority, so this replacer takes precedence over other replacers of qualified
    /// name expressions.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.OverrideAll;

    /// <summary>
    /// Matches on the exact SimpleQualified string. So "outer.r" matches only while the loop
    /// labelled outer with variable r is on the tracking list.
    /// </summary>
    protected override bool IsApplicable(SqlQualifiedNameExpr node, PgToSnowContext ctx) => ctx.FullyQualifiedVariableNamesOfForStatements.Contains(node.GetName(NameFormat.SimpleQualified));

    protected override IssueName IssueToApply(SqlQualifiedNameExpr node, PgToSnowContext ctx) => IssueName.LabelQualifiedVariableNames;
}
