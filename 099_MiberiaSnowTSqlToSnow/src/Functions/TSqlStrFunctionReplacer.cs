/*
 * Rewrites a T-SQL STR call into a call of the STR_UDF user-defined function, which comes from the
 * context's UdfManager. NewNode reads up to three arguments. GetFormat turns the length and
 * decimals arguments into a picture string of 9 digits with an optional decimal point.
 * ReplaceStrUdf passes the value, and adds that format as a literal unless the literal's text
 * equals EMPTY.
 */
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlStrFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        private const string STRUDF = "STR_UDF";
        private const string DIGIT = "9";
        private const string EMPTY = "''";

        protected override object SelectionKey => "STR";

        /// <summary>
        /// Only the first argument is required; a STR call whose first argument is missing or has
        /// no expression is not handled by this replacer.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            return FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 0)?.Expr != null;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            var firstArg = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 0).Expr;
            // The second and third arguments come back null when absent, and GetFormat reads that
            // as a width taken from the literal and no decimals.
            var secondArg = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 1)?.Expr;
            var thirdArg = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 2)?.Expr;
            var format = GetFormat(firstArg, secondArg, thirdArg);
            var formatExpr = Sql.LiteralExpr(Sql.Literal(format));

            return ReplaceStrUdf(
                ctx,
                firstArg,
                formatExpr);
        }

        private SqlExpr ReplaceStrUdf(TSqlToSnowContext ctx, SqlExpr firstArg, SqlLiteralExpr formatExpr)
        {
            var arguments = new List<SqlArgumentBase>(1)
            {
                Sql.Argument(firstArg)
            };

            if (formatExpr.Literal.Text != EMPTY)
                arguments.Add(Sql.Argument(formatExpr));

            // When the context has no UdfManager, the result is null.
            return ctx.UdfManager?.GetUdfInvocation(
                STRUDF,
                Sql.ArgumentList(arguments),
                ctx);
        }

       private string GetFormat(SqlExpr firstArg, SqlExpr secondArg, SqlExpr thirdArg)
       {
            // The format is empty when a given length or decimals argument is not a plain unsigned
            // integer literal, or when there is no length and the value is not a numeric literal,
            // so the cast below only ever sees a SqlSignedNumericLiteral.
            if (IsEmptyFormat(firstArg, secondArg, thirdArg))
                return string.Empty;
                
            // Without a length argument, the width is the character count of the value's literal
            // text: 123.45 gives 6, so the format is 999999.
            var vLenght = secondArg == null ? int.Parse(((SqlSignedNumericLiteral)firstArg).Literal.Text.Length.ToString()) : GetNumValue(secondArg);
            var vDecimal = thirdArg == null ? 0 : GetNumValue(thirdArg);

            var format = new string(DIGIT[0], vLenght);
            format = SetDecimalPoint(format, vDecimal);
            return format;
       }

        private static bool IsFormatLiteral(SqlExpr argument)
        {
            return argument == null || TryGetNumValue(argument, out _);
        }

        /// <summary>
        /// NumberStyles.None accepts digits only, so text such as -5, 1.5 or a number beyond int
        /// range fails and numValue stays 0.
        /// </summary>
        private static bool TryGetNumValue(SqlExpr argument, out int numValue)
        {
            numValue = 0;
            return argument is SqlSignedNumericLiteral signedLiteral &&
                int.TryParse(signedLiteral.Literal.Text, NumberStyles.None, CultureInfo.InvariantCulture, out numValue);
        }

        private bool IsEmptyFormat(SqlExpr firstArg, SqlExpr secondArg, SqlExpr thirdArg)
        {
            var compare1 = !(IsFormatLiteral(secondArg) && IsFormatLiteral(thirdArg));
            var compare2 = firstArg is not SqlSignedNumericLiteral && secondArg == null;
                
            return compare1 || compare2;
        }
        
        private string SetDecimalPoint(string format, int vDecimal)
        {
            if (vDecimal <= 0)
                return format;

            // The integer part is sized so that the total width includes the point, with at least
            // one digit: width 10 and 2 decimals give 9999999.99, while width 3 and 5 decimals
            // give 9.99999.
            var length = Math.Max(1, format.Length - vDecimal - 1);
            return new string(DIGIT[0], length) + "." + new string(DIGIT[0], vDecimal);
        }

        /// <summary>
        /// This runs only after IsEmptyFormat has accepted the argument, so the ignored parse
        /// result is true here.
        /// </summary>
        private int GetNumValue(SqlExpr secondArg)
        {
            TryGetNumValue(secondArg, out var numValue);
            return numValue;
        }
    }
}
