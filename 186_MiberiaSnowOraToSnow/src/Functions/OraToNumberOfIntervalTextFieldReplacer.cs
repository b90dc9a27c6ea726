using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions
{
    /// Translates TO_NUMBER applied to a digit field of the interval text of
    /// a date difference, e.g. TO_NUMBER(SUBSTR(TO_CHAR(e1.end_date -
    /// e1.start_date), 12, 2)), into a plain TO_NUMBER call on the same
    /// argument. Any other substring position is left to the UDF path.
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToNumberOfIntervalTextFieldReplacer : OraToNumberReplacer
    {
        /// <summary>
        /// High priority keeps this narrower replacer in the same selection as the general TO_NUMBER
        /// replacer and lets it take precedence.
        /// </summary>
        public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.High;

        /// Digit field ranges of the day-to-second interval text,
        /// '<d> HH:MM:SS[.s]'.
        private static readonly (int First, int Last)[] DigitFields =
        {
            (2, 10), (12, 13), (15, 16), (18, 19), (21, 29),
        };

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            // The base checks run first; then exactly one argument is required, so a format or
            // default clause rules this replacer out.
            return base.IsApplicable(node, context)
                   && node.ArgumentList?.Arguments is { Count: 1 } arguments
                   && FunctionArgumentUtils.GetArgumentAt(arguments, 0) is SqlArgument { Expr: { } value }
                   && IsIntervalTextDigitField(OraNumToDsIntervalShape.Unwrap(value), context);
        }

        protected override SqlFunctionExpr CreateResultFunction(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // The argument is reused unchanged, and no UDF is involved even though the value is
            // not a literal.
            List<SqlArgumentBase> argumentList = [FunctionArgumentUtils.GetArgumentAt(node.ArgumentList.Arguments, 0)!];
            return Sql.FunctionExpr(Sql.SingleNameExpr("TO_NUMBER"), Sql.ArgumentList(argumentList));
        }

        private static bool IsIntervalTextDigitField(SqlExpr value, OraToSnowContext context)
        {
            if (value is not SqlFunctionExpr substr
                || !string.Equals(FunctionArgumentUtils.GetFunctionName(substr, NameFormat.Unqualified), "SUBSTR", StringComparison.OrdinalIgnoreCase)
                || substr.ArgumentList?.Arguments is not { Count: 3 } arguments
                || FunctionArgumentUtils.GetArgumentAt(arguments, 0) is not SqlArgument { Expr: { } inner }
                || !TryGetPositiveInteger(FunctionArgumentUtils.GetArgumentAt(arguments, 1), out int position)
                || !TryGetPositiveInteger(FunctionArgumentUtils.GetArgumentAt(arguments, 2), out int length)
                || !OraNumToDsIntervalShape.TryGetDateDifference(inner, context, out _))
            {
                return false;
            }

            // A substring must lie wholly in one digit field: SUBSTR(x, 12, 2) covers 12-13, but
            // SUBSTR(x, 11, 3) spans the space and fails.
            int last = position + length - 1;
            return Array.Exists(DigitFields, field => position >= field.First && last <= field.Last);
        }

        private static bool TryGetPositiveInteger(SqlArgumentBase? argument, out int value)
        {
            value = 0;
            // Only positive integer literals count; expressions or a zero position leave the call
            // to the general path.
            return argument is SqlArgument { Expr: SqlLiteralExpr { Literal: { Kind: LiteralKind.Numeric } literal } }
                   && int.TryParse(literal.Text, System.Globalization.NumberStyles.None,
                       System.Globalization.CultureInfo.InvariantCulture, out value)
                   && value > 0;
        }
    }
}
