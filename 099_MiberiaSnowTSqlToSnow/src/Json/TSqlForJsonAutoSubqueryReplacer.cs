using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Select;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Json;

/// <summary>
/// Replaces a simple `(SELECT ... FOR JSON AUTO)` expression with one Snowflake payload.
/// </summary>
/// <remarks>
/// Values that fall outside
/// <see cref="TSqlForJsonAutoSubquery"/> remain exactly as they are, which preserves the
/// existing explicit translator decision for any unsupported legacy shape.
/// </remarks>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlForJsonAutoSubqueryReplacer
    : TSqlSingleReplaceAstDelegate<SqlSelect, SqlSelect, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.ChildContextAutoAliasing;

    /// <summary>
    /// Keys and shape are checked here on the visited node, and NewNode reads them again from the
    /// original node.
    /// </summary>
    protected override bool IsApplicable(SqlSelect node, TSqlToSnowContext context)
        => context.Parent is SqlSubQuery
           && IsValuePosition(context)
           && !context.IsInsideFunction
           && !context.GetParents().HasOfType<SqlCreateFunction>(context)
           && TSqlForJsonAutoSubquery.TryGetKeys(node, context.CurrentFileLocator, out _)
           && TSqlForJsonAutoSubquery.IsConvertible(node, context);

    protected override SqlSelect NewNode(SqlSelect node, TSqlToSnowContext ctx)
    {
        // Keys are read from the original node so that alias spellings still match the source
        // text; a null result leaves the node unreplaced.
        if (!TSqlForJsonAutoSubquery.TryGetKeys(
            ctx.OriginalNode as SqlSelect,
            ctx.CurrentFileLocator,
            out var keys))
        {
            return null;
        }

        // The FOR clause is removed first because the inner query must supply plain rows to the
        // aggregate.
        return TSqlForJsonAutoQueryBuilder.Build(
            TSqlForClauseRemover.WithoutForClause(node, ctx),
            keys);
    }

    /// <summary>Rejects query-valued syntax positions where Snowflake would need a different row count.</summary>
    /// <param name="context">In-scope replacement context.</param>
    /// <returns><c>true</c> when the nearest ancestor outside the subquery is a value expression.</returns>
    private static bool IsValuePosition(TSqlToSnowContext context)
    {
        foreach (var ancestor in context.GetParents())
        {
            switch (ancestor)
            {
                // Nested query wrappers are skipped so the check looks at the first ancestor
                // outside the subquery.
                case SqlSubQuery or ISqlNestedQuery:
                    continue;
                // Predicates such as EXISTS or IN use the subquery as a set, so the one-cell
                // replacement is not used there.
                case SqlPredicate:
                case SqlComparisonOperation { Alias.HasValue: true }:
                    return false;
                // Only a scalar position such as an expression, a select-list item or SET @var
                // accepts the single value.
                case SqlExpr or SqlSelectBody or TSqlSetLocalVariableStatement:
                    return true;
                default:
                    return false;
            }
        }

        // When no ancestor qualifies, the subquery is not in a value position and is left
        // unchanged.
        return false;
    }
}
