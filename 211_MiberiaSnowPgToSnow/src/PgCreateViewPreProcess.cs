/*
 * Marks views whose body is a VALUES query: after the view's children are visited, a view query
 * expression that wraps a PgValuesQuery gets the view-with-values decoration on the current item
 * instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Pg.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;


namespace Miberia.Snow.PgToSnow
{

    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class PgCreateViewPreProcess: BaseSearchAstDelegate<SqlCreateView, PgToSnowPreProcessContext>
    {
        
        protected override void AfterChildren(SqlCreateView node, PgToSnowPreProcessContext ctx)
        {

            if (node.QueryExpression.Value is SqlViewQueryExpression viewExpression && viewExpression.QueryExpression is PgValuesQuery)
                PgDecorations.SetIsViewWithValuesOption(node, ctx.ItemInstance);
        }

    }
}
