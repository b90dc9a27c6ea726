/*
 * Flags terminated statements of the form SELECT * FROM table when that table has a GEOGRAPHY
 * column. IsApplicable checks that the first select column is *, takes the first FROM entry if it
 * is a table factor, and resolves that table. EnterNodeLogic then decorates the whole statement,
 * not the select inside it.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Script.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQTableWithGeographyColumnPreProcess : BaseSearchAstDelegate<BQsStatWithTermination, BQToSnowPreProcessContext>
    {
        protected override bool IsApplicable(BQsStatWithTermination node, BQToSnowPreProcessContext ctx)
        {
            if (node.Stat is SqlSelect select && IsSelectAsterisk(select.SelectBody))
            {
                // Only the first FROM entry is examined; an entry there that is not a table factor
                // gives false.
                if (select.SelectBody.FromClause?.Tables.First is SqlTableOrQueryFactor table)
                {
                    return IsTableWithGeographyColumn(table.TableOrQuery, ctx);
                }
            }
            return false;
        }

        protected override void EnterNodeLogic(BQsStatWithTermination node, BQToSnowPreProcessContext ctx)
        {
            BQDecorations.SetDecorationTableWithGeographyColumn(node, ctx.ItemInstance);
        }

        private static bool IsTableWithGeographyColumn(SqlName tableName, BQToSnowPreProcessContext ctx)
        {
            string name = tableName.GetName(NameFormat.SimpleQualified);
            var tableDef = ctx.SymbolResolver.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.ITableSymbol>(name);

            // A table name with no resolved symbol gives false.
            if (tableDef == null)
            {
                return false;
            }

            return tableDef.Symbols.Any(element =>
            element is Miberia.AnsiSql.SymbolTable.Interfaces.IColumnSymbol columnSymbol
                && columnSymbol.Type == SqlType.Geography);
        }
        /// <summary>
        /// Only the first column is checked, so SELECT *, x qualifies while SELECT x, * does not.
        /// </summary>
        private static bool IsSelectAsterisk(SqlSelectBody selectBody)
        {
            return selectBody.Columns.First is SqlExprName name && name.GetName(NameFormat.SimpleQualified).Equals("*");
        }
    }
}
