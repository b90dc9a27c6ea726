/*
 * Replaces NUMTODSINTERVAL with a Snowflake string expression that imitates Oracle's day-to-second
 * interval text. This happens only when the call is the first argument of a SUBSTR and wraps a
 * date difference multiplied by a unit. IsApplicable runs shape checks from
 * OraNumToDsIntervalShape, decorates the matched difference, and hands that difference to NewNode
 * through the local context struct. NewNode counts the seconds between the two dates, splits the
 * absolute value into days, hours, minutes and seconds, and zero-pads each field. It then joins
 * the fields into signed text; for example, 93784 seconds gives +000000001 02:03:04.000000000.
 */
using System;
using Zenletia.JavaScript.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Matchine.Runtime;
using SnowFlake.Common.Script.Ast;
using Miberia.Common;
using Miberia.Common.Contracts;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Snow.Assessment;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Issues;
using Miberia.Snow.Constants;
using Miberia.AnsiSql.AST;
using System.Linq;
using System.ComponentModel.Composition;
using AST = Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow.Functions
{
    /// <summary>
    /// Carries the date subtraction found by IsApplicable to NewNode, which reuses it instead of
    /// matching the shape again.
    /// </summary>
    public struct OraNumToDsIntervalDateDifferenceTextLocalContext
    {
        public OraNumToDsIntervalDateDifferenceTextLocalContext(AST.SqlBinaryOperation difference)
        {
            Difference = difference;
        }

        public AST.SqlBinaryOperation Difference { get; }
    }

    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraNumToDsIntervalDateDifferenceTextReplacer : OraSingleReplaceAstDelegate<AST.SqlFunctionExpr, AST.SqlExpr, OraToSnowContext, OraNumToDsIntervalDateDifferenceTextLocalContext>
    {
        private static readonly object[] SelectionKeys = new object[] { "NUMTODSINTERVAL" };

        public override PriorityLevel SCPriority => PriorityLevel.Highest;

        protected override object[] GetSelectionKeys()
        {
            return SelectionKeys;
        }

        protected override bool IsApplicable(AST.SqlFunctionExpr node, OraToSnowContext context, out OraNumToDsIntervalDateDifferenceTextLocalContext localCtx)
        {
            localCtx = default;

            // All conditions must hold. The node must be marked for transformation and its
            // argument must be a date difference. The binary operation from TryGetDifference must
            // be a multiplication, and the call must be the direct source of a SUBSTR. On any
            // failure localCtx stays at its default value.
            if (!node.GetDecorationShouldTransformFunction(context.ItemInstance) ||
                !OraNumToDsIntervalShape.TryGetDateDifference(node, context, out AST.SqlBinaryOperation difference) ||
                !OraNumToDsIntervalShape.TryGetDifference(node, out AST.SqlBinaryOperation unit) ||
                unit.Operator.Kind != AST.Operator.Multiply ||
                !IsSubstrSource(node, context))
            {
                return false;
            }

            // The decoration is set only after every check has passed.
            difference.SetDecorationIntervalTextDateDifference(context.ItemInstance);
            localCtx = new OraNumToDsIntervalDateDifferenceTextLocalContext(difference);
            return true;
        }

        protected override AST.SqlExpr NewNode(AST.SqlFunctionExpr node, OraToSnowContext ctx, ref OraNumToDsIntervalDateDifferenceTextLocalContext localCtx)
        {
            var difference = localCtx.Difference;

            // Migration status is recorded only when the original node is a function call.
            if (ctx.OriginalNode is AST.SqlFunctionExpr functionNode)
            {
                AssessmentDecorations.SetMigrationStatus(
                    functionNode,
                    ctx.ItemInstance,
                    FunctionMigrationStatus.Transformation);
            }

            // DATEDIFF(SECOND, right, left) counts from the subtracted date to the minuend, so for
            // left - right the total is positive when left is later.
            var totalSeconds = OraFunctionCallBuilder.Call(
                "DATEDIFF",
                Sql.LiteralExpr("SECOND"),
                difference.Right,
                difference.Left);

            var absoluteSeconds = OraFunctionCallBuilder.Call("ABS", totalSeconds);
            // The sign comes from the signed total, while the fields use the absolute value; for
            // example, -90 seconds yields -000000000 00:01:30.000000000.
            var sign = OraFunctionCallBuilder.Call(
                "IFF",
                Sql.Lt(totalSeconds, Sql.LiteralExpr(0)),
                Sql.LiteralExpr("-"),
                Sql.LiteralExpr("+"));

            // Days are padded to 9 digits and the other fields to 2. MOD keeps hours in 0 to 23,
            // and minutes and seconds in 0 to 59.
            var days = PadField(OraFunctionCallBuilder.Call("FLOOR", Sql.Div(absoluteSeconds, Sql.LiteralExpr(86400))), 9);
            var hours = PadField(
                OraFunctionCallBuilder.Call(
                    "MOD",
                    OraFunctionCallBuilder.Call("FLOOR", Sql.Div(absoluteSeconds, Sql.LiteralExpr(3600))),
                    Sql.LiteralExpr(24)),
                2);
            var minutes = PadField(
                OraFunctionCallBuilder.Call(
                    "MOD",
                    OraFunctionCallBuilder.Call("FLOOR", Sql.Div(absoluteSeconds, Sql.LiteralExpr(60))),
                    Sql.LiteralExpr(60)),
                2);
            var seconds = PadField(OraFunctionCallBuilder.Call("MOD", absoluteSeconds, Sql.LiteralExpr(60)), 2);

            // DATEDIFF counts whole seconds, so the fractional part is always the literal
            // .000000000.
            AST.SqlExpr[] result =
            {
                sign,
                days,
                Sql.LiteralExpr(" "),
                hours,
                Sql.LiteralExpr(":"),
                minutes,
                Sql.LiteralExpr(":"),
                seconds,
                Sql.LiteralExpr(".000000000"),
            };

            // Parts are folded from the left into nested concatenations, so the text follows the
            // order of the array.
            var accumulated = result[0];
            foreach (var part in result.Skip(1))
            {
                accumulated = Sql.Concatenation(accumulated, part);
            }

            return accumulated;
        }

        private static bool IsSubstrSource(AST.SqlFunctionExpr node, OraToSnowContext context)
        {
            // Only the nearest enclosing function call is examined. It must be SUBSTR, and its
            // first argument, after Unwrap, must be this node.
            if (context.GetParents().FirstOfType<SqlFunctionExpr>(context) is SqlFunctionExpr parent &&
                string.Equals(parent.GetFunctionName(), "SUBSTR", StringComparison.OrdinalIgnoreCase) &&
                parent.ArgumentList?.Arguments.GetArgumentAt(0) is SqlArgument {Expr: not null} arg &&
                node == OraNumToDsIntervalShape.Unwrap(arg.Expr))
            {
                return true;
            }

            return false;
        }

        private static AST.SqlExpr PadField(AST.SqlExpr value, int width)
        {
            // Casts the number to VARCHAR and left-pads it with the character 0 up to the given
            // width; for example, 5 at width 2 becomes 05.
            return OraFunctionCallBuilder.Call("LPAD", Sql.ExplicitCast(value, Sql.SimpleDataType(Sql.TypeAliasKeyword(AST.SqlTypeAlias.Varchar))), Sql.LiteralExpr(width), Sql.LiteralExpr("0"));
        }
    }
}
