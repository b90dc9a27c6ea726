/*
 * Rewrites BigQuery ARRAY_CONCAT calls into Snowflake ARRAY_CAT calls, which take exactly two
 * arrays. IsApplicable rejects calls with no arguments. NewNode then picks one of three shapes by
 * argument count: a single argument is padded with an empty array, two arguments are kept as they
 * are, and three or more are folded into nested ARRAY_CAT calls that keep the original
 * left-to-right order.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQArrayConcatReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        protected override object SelectionKey => "ARRAY_CONCAT";

        protected override bool IsApplicable(
            SqlFunctionExpr node,
            BQToSnowContext context)
        {
            // NOTE: BigQuery requires at least one argument in ARRAY_CONCAT function.
            return node.ArgumentList.Arguments.Count >= 1;
        }

        protected override SqlFunctionExpr NewNode(
            SqlFunctionExpr node,
            BQToSnowContext ctx)
        {
            var arrayConcatFn = Sql.SingleNameExpr("ARRAY_CAT");
            // The arguments are copied into a mutable list so the one-argument case can append to
            // it without changing the source node.
            var arguments = node.ArgumentList.Arguments.ToList();
            var argumentsCount = arguments.Count;

            // Replace
            // ARRAY_CONCAT(single_array) -> ARRAY_CAT(single_array, ARRAY_CONSTRUCT())
            if (argumentsCount == 1)
            {
                var fnArgs = Sql.FunctionExpr(
                    Sql.SingleNameExpr("ARRAY_CONSTRUCT"),
                    Sql.ArgumentList(null));

                // Concatenating with an empty ARRAY_CONSTRUCT() leaves the array unchanged while
                // meeting ARRAY_CAT's two-argument form.
                arguments.Add(Sql.Argument(fnArgs, null));

                return Sql.FunctionExpr(
                    arrayConcatFn,
                    Sql.ArgumentList(arguments));
            }

            // Leave single ARRAY_CAT call
            // ARRAY_CONCAT(array_1, array_2) -> ARRAY_CAT(array_1, array_2)
            if (argumentsCount == 2)
            {
                // Two arguments map one-to-one, so the existing call is copied under the ARRAY_CAT
                // name instead of being rebuilt.
                return node.Copy(arrayConcatFn, null, ctx);
            }

            // Replace
            // ARRAY_CONCAT(array_1, array_2, array_3...) ->
            // ARRAY_CAT(array_1, ARRAY_CAT(array_2, array_3...))
            var bigSqlFn = Sql.FunctionExpr(
                arrayConcatFn,
                Sql.ArgumentList(
                    new[]
                    {
                        arguments[argumentsCount - 2],
                        arguments[argumentsCount - 1]
                    }));

            // Folding starts from the innermost call on the last two arguments and wraps each
            // remaining argument around it from right to left. For a, b, c, d this gives
            // ARRAY_CAT(c, d), then ARRAY_CAT(b, ARRAY_CAT(c, d)), then ARRAY_CAT(a, ARRAY_CAT(b,
            // ARRAY_CAT(c, d))).
            var remainingArgs = arguments.Slice(0, arguments.Count - 2);
            while (remainingArgs.Count > 0)
            {
                bigSqlFn = Sql.FunctionExpr(
                    arrayConcatFn,
                    Sql.ArgumentList(
                        new[]
                        {
                            remainingArgs[remainingArgs.Count - 1],
                            Sql.Argument(bigSqlFn),
                        }));

                // Drops the argument just wrapped, and the loop ends once every leading argument
                // has been used.
                remainingArgs = remainingArgs.Slice(0, remainingArgs.Count - 1);
            }

            return bigSqlFn;
        }
    }
}
