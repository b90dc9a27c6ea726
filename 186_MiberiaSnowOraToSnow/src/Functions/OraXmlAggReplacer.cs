/*
 * Rewrites XMLAGG into LISTAGG over TO_VARCHAR of its argument with an empty separator, so the
 * aggregated values are joined end to end as text. An ORDER BY attached to the argument is moved
 * into a WITHIN GROUP clause, for example XMLAGG(x ORDER BY y) becomes LISTAGG(TO_VARCHAR(x), '')
 * WITHIN GROUP (ORDER BY y). Calls it cannot read are left as they are and marked with an issue.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using static Miberia.Snow.Common.FunctionArgumentUtils;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraXmlAggReplacer
        : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
    {
        private const string FunctionName = "XMLAGG";

        protected override object SelectionKey => FunctionName;

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // Anything other than a single argument that carries an expression is marked and
            // returned unchanged.
            if (node.ArgumentList.Arguments.Count != 1 || node.ArgumentList.Arguments[0].GetExpression() == null)
            {
                base.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.NotLogged_XMLTYPE_FUNCTION, default, [FunctionName]);
                return node;
            }

            var aggregateInput = node.ArgumentList.Copy(null, ctx).Arguments[0].GetExpression();
            var aggregateValue = OraXmlFunctionCallBuilder.Call("TO_VARCHAR", aggregateInput);
            var listAggArguments = new List<SqlArgumentBase>
            {
                Sql.Argument(aggregateValue),
                Sql.Argument(Sql.LiteralExpr(string.Empty)),
            };

            var listAgg = Sql.SingleNameExpr(Sql.Ident("LISTAGG"));

            // The ORDER BY is looked up as a post argument of a composite first argument. A plain
            // argument yields null, and the plain LISTAGG form is built instead.
            var orderBy = FunctionArgumentUtils.GetArgumentAt<SqlCompositeArgument>(node.ArgumentList.Copy(null, ctx).Arguments, 0)?.GetFirstPostArgumentOfType<SqlOrderBy>();

            SqlFunctionExpr functionExpression;
            if (orderBy is not null)
            {
                var withinGroup = Sql.WithinGroup(true, true, Sql.OrderBy(orderBy.Columns));
                functionExpression = Sql.CompositeFunction(listAgg, Sql.ArgumentList(listAggArguments), new List<ISqlPostFunction> { withinGroup });
            }
            else
            {
                functionExpression = Sql.FunctionExpr(listAgg, Sql.ArgumentList(listAggArguments));
            }

            // Both the ordered and the plain form are marked with the XMLAGG issue.
            base.EwiProcessor.AddEwiDecoration(functionExpression, ctx, IssueName.NotLogged_XMLAGG);
            return functionExpression;
        }
    }
}
