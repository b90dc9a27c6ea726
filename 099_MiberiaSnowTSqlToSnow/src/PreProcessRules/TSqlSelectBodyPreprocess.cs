/*
 * Preprocessing pass run on every T-SQL select body: it leaves decorations on the node for later
 * conversion stages and updates flags on the shared preprocess context. EnterNodeLogic works in a
 * fixed order. It sets the insert-values flag, settles TOP handling, adds the non-constant
 * row-limit decoration, handles variable-assignment columns, adds the top-percent-to-qualify mark,
 * and then runs the XML and collation checks before the base call. The TOP steps depend on each
 * other: a dropped hundred-percent TOP blocks both qualify marks, and a rewrite-as-qualify mark
 * set earlier suppresses the row-limit decoration.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

//--suppress Bay.OBa18.Basic.RuleClass: Preprocessor
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlSelectBodyPreprocess : BaseSearchAstDelegate<TSqlSelectBody, TSqlPreProcessContext>
{
    /// <summary>
    /// Injected by composition; IsTransact reads its source language on every access.
    /// </summary>
    private readonly IMigrationDataService migrationDataService;

    [ImportingConstructor]
    public TSqlSelectBodyPreprocess(IMigrationDataService migrationDataService)
    {
        this.migrationDataService = migrationDataService;
    }

    /// <summary>
    /// Case-insensitive comparison against "Transact", evaluated on every access; a null source
    /// language yields false.
    /// </summary>
    private bool IsTransact =>
        string.Equals(migrationDataService.SourceLanguage, "Transact",
            System.StringComparison.OrdinalIgnoreCase);

    protected override void EnterNodeLogic(TSqlSelectBody node, TSqlPreProcessContext ctx)
    {
        PreprocessIsInsertIntoValuesWithQueries(node, ctx);
        // Tsql check 100 percent here to remove top 100 percent
        // so it doesnt go to the visitor for expressions.
        // Skipped for non-Transact input: 'TOP n PERCENT' is T-SQL syntax, and the
        // foreign dialect's own grammar would bind 'TOP' as the select projection.
        var shouldDropHundredPercentTop = IsTransact && TSqlTopPercentUtils.IsHundredPercent(node);
        if (shouldDropHundredPercentTop)
        {
            TSqlDecorations.SetShouldDropHundredPercentTop(node, ctx.ItemInstance);
        }
        else
        {
            // Runs for non-Transact input too, because shouldDropHundredPercentTop is false
            // whenever IsTransact is false.
            PreprocessTopPercentOrWithTies(node, ctx);
        }

        // Reads the flag that PreprocessTopPercentOrWithTies may just have set, so this must stay
        // after the TOP block above or a body could get both decorations.
        if (IsTransact && !TSqlDecorations.GetShouldRewriteTopAsQualify(node, ctx.ItemInstance))
        {
            TSqlNonConstantTopRowLimit.Decorate(node, ctx.GetParents(), ctx.SymbolResolver, ctx.ItemInstance);
        }

        foreach (var col in node.Columns)
        {
            if (col is TSqlLocalVariableAssignExpression variableAssignExpression)
            {
                // Written once per assignment column, but it depends only on this body, so every
                // iteration stores the same value.
                ctx.HasSelectWithFromClause = node.FromClause != null;
                if (variableAssignExpression.Variable is TSqlAtNameExpr variableAssignExpr)
                {
                    // With several assignments, such as SELECT @a = 1, @b = 2, the context ends up
                    // holding the last variable in column order.
                    ctx.AssignedVariableName = variableAssignExpr.GetName();
                    var invalidationReadValue = default(string);
                    // A literal is captured only for a bare constant assignment such as SELECT @x
                    // = 5; any FROM, WHERE, HAVING, TOP or non-literal expression leaves the value
                    // null.
                    if (node.FromClause is null
                        && node.WhereClause is null
                        && node.HavingClause is null
                        && node.StartOptions.All(option => option is not TSqlTopClause)
                        && variableAssignExpression.Expression is ISqlLiteral literal)
                    {
                        invalidationReadValue = literal.GetLiteral();
                    }

                    // Called for every named variable, with null when no literal was captured.
                    ctx.InvalidateLiteralVariableInitializer(ctx.AssignedVariableName, invalidationReadValue);
                }

                // Applied to every variable-assignment column, including those whose variable is
                // not a TSqlAtNameExpr.
                TSqlDecorations.MarkExpressionAsVariableAssignment(variableAssignExpression.Expression,
                    ctx.ItemInstance);
            }
        }

        if (!shouldDropHundredPercentTop
            && TSqlTopPercentUtils.IsConvertibleToQualify(node, ctx))
        {
            TSqlDecorations.SetShouldConvertTopPercentToQualify(node, ctx.ItemInstance);
        }

        TSqlOpenXmlUtils.CheckXmlOpenFunction(node, ctx);
        TSqlTrailingSpaceCollation.DecorateCollatedGrouping(node, ctx.ItemInstance);
        // Base handling runs only after all of this node's decorations are set.
        base.EnterNodeLogic(node, ctx);
    }

    private void PreprocessTopPercentOrWithTies(TSqlSelectBody node, TSqlPreProcessContext ctx)
    {
        // Nearest enclosing cursor declaration, or null outside a cursor.
        var cursor = ctx.GetParents().FirstOfType<SqlCursorDeclare>(ctx);

        // The cursor route needs an updatability clause whose ForValue has HasValue1, and the
        // cursor-variable row-limit check must also admit the body.
        var isCursorClause = cursor?.UpdatabilityClause is { HasValue: true } clause
                             && clause.Value.ForValue is { HasValue1: true }
                             && TSqlTopQualifyShapeSupport.IsCursorVariableRowLimitAdmitted(node, ctx.SymbolResolver);

        // If neither the cursor route nor the general shape check admits the body, nothing is
        // marked.
        if (!isCursorClause && !TSqlTopQualifyShapeSupport.IsAdmitted(node, ctx.SymbolResolver))
        {
            return;
        }

        // Bodies that can convert to qualify are left to the later
        // SetShouldConvertTopPercentToQualify step, which keeps them from also being marked for
        // the rewrite.
        if (TSqlTopPercentUtils.IsConvertibleToQualify(node, ctx))
        {
            return;
        }

        TSqlDecorations.SetShouldRewriteTopAsQualify(node, ctx.ItemInstance);
    }

    private void PreprocessIsInsertIntoValuesWithQueries(TSqlSelectBody node, TSqlPreProcessContext ctx)
    {
        // The null check guards ctx. Once the flag is true it is never reset here, and it is set
        // only inside an insert-into-values context, where it becomes true when this body has a
        // FROM clause.
        if (ctx is not null
            && !ctx.IsInsertIntoValuesWithQueries
            && ctx.IsInsideInsertIntoValues)
        {
            ctx.IsInsertIntoValuesWithQueries = node.FromClause != null;
        }
    }
}
