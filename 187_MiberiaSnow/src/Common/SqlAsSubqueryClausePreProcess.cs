/*
 * Pre-processing visitor, exported under PreProcessContract, that finds AS-subquery clauses marked
 * with a NO data option and decorates their select body for later stages.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.Common;


[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class SqlAsSubqueryClausePreProcess : BaseSearchAstDelegate<SqlAsSubqueryClause, PreProcessContext>
{
    protected override void Visit(SqlAsSubqueryClause node, PreProcessContext ctx)
    {
        // Only a plain SELECT qualifies, and only when the with-or-without-data option has a No
        // value; WITH DATA or an absent option leaves the tree untouched.
        if (node.TableSubquery.QueryExpression is SqlSelect select
            && node.WithOrWithoutData.Value is SqlWithOrWithoutData { No: { HasValue: true } })
        {
            Decorations.SetDecorationCTAWithNoData(select.SelectBody, ctx.ItemInstance);
        }
    }
}
