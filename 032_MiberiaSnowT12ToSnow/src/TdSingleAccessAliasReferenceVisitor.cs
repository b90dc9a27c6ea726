/*
 * Sets the potential-alias-reference decoration to false on single-name references in a select
 * body that resolve to real column definitions. A name qualifies if it resolves to a non-lazy
 * column symbol, or to a lazy symbol whose aliased parent query is a derived table in the FROM
 * clause that defines the name as an aliased select column. The helpers walk from the FROM clause
 * to the first derived table with the matching alias, then scan that table's select list.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Class to visit the SqlSingleNameExpr.
    /// </summary>
    [Export("VisitPotentialAliasReference", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdSingleAccessAliasReferenceVisitor : BaseSearchAstDelegate<SqlSingleNameExpr, PotentialAliasReferenceContext>
    {
        protected override void Visit(SqlSingleNameExpr node, PotentialAliasReferenceContext ctx)
        {
            var nodeName = node.Name.Text;
            // The lookup uses the raw name text, and a null result fails both tests below.
            var columnSymbol = ctx.TransformationContext.GetSymbol<IColumnSymbol>(node.Name.Text);
            // This is true for any resolved column symbol that is not an
            // ILazyColumnExpressionSymbol.
            bool isAColumnOfAnLazyQuerySymbol = !(columnSymbol is ILazyColumnExpressionSymbol) && columnSymbol != null;
            // The parent query must have a non-empty alias, and the FROM clause is only searched
            // after the earlier checks pass.
            bool isReferenceDefinedByFromClause =
                columnSymbol is ILazyColumnExpressionSymbol &&
                columnSymbol.Parent is IQuerySymbol parent &&
                !string.IsNullOrEmpty(parent.Alias) &&
                HasFromClauseTheColumnDefinition(GetSelectFromClauseSequence(ctx), parent.Alias, nodeName); ;

            if (isAColumnOfAnLazyQuerySymbol ||
                isReferenceDefinedByFromClause)
            {
                // Names matching neither test are not touched by this visitor.
                Decorations.SetDecorationPotentialAliasReference(node, ctx.TransformationContext.ItemInstance, false);
            }
        }

        private Sequence<SqlFromElement, SqlComma> GetSelectFromClauseSequence(PotentialAliasReferenceContext ctx)
        {
            // The cast expects the original node to be a select body, and when there is no FROM
            // clause the ?. yields null, which the helpers treat as no match.
            return ((SqlSelectBody)ctx.TransformationContext.OriginalNode).FromClause?.Tables;
        }

        private SqlDerivedTableFactor GetFirstDerivedTableFactorWithAlias(Sequence<SqlFromElement, SqlComma> fromElementSequence, string derivedTableAlias)
        {
            if (fromElementSequence == null)
                return null;

            foreach (var from in fromElementSequence)
            {
                var derivedTableFactor = from as SqlDerivedTableFactor;
                // Only derived tables with an AS correlation name are considered, so plain table
                // references are skipped.
                if (derivedTableFactor != null && derivedTableFactor.HasOptionType<SqlAsCorrelationName>())
                {
                    var correlationName = derivedTableFactor.GetOption<SqlAsCorrelationName>().CorrelationName;
                    // Equals is called without a comparer, so only an exact match of the name text
                    // is found, and the search stops at the first one.
                    if (correlationName.Value.GetName().Equals(derivedTableAlias))
                        return derivedTableFactor;
                }
            }
            return null;
        }

        private bool HasColumnSequenceTheDefinitionOfTheAliasColumn(Sequence<SqlExpr, SqlComma> columnSequence, string columnReferenceAlias)
        {
            foreach (var column in columnSequence)
            {
                var sqlExprAlias = column as SqlExprAlias;
                // Only aliased columns count, so an unaliased column with the same text does not
                // match.
                if (sqlExprAlias != null && sqlExprAlias.Alias.HasValue && sqlExprAlias.Alias.Value.Name.GetName().Equals(columnReferenceAlias))
                {
                    return true;
                }
            }
            return false;
        }

        private bool HasFromClauseTheColumnDefinition(Sequence<SqlFromElement, SqlComma> fromElementSequence, string derivedTableAlias, string columnReferenceAlias)
        {
            if (fromElementSequence == null)
                return false;

            SqlDerivedTableFactor derivedTableFactor = GetFirstDerivedTableFactorWithAlias(fromElementSequence, derivedTableAlias);
            if (derivedTableFactor != null)
            {
                // Only a derived table wrapping a plain SELECT is inspected, and any other shape
                // returns false.
                var subQuery = derivedTableFactor.DerivedTable as SqlSubQuery;
                if (subQuery != null)
                {
                    var querySelect = subQuery.QueryExpression as SqlSelect;
                    if (querySelect != null)
                    {
                        // For FROM (SELECT a+1 AS x FROM t) d, a reference x whose parent alias is
                        // d finds d, then finds a+1 AS x, and returns true.
                        return HasColumnSequenceTheDefinitionOfTheAliasColumn(querySelect.SelectBody.Columns, columnReferenceAlias);
                    }
                }
            }
            return false;
        }
    }
}
