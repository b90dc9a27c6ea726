/*
 * Replaces a signed numeric literal with an exponent part by a CAST of its signed mantissa to
 * DECIMAL. IsApplicable requires the exponent and the literal to be present and the mantissa text
 * to pass IsCastableMantissa. NewNode rebuilds the mantissa with the node's literal kind and sign.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(DelegateCatalog.TSqlContracts.TSqlToSnow, typeof(IExtensibleAstDelegate))]
    public class TSqlSignedNumericELiteralReplacer
        : TSqlSingleReplaceAstDelegate<TSqlSignedNumericELiteral, SqlExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// Largest number of significant digits an integer mantissa may hold to still be cast.
        /// </summary>
        private const int MaxIntegerLiteralDigits = 38;

        protected override bool IsApplicable(
            TSqlSignedNumericELiteral node,
            TSqlToSnowContext context)
        {
            return node.E is not null &&
                node.Literal is not null &&
                IsCastableMantissa(node.Literal.Text);
        }

        protected override SqlExpr NewNode(
            TSqlSignedNumericELiteral node,
            TSqlToSnowContext ctx)
        {
            SqlLiteral mantissa = Sql.Literal(node.Literal.Text, node.Literal.Kind);
            // The node's sign is reattached to the rebuilt mantissa literal.
            SqlSignedNumericLiteral signedMantissa = Sql.SignedNumericLiteral(mantissa, node.Sign.Value);

            SqlDataType targetType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Decimal));
            SqlCastTarget castTarget = Sql.CastTargetType(targetType);
            return Sql.CastSpecification(Sql.CastOperand(signedMantissa), castTarget);
        }

        /// <summary>
        /// Accepts only ASCII digits and at most one '.', so any other character, including a sign
        /// or exponent, rejects the text. With a decimal point any digit count passes. Without one,
        /// digits counted from the first nonzero digit must be 38 or fewer.
        /// </summary>
        private static bool IsCastableMantissa(string text)
        {
            int significantDigits = 0;
            int leadingCountedZeroes = 0;
            bool hasDecimalPoint = false;

            foreach (char character in text)
            {
                if (character == '.')
                {
                    if (hasDecimalPoint)
                    {
                        return false;
                    }

                    hasDecimalPoint = true;
                    continue;
                }

                if (!char.IsAsciiDigit(character))
                {
                    return false;
                }

                // Every digit is counted here, including zeroes; this total only guards against
                // text with no digits at all.
                significantDigits++;

                // 00001 is still 1, so leading zeroes are not counted.
                if (leadingCountedZeroes > 0 || character != '0')
                {
                    leadingCountedZeroes++;
                }
            }

            // For example, '.' alone fails with no digits, 007 passes with a count of 1, and a
            // 39-digit integer fails unless it has a decimal point.
            return significantDigits > 0 &&
                (hasDecimalPoint || leadingCountedZeroes <= MaxIntegerLiteralDigits);
        }
    }
}
