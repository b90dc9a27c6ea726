/*
 * Marks INSERT INTO bodies whose target table has an ARRAY column, and keeps that table's symbol
 * in the shared context while the body's subtree is visited. IsApplicable does the lookup and, as
 * a side effect, sets ctx.ArrayTableSymbol. EnterNodeLogic decorates the node, and AfterChildren
 * clears the symbol.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQInsertVisitor : BaseSearchAstDelegate<SqlInsertIntoBody, BQToSnowPreProcessContext>
    {
        protected override bool IsApplicable(SqlInsertIntoBody node, BQToSnowPreProcessContext ctx)
        {
            // A target that is not a plain name gives null, which TableHasArrayColumn treats as
            // not applicable.
            string tableName = (node.InsertionTarget is SqlInsertionTargetName target) ? target.InsertionTarget.GetName(NameFormat.SimpleQualified) : null;
            return TableHasArrayColumn(tableName, ctx);
        }

        protected override void AfterChildren(SqlInsertIntoBody node, BQToSnowPreProcessContext ctx)
        {
            // Reset after the subtree so the symbol set during IsApplicable does not carry over to
            // later statements.
            ctx.ArrayTableSymbol = null;
            base.AfterChildren(node, ctx);
        }
        protected override void EnterNodeLogic(SqlInsertIntoBody node, BQToSnowPreProcessContext ctx)
        {
            BQDecorations.SetDecorationInsertValuesIntoTableWithArrayColumn(node, ctx.ItemInstance);
        }
        /// <summary>
        /// Stops at the first column whose type is ARRAY. ArrayTableSymbol is set only on a true
        /// result, so a false result leaves any earlier value unchanged.
        /// </summary>
        private bool TableHasArrayColumn(string tableName, BQToSnowPreProcessContext context)
        {
            if (string.IsNullOrEmpty(tableName)) return false;

            var tableSymbol = context.SymbolResolver.GetSymbol<ITableSymbol>(tableName);
            if (tableSymbol == null) return false;
            foreach (var symbol in tableSymbol.Symbols)
            {
                if (symbol is IColumnSymbol column && column.Type.Value == SqlType.Array)
                {
                    context.ArrayTableSymbol = tableSymbol;
                    return true;
                }
            }

            return false;
        }
    }
}
