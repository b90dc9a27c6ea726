using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Handles a common table expression that backs the source of a MERGE whose
/// body reads the MERGE target itself:
/// <code>
/// WITH CTE_NAME AS (
///     SELECT value
///     FROM table_name     -- MERGE target
/// )
/// MERGE INTO table_name
/// USING CTE_NAME
/// ON table_name.id = CTE_NAME.id
/// WHEN MATCHED THEN UPDATE SET value = CTE_NAME.value;
/// </code>
/// When such a CTE is recognized by
/// <see cref="WithMergeReplacer.IsMergeTargetUpdatableCte"/>, the qualification
/// of references inside its body is delegated to
/// <see cref="WithMergeReplacer"/>, which is told when the body is entered and
/// when its children have been processed.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlMergeTargetCteQualifyScopeReplacer : SqlCommonTableExpressionScopeReplacer
{
    private readonly WithMergeReplacer withMergeReplacer;

    [ImportingConstructor]
    public TSqlMergeTargetCteQualifyScopeReplacer(WithMergeReplacer withMergeReplacer)
    {
        this.withMergeReplacer = withMergeReplacer;
    }

    /// <summary>
    /// Highest priority lets this replacer claim the CTE ahead of the general CTE scope replacer,
    /// so the merge-target qualification state is in place before the body is visited.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.HIGHEST_PRIORITY;

    protected override bool IsApplicable(SqlCommonTableExpression node, ToSnowContext context)
    {
        // Only a T-SQL context can hold the merge-target state, so any other context leaves the
        // CTE to the default handling.
        return context is TSqlToSnowContext tsqlContext
            && withMergeReplacer.IsMergeTargetUpdatableCte(node, tsqlContext);
    }

    protected override void EnterNode(SqlCommonTableExpression node, ToSnowContext ctx)
    {
        if (ctx is TSqlToSnowContext tsqlContext)
        {
            // Must run before the base call, so the qualification state is active when the base
            // class opens the scope for the body.
            withMergeReplacer.BeginMergeTargetCteQualify(node, tsqlContext);
        }

        base.EnterNode(node, ctx);
    }

    protected override void AfterChildren(SqlCommonTableExpression node, ToSnowContext ctx)
    {
        if (ctx is TSqlToSnowContext tsqlContext)
        {
            // Closes the qualification state opened in EnterNode before the base call unwinds the
            // scope, keeping the begin and end calls paired and nested inside the base scope.
            withMergeReplacer.EndMergeTargetCteQualify(tsqlContext);
        }

        base.AfterChildren(node, ctx);
    }
}
