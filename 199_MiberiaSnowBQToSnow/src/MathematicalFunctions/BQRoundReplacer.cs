/*
 * Maps the rounding-mode third argument of ROUND to the target's rounding-mode names. Calls with
 * fewer than three arguments, and recognised calls with an unknown mode, are returned unchanged. A
 * non-literal mode cannot be mapped, so it gets an EWI naming the rounding_mode parameter. A
 * recognised mode is replaced by its mapped literal in a copy of the call.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.BQToSnow.MathematicalFunctions
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQRoundReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        private const string HalfAwayFromZero = "HALF_AWAY_FROM_ZERO";
        private const string HalfToEven = "HALF_TO_EVEN";
        private const string RoundHalfAwayEven = "ROUND_HALF_EVEN";
        private const string RoundHalfAwayFromZero = "ROUND_HALF_AWAY_FROM_ZERO";
        private const string RoundingModeParameter = "rounding_mode";

        /// <summary>
        /// Case-insensitive keys map ROUND_HALF_EVEN to HALF_TO_EVEN and ROUND_HALF_AWAY_FROM_ZERO
        /// to HALF_AWAY_FROM_ZERO.
        /// </summary>
        private readonly Dictionary<string, string> roundMappings = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
        {
            { RoundHalfAwayEven, HalfToEven },
            { RoundHalfAwayFromZero, HalfAwayFromZero }
        };

        protected override object SelectionKey => "ROUND";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            if (node.ArgumentList.Arguments.Count < 3)
            {
                return node;
            }

            // The arguments are copied into a list so the third one can be replaced in place.
            var arguments = node.ArgumentList.Arguments.ToList();

            if (arguments[2].GetExpression() is not SqlLiteralExpr literal)
            {
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.RoundModeArgumentNotSupported, CommentPos.Left, RoundingModeParameter);
                return node;
            }

            // For example, the literal 'round_half_even' loses its surrounding quotes and is
            // upper-cased to ROUND_HALF_EVEN, which maps to HALF_TO_EVEN; an unlisted mode returns
            // the call with no EWI.
            if (!roundMappings.TryGetValue(literal.Literal.Text.Trim('\'').ToUpperInvariant(), out var mappedRounding))
            {
                return node;
            }

            arguments[2] = Sql.Argument(Sql.LiteralExpr(mappedRounding));

            return node.Copy(
                    null,
                    Sql.ArgumentList(arguments),
                    ctx);
        }
    }
}
