/*
 * Rewrites the IN list of an unpivot. Each item becomes either a quoted identifier taken from its
 * AS literal or an unpivot item that holds one column. IsApplicable gates the rewrite. Subquery
 * forms are skipped, and lists without any AS literal qualify only when every item spans several
 * columns. NewNode then rebuilds the list item by item and copies the clause with the new
 * sequence.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdUnpivotInClauseReplacer : TdSingleReplaceAstDelegate<SqlPivotInClause, SqlPivotInClause, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(SqlPivotInClause node, T12ToSnowReplacerContext context)
        {
            if(node.ItemsOrSubquery.HasValue2)
            {
                return false;
            }

            var items = node.ItemsOrSubquery.Value1.Items.ToImmutableList();

            //Without any AS literal, apply only when every unpivot-in-item has multiple columns
            if (!items.Exists(item => (item as TdUnpivotInItem)?.AsLiteral.HasValue == true))
            {
                // For example, (a,b),(c,d) qualifies, but (a,b),c does not: a plain or non-unpivot
                // item gives a null count, which compares false.
                return items.TrueForAll(item => (item as TdUnpivotInItem)?.Columns.Value2?.ColumnNames.Count > 1);
            }

            return true;
        }

        protected override SqlPivotInClause NewNode(SqlPivotInClause node, T12ToSnowReplacerContext ctx)
        {
            var sqlNameNodes = new List<ISqlPivotInItem>();
            foreach (var item in node.ItemsOrSubquery.Value1.Items)
            {
                // A non-unpivot item aborts the rewrite and returns the original clause,
                // discarding items already built.
                if (!(item is TdUnpivotInItem tdUnPivotInItem))
                {
                    return node;
                }

                // A multi-column item without an AS literal keeps only its first column.
                SqlName unpivoted = tdUnPivotInItem.Columns.HasValue1 ?
                        tdUnPivotInItem.Columns.Value1 :
                        tdUnPivotInItem.Columns.Value2!.ColumnNames[0];

                if (tdUnPivotInItem.AsLiteral.HasValue)
                {
                    // The literal's quotes are stripped and the text is re-quoted as an
                    // identifier, so 'x' becomes a quoted identifier x.
                    string identifierName = LiteralEmitterUtils.RemoveQuotes(tdUnPivotInItem.AsLiteral.Value.Literal.Text);
                    var columnIdentifier = TdPivotUnpivotHelper.QuotedIdentifier(identifierName);
                    sqlNameNodes.Add(Sql.PivotInItem(columnIdentifier.ToNameExpr()));
                    continue;
                }

                sqlNameNodes.Add(Td.UnpivotInItem(unpivoted));
            }

            var itemsSequence = Sequence.Create<ISqlPivotInItem, SqlComma>(sqlNameNodes);
            return node.Copy(Sql.PivotInItemSequence(itemsSequence), ctx);
        }
    }
}
