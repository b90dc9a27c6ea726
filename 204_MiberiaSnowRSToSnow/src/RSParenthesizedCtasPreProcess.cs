/*
 * Flags CREATE TABLE AS statements inside a procedure whose source query is a SELECT or WITH
 * wrapped in explicit parentheses. It marks both the node and the shared pre-process context.
 */
using Zenletia.Common;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class RSParenthesizedCtasPreProcess : BaseSearchAstDelegate<SqlCreateTable, RSToSnowPreProcessContext>
    {
        protected override void EnterNodeLogic(SqlCreateTable node, RSToSnowPreProcessContext ctx)
        {
            // Every condition must hold. Outside a procedure, without both parentheses, or with
            // any other query kind, nothing is marked.
            if (ctx.IsInsideProcedure
                && node.TableContentsSource.Value is SqlAsSubqueryClause asSubqueryClause
                && asSubqueryClause.TableSubquery is { Lpar.HasValue: true, Rpar.HasValue: true } subQuery
                && subQuery.QueryExpression is SqlSelect or SqlWithCte)
            {
                ctx.ContainsParenthesizedCtas = true;
                RSDecorations.SetParenthesizedCtasInProcedure(node, ctx.ItemInstance);
            }
        }
    }
}
