using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// T-SQL → Snowflake replacer for <c>CONVERT(target, expr, style)</c> where
    /// <c>expr</c> is statically <c>MONEY</c>/<c>SMALLMONEY</c> and the
    /// target is a character type (<c>CHAR</c>/<c>NCHAR</c>/<c>VARCHAR</c>/<c>NVARCHAR</c>).
    /// The value is formatted through <c>TO_VARCHAR(expr, format)</c>.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlConvertMoneyToTextReplacer
        : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext,
            TSqlConvertMoneyToTextReplacer.LocalContext>
    {
        /// <summary>
        /// Only the three-argument form (target, value, style) is handled; two-argument CONVERT
        /// calls fall to other replacers.
        /// </summary>
        private const int StyleArgumentCount = 3;
        /// <summary>
        /// Padding width for CHAR/NCHAR targets with no declared length, e.g. CONVERT(CHAR, m, 0)
        /// is padded to 30 characters.
        /// </summary>
        private const int DefaultCharacterLength = 30;
        /// <summary>
        /// FM drops leading blanks; the trailing 0 before the point keeps a leading zero, so 0.5
        /// becomes "0.50".
        /// </summary>
        private const string PlainTwoDecimalsFormat = "FM999999999999999990.00";
        private const string GroupedTwoDecimalsFormat = "FM999,999,999,999,999,990.00";
        private const string PlainFourDecimalsFormat = "FM999999999999999990.0000";

        /// <summary>
        /// T-SQL <c>money</c> style argument → Snowflake <c>TO_VARCHAR</c> format.
        /// <c>126</c> uses the same format as style <c>2</c>.
        /// </summary>
        private static readonly IReadOnlyDictionary<int, string> MoneyStyleFormats = new Dictionary<int, string>
        {
            [0] = PlainTwoDecimalsFormat,
            [1] = GroupedTwoDecimalsFormat,
            [2] = PlainFourDecimalsFormat,
            [126] = PlainFourDecimalsFormat,
        };

        /// <summary>
        /// Fixed-length character targets; the result is padded to the
        /// declared length, or to the default length when none is declared.
        /// </summary>
        private static readonly HashSet<SqlType> FixedLengthTargets = new HashSet<SqlType>
        {
            SqlType.Char, SqlType.NChar,
        };

        /// <summary>
        /// Varying-length character targets; the result is never padded.
        /// </summary>
        private static readonly HashSet<SqlType> VaryingLengthTargets = new HashSet<SqlType>
        {
            SqlType.Varchar, SqlType.NVarchar,
        };

        /// <summary>
        /// <param name="Target">The declared character target.</param>
        /// <param name="Format">The <c>TO_VARCHAR</c> format for the operand's money style.</param>
        /// </summary>
        public readonly record struct LocalContext(SqlSimpleDataType Target, string Format);
        
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override object SelectionKey => "CONVERT";

        /// <remarks>
        /// The style must be an unsigned integer naming a supported money
        /// conversion style.
        /// </remarks>
        protected override bool IsApplicable(
            SqlFunctionExpr node,
            TSqlToSnowContext context,
            out LocalContext localCtx)
        {
            localCtx = default;

            // Every check must pass before a LocalContext is built; otherwise localCtx stays
            // default and the call is left to other replacers.
            if (node.ArgumentList.Arguments.Count == StyleArgumentCount
                && node.ArgumentList.Arguments[0] is TSqlDataTypeArgument targetArgument
                && targetArgument.DataType is SqlSimpleDataType target
                && (FixedLengthTargets.Contains(target.Value) || VaryingLengthTargets.Contains(target.Value))
                && FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[1]) is SqlExpr operand
                && IsMoneyValued(operand, context)
                && TryGetMoneyFormat(node.ArgumentList.Arguments[2], out string format))
            {
                localCtx = new LocalContext(target, format);
                return true;
            }

            return false;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx, ref LocalContext localCtx)
        {
            SqlFunctionExpr text = Sql.FunctionExpr(
                Sql.SingleNameExpr("TO_VARCHAR"),
                Sql.ArgumentList(
                [
                    node.ArgumentList.Arguments[1],
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(localCtx.Format))),
                ]));

            // The original second argument node is reused inside TO_VARCHAR, and the result is
            // then sized to the declared target.
            return FitToTarget(text, localCtx.Target);
        }

        private static bool TryGetMoneyFormat(SqlArgumentBase styleArgument, out string format)
        {
            format = string.Empty;
            // A style that is not an unsigned literal, does not parse as a plain integer
            // (NumberStyles.None rejects signs and blanks), or has no mapped format makes the
            // replacer not apply.
            if (!TSqlConvertGetDateUtility.TryGetUnsignedStyle(styleArgument, out string style)
                || !int.TryParse(style, NumberStyles.None, CultureInfo.InvariantCulture, out int value)
                || !MoneyStyleFormats.TryGetValue(value, out string? styleFormat))
            {
                return false;
            }

            format = styleFormat;
            return true;
        }

        /// <summary>
        /// Whether the operand is statically <c>MONEY</c>/<c>SMALLMONEY</c>.
        /// A parenthesized single expression is unwrapped; only a simple name
        /// or a cast is resolved through the type solver.
        /// </summary>
        private static bool IsMoneyValued(SqlExpr operand, TSqlToSnowContext ctx)
        {
            // Only a single-expression parenthesis is unwrapped, so ((m)) resolves like m.
            if (operand is SqlParenthesizedExpr { Expr: { Count: 1 } inner })
                return IsMoneyValued(inner[0], ctx);

            // Other expression kinds are never resolved here, so e.g. arithmetic on money columns
            // does not qualify.
            if (operand is not SqlExprName and not SqlCastSpecification)
                return false;

            var type = ctx.TypeSolver.GetType(
                operand, key => ctx.SymbolResolver.GetSymbol(key)!, null, true)?.Value;

            return type is SqlType.Money or SqlType.SmallMoney;
        }

        private static bool TryGetDeclaredLength(SqlSimpleDataType target, out string length)
        {
            length = string.Empty;

            if (!target.DataTypeSize.HasValue
                || !target.DataTypeSize.Value.Precision.HasValue
                || target.DataTypeSize.Value.Precision.Value is SqlMaxArgument)
            {
                return false;
            }

            length = target.DataTypeSize.Value.Precision.Value.GetPrecisionValue();
            return true;
        }

        /// <remarks>
        /// A declared length casts the result to <c>VARCHAR</c> of that length.
        /// A fixed-length target is additionally padded with <c>RPAD</c> to its
        /// declared length, or to the default length when none is declared.
        /// </remarks>
        private static SqlExpr FitToTarget(SqlFunctionExpr text, SqlSimpleDataType target)
        {
            SqlExpr result = text;
            bool hasDeclaredLength = TryGetDeclaredLength(target, out string length);

            if (hasDeclaredLength)
            {
                // The cast reuses the target's declared size, e.g. NCHAR(12) becomes a VARCHAR(12)
                // cast before padding.
                result = Sql.CastSpecification(
                    Sql.CastOperand((SqlExpr)text),
                    Sql.CastTargetType(
                        Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar), (SqlDataTypeSize)target.DataTypeSize)));
            }

            // VARCHAR/NVARCHAR targets stop here, with at most the cast and never padding.
            if (!FixedLengthTargets.Contains(target.Value))
                return result;

            if (!hasDeclaredLength)
                length = DefaultCharacterLength.ToString(CultureInfo.InvariantCulture);

            // RPAD pads on the right to the length, e.g. "12.50" in CHAR(8) becomes "12.50"
            // then three blanks.
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("RPAD"),
                Sql.ArgumentList(
                [
                    Sql.Argument(result),
                    Sql.Argument(Sql.SingleNameExpr(length)),
                ]));
        }
    }
}
