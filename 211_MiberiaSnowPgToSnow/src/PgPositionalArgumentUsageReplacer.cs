/*
 * Rewrites Postgres positional references such as $1 into one of three expressions, based on
 * context and on PgBindingManager checks. Inside a cursor, a reference that binds and is not
 * excluded becomes a "?" placeholder. A reference that binds inside a procedure becomes a host
 * parameter. Any other reference becomes a plain name.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using Zenletia.Common.AST;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Treat positional arguments ($i) 
    /// </summary>
    [Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PgPositionalArgumentUsageReplacer : SingleReplaceAstDelegate<SqlDollarExpression, SqlExpr, PgToSnowContext>
    {
        /// <summary>
        /// News the node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The CTX.</param>
        /// <returns></returns>
        protected override SqlExpr NewNode(SqlDollarExpression node, PgToSnowContext ctx)
        {
            // Number holds only the digits, so "$" is added back: Number "2" gives "$2" for the
            // lookup.
            string referenceName = "$" + node.Number.Text;
            SqlExpr returnExpression;
            var bindingManager = PgBindingManager.Instance;
            var referencedName = NamelessParamaterHelper.GetReference(referenceName, ctx);

            if (ctx.IsInsideCursor && bindingManager.IsBinding(node, ctx.ItemInstance)
                && !bindingManager.MustNotBeBinded(node, ctx.ItemInstance))
            {
                // The "?" placeholder drops the name, so the context's cursor list keeps it
                // instead.
                ctx.CursorBoundVariableNames.Add(referencedName);
                returnExpression = Sql.SingleNameExpr("?");
            }
            else if (bindingManager.IsBinding(node, ctx.ItemInstance) && ctx.IsInsideProcedure)
            {
                // The cursor check runs first, so a cursor reference marked MustNotBeBinded can
                // still land here when inside a procedure.
                returnExpression = Sql.HostParameterName(Sql.SingleNameExpr(referencedName));
            }
            else
            {
                returnExpression = Sql.SingleNameExpr(referencedName);
            }
            
            return returnExpression;
        }
    }
}
