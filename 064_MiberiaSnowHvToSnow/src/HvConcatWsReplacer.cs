/*
 * Rewrites a CONCAT_WS call into a CONCAT_WS_UDF call that takes the separator and a single array
 * of values. The first argument is kept, the remaining ones are wrapped in ARRAY_CONSTRUCT, and
 * the UDF is registered with the context.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow
{
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    public class HvConcatWsReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, HvToSnowContext>
    {
        private const string ConcatWsUdf = "CONCAT_WS_UDF";

        protected override object SelectionKey => "CONCAT_WS";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            var args = node.ArgumentList.Arguments;
            // With only a separator or no arguments there is nothing to join, so the call stays
            // unchanged and no UDF is registered.
            if (args.Count < 2)
                return node;

            // The UDF is registered only when a rewrite follows, and registration is skipped if
            // the context has no UDF manager.
            ctx.UdfManager?.AddUDF(ConcatWsUdf, ctx);

            var firstArg = args[0];
            var restArgs = new List<SqlArgumentBase>();
            for (int i = 1; i < args.Count; i++)
                restArgs.Add(args[i]);

            SqlExpr arraySource;
            // This avoids nesting one array inside another: CONCAT_WS('-', ARRAY_CONSTRUCT(a, b))
            // passes that array through as it is.
            if (restArgs.Count == 1 && restArgs[0] is SqlArgument directArg
                && directArg.Expr is SqlFunctionExpr arrayFn
                && FunctionArgumentUtils.GetFunctionName(arrayFn) is { } arrayFnName
                && arrayFnName.Equals("ARRAY_CONSTRUCT", System.StringComparison.OrdinalIgnoreCase))
            {
                arraySource = arrayFn;
            }
            else
            {
                // Example: for CONCAT_WS('-', a, b) this builds ARRAY_CONSTRUCT(a, b).
                arraySource = Sql.FunctionExpr(
                    Sql.SingleNameExpr((SqlIdent)"ARRAY_CONSTRUCT"),
                    Sql.ArgumentList(restArgs));
            }

            var newArgs = new List<SqlArgumentBase>
            {
                firstArg,
                Sql.Argument(arraySource),
            };

            // This produces CONCAT_WS_UDF('-', ARRAY_CONSTRUCT(a, b)).
            return node.Copy(
                Sql.SingleNameExpr((SqlIdent)ConcatWsUdf),
                Sql.ArgumentList(newArgs),
                ctx);
        }
    }
}
