/*
 * Decorates every WITH clause that is not an OraWithCte, for later handling of the UPDATE and
 * DELETE statements that follow CTEs. An UPDATE whose last CTE resolves by name to a CTE symbol is
 * marked. A clause that matches the WITH-DELETE pattern gets only that mark. Otherwise, a DELETE
 * that reads its CTEs only as join sources gets a join-source mark.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.Script.Ast;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlWithQueryPreprocess : BaseScopeSearchAstDelegate<SqlWithCte, TSqlPreProcessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.TSQL_WITH_QUERY;

        protected override void VisitScope(SqlWithCte node, TSqlPreProcessContext ctx)
        {
            if (!IsWithQuery(node))
            {
                return;
            }

            if (node.Statement is TSqlUpdateStatement &&
                node.CTEs.Last is SqlCommonTableExpression cteSymbol)
            {
                // The last CTE's name is turned into a symbol key; with no symbol resolver the
                // symbol is null and the UPDATE stays unmarked.
                var symbol = ctx.SymbolResolver?.GetSymbol(
                    TSqlSymbolKeyFactory.Instance.CreateKey(cteSymbol.QueryName.GetName()));
                if (symbol is ICommonTableExpressionSymbol)
                {
                    TSqlDecorations.MarkWithLastCteBoundByName(node, ctx.ItemInstance);
                }
            }

            SqlOverExpression overExpression = null;
            SqlName cteName = null;
            // A match here returns early, so the join-source check below runs only for DELETE
            // statements that do not fit this pattern.
            if (WithDeleteQueryPatternCheck.Instance.AnalyzeQuery(node,
                ref overExpression, ref cteName))
            {
                TSqlDecorations.MarkWithWithDeleteDecoration(node, ctx.ItemInstance);
                return;
            }
            // Only mark DELETE ... FROM <CTE> when the CTEs are read solely as join sources.
            if (node.Statement is TSqlDelete &&
                TSqlCteJoinSourceRecognizer.ReadsCtesOnlyAsJoinSources(node, ctx.ItemInstance))
            {
                TSqlDecorations.MarkWithDeleteJoinSource(node, ctx.ItemInstance);
            }
        }

        private bool IsWithQuery(SqlWithCte node)
        {
            // Any WITH clause that is an OraWithCte is excluded, and every other one counts as a
            // WITH query.
            return (node is OraWithCte) ? false : true;
        }

    }
}
