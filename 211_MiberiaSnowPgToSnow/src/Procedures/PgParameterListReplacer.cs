/*
 * Rebuilds routine parameter lists inside procedures and functions, dropping the write-only OUT
 * parameter that the context marks as elided, and exposes the parameter-name lookup that
 * PgWriteOnlyOutResult also uses.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.PgToSnow.Procedures
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgParameterListReplacer : SingleReplaceAstDelegate<SqlParameterList, SqlParameterList, PgToSnowContext>
    {

        protected override bool IsApplicable(
            SqlParameterList node,
            PgToSnowContext context)
        {
            // Parameter lists met outside procedure or function context are not rebuilt.
            return context.IsInsideProcedure || context.IsInsideFunction;
        }

        protected override SqlParameterList NewNode(SqlParameterList node, PgToSnowContext ctx)
        {
            var parameters = node.ParametersDeclarionList.ToList();
            // Drop the elided write-only OUT parameter of a function lowered to a SQL UDF.
            var elided = ctx.ElidedWriteOnlyOutParameter;
            // A null or empty name means nothing was elided, so every parameter is kept and the
            // list is still rebuilt.
            if (!string.IsNullOrEmpty(elided))
            {
                // The match ignores case, so an elided name RESULT also drops a parameter declared
                // as result; every parameter with a matching name is removed.
                parameters = parameters
                    .Where(parameter => !string.Equals(
                        ParameterName(parameter),
                        elided,
                        System.StringComparison.OrdinalIgnoreCase))
                    .ToList();
            }

            return Sql.ParameterList(
                        true,
                        (Sequence<SqlParameterDeclaration, SqlComma>)parameters,
                        true);
        }

        /// <summary>
        /// Public so that PgWriteOnlyOutResult picks the name with the same lookup used here to
        /// drop it, keeping the chosen and the removed parameter in step.
        /// </summary>
        public static string ParameterName(SqlParameterDeclaration parameter)
        {
            return parameter.GetParameterName();
        }
    }
}
