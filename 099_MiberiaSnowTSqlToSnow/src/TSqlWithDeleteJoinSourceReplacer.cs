/*
 * Rewrites a WITH-wrapped DELETE whose USING list names CTEs: each such USING item becomes an
 * inline subquery carrying the CTE definitions, and the outer WITH is dropped. It only runs on
 * nodes decorated as delete-join sources. Any shape it cannot rewrite gets an EWI and is returned
 * unchanged.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Inlines top-level T-SQL CTE references used directly in a DELETE ... USING clause.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlWithDeleteJoinSourceReplacer : TopLevelUnitReplaceAstDelegate<SqlWithCte, SqlCompound, TSqlToSnowContext>
{
    /// <inheritdoc />
    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <inheritdoc />
    protected override bool IsApplicable(SqlWithCte node, TSqlToSnowContext context) =>
        TSqlDecorations.IsWithDeleteJoinSource(node, context.ItemInstance);

    /// <inheritdoc />
    protected override SqlCompound NewNode(SqlWithCte node, TSqlToSnowContext ctx)
    {
        // CTE names are collected once and used to test both the DELETE target tables and every
        // USING item.
        var cteNames = TSqlCteJoinSourceRecognizer.GetCteNames(node);
        // Declines when the statement is not a DELETE, has no USING clause, or deletes from a CTE,
        // since only USING items are inlined.
        if (node.Statement is not SfDelete delete
            || delete.SfUsing.HasValue is false
            || delete.From.Tables.OfType<ISqlSingleTableReference>().Any(table =>
                TSqlCteJoinSourceRecognizer.IsCteReference(table, cteNames)))
        {
            return Decline(node, ctx);
        }

        var usingItems = new System.Collections.Generic.List<ISqlUsingItem>();
        foreach (var item in delete.SfUsing.Value.Arguments)
        {
            // The factor test comes first, so only CTE references that do not match as a factor
            // reach the decline branch.
            if (item is SqlTableOrQueryFactor factor &&
                TSqlCteJoinSourceRecognizer.IsCteReference(factor, cteNames))
            {
                usingItems.Add(InlineCte(node, factor));
            }
            else if (item is ISqlSingleTableReference table &&
                     TSqlCteJoinSourceRecognizer.IsCteReference(table, cteNames))
            {
                return Decline(node, ctx);
            }
            else
            {
                // Non-CTE items are kept as they are and in their original order.
                usingItems.Add(item);
            }
        }

        SqlWhereClause? where = null;
        if (delete.Where is { HasValue: true, Value: var whereClause })
        {
            where = whereClause;
        }

        // The rebuilt DELETE has no WITH, so the CTE definitions survive only inside the inlined
        // subqueries.
        return Sf.Delete(
            delete.From,
            Sql.Using(false, usingItems),
            where,
            null);
    }

    /// <summary>
    /// Replaces an original CTE-backed table reference with an inline relation.
    /// </summary>
    private SqlFromElement InlineCte(SqlWithCte node, SqlTableOrQueryFactor factor)
    {
        // By default the subquery is aliased after the referenced name, so with USING cte1,
        // references such as cte1.x still resolve; an explicit alias on the factor replaces it.
        var alias = Sql.AsCorrelationName(true, factor.TableOrQuery);
        if (factor.HasOptionType<SqlAsCorrelationName>())
        {
            alias = factor.GetOption<SqlAsCorrelationName>();
        }

        var from = Sql.FromClause(true, new System.Collections.Generic.List<SqlFromElement>
        {
            Sql.TableOrQueryFactor(factor.TableOrQuery, null),
        });
        var select = WithUpdateTransformerUtils.GetNewSelect(from);
        // Each inlined subquery repeats every CTE of the original WITH, not just the referenced
        // one, so CTEs that refer to other CTEs still resolve.
        var inlineCte = Sql.WithCte(select, null, node.CTEs);
        return Sql.TableOrQueryFactorExpression(
            Sql.SubQuery(inlineCte, true, true),
            TableFactorOptionEmitter.CreateSequence(new ISqlTableFactorOption[] { alias }));
    }

    /// <summary>
    /// Adds an EWI and declines the transformation.
    /// </summary>
    private SqlCompound Decline(SqlWithCte node, TSqlToSnowContext ctx)
    {
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.FeatureNotSupportedInSnowFlake, CommentPos.Pre, "WITH CTE");
        return node;
    }
}
