/*
 * Rewrites a CAST to a date target when its operand is integer arithmetic shaped like (A - 1900) *
 * 10000 + B * 100 + C, turning it into a cast of a hyphen-joined string. IsApplicable first checks
 * the target type and that the operand holds its first alternative. IsValidDateExpr then matches
 * the tree against two groupings of that sum, and Preprocess copies A, B and C into the local
 * context struct as year, month and day. NewNode reads those three parts from the struct, casts
 * each to VARCHAR, and wraps their concatenation in a cast to the original target.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Exported through MEF under the contract name "T12-&gt;SqlSnow" as an IExtensibleAstDelegate,
    /// so composition can discover it.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdCastDateFunctionReplacer : TdSingleReplaceAstDelegate<SqlCastSpecification, SqlCastSpecification, T12ToSnowReplacerContext, CastDateFunctionContextStruct>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Higher;
        protected override bool IsApplicable(SqlCastSpecification node, T12ToSnowReplacerContext context, out CastDateFunctionContextStruct localCtx)
        {
            // An out parameter must be assigned on every path, so it starts as default and stays
            // that way when the cast does not match.
            localCtx = default;
            // Both helpers read Operand.Value1 without checking it, so this HasValue1 test has to
            // run before them.
            if (node.CastOperand.Operand.HasValue1 && node.Target is TdDateCastTarget)
            {
                if (IsValidDateExpr(node))
                {
                    // Preprocess is called only after the shape is confirmed, because it casts
                    // operands without type checks; the struct it fills is what NewNode reads.
                    Preprocess(node, ref localCtx);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds CAST(CAST(year AS VARCHAR(4)) || '-' || CAST(month AS VARCHAR(2)) || '-' || CAST(day AS VARCHAR(2)) AS
        /// original target), reusing the original date target so the outer type is unchanged.
        /// </summary>
        protected override SqlCastSpecification NewNode(SqlCastSpecification node, T12ToSnowReplacerContext ctx, ref CastDateFunctionContextStruct localCtx)
        {
            var emit = SqlEmit.Instance;
            var dateSeparator = emit.LiteralExpr((SqlLiteral)'-');
            var yearPrecision = emit.LiteralPrecision((SqlLiteral)4);
            var monthDayPrecision = emit.LiteralPrecision((SqlLiteral)2);
            // The year operand gets VARCHAR(4), while month and day below get VARCHAR(2). These
            // casts add no zero padding, so year 2024, month 3 and day 7 give the text 2024-3-7.
            var year = emit.CastSpecification(emit.CastOperand(localCtx.year!), emit.CastTargetType(
              emit.SimpleDataType(
                  emit.TypeAliasKeyword(SqlTypeAlias.Varchar),
                  emit.DataTypeSize(
                      yearPrecision
                  )
              )
            ));
            var month = emit.CastSpecification(emit.CastOperand(localCtx.month!), emit.CastTargetType(
              emit.SimpleDataType(
                  emit.TypeAliasKeyword(SqlTypeAlias.Varchar),
                  emit.DataTypeSize(
                      monthDayPrecision
                  )
              )
            ));
            var day = emit.CastSpecification(emit.CastOperand(localCtx.day!), emit.CastTargetType(
              emit.SimpleDataType(
                  emit.TypeAliasKeyword(SqlTypeAlias.Varchar),
                  emit.DataTypeSize(
                      monthDayPrecision
                  )
              )
            ));
            // The concatenation nests to the right as year || ('-' || (month || ('-' || day))),
            // and the one separator node is used for both hyphens.
            var dayConcat = emit.Concatenation(dateSeparator, day);
            var monthDayConcat = emit.Concatenation(month, dayConcat);
            monthDayConcat = emit.Concatenation(dateSeparator, monthDayConcat);
            var concat = emit.Concatenation(year, monthDayConcat);
            return emit.CastSpecification(emit.CastOperand(concat), node.Target);
        }
        private bool Preprocess(SqlCastSpecification date, ref CastDateFunctionContextStruct localCtx)
        {
            var enableFlag = false;
            var operand = date.CastOperand.Operand.Value1;
            var calc = (SqlCalculationOperation)operand;
            // The two cases follow the two groupings that IsValidDateExpr accepts. calc.Left is
            // the product when the sum groups as product + (B * 100 op C), and a plus when it
            // groups as (product + B * 100) + C.
            switch (calc.Left)
            {
                case SqlMult mult:
                    // The parentheses wrap A - 1900, so the Left of that subtraction is the year
                    // operand.
                    if (((SqlParenthesizedExpr)mult.Left).Expr.First is SqlCalculationOperation yearCalc)
                    {
                        localCtx.year = yearCalc.Left;
                    }

                    // In this grouping the right side is B * 100 op C, so its Right is the day and
                    // its multiplication's Left is the month; if this pattern fails, month and day
                    // are left unset.
                    if (calc.Right is SqlCalculationOperation { Right: var day, Left: SqlMult mult2 })
                    {
                        localCtx.day = day;
                        localCtx.month = mult2.Left;
                    }
                    break;
                // This grouping is ((A - 1900) * 10000 + B * 100) + C: the day is the outer right
                // operand, and the month is the left factor of the inner plus's right side.
                case SqlPlus { Left: SqlMult mult } plus:
                    if (((SqlParenthesizedExpr)mult.Left).Expr.First is SqlCalculationOperation yearCalc2)
                    {
                        localCtx.year = yearCalc2.Left;
                    }
                    localCtx.day = calc.Right;
                    if (plus.Right is SqlMult { Left: var month })
                    {
                        localCtx.month = month;
                    }
                    break;
                default:
                    break;
            }
            return enableFlag;
        }
        /// <summary>
        /// Literal texts must match exactly, so a spelling such as 10000.0 would not be accepted.
        /// The first branch needs the outer plus's left to be the product by 10000; the second
        /// needs it to be a plus whose left is that product and whose right ends in the signed
        /// literal 100.
        /// </summary>
        public bool IsValidDateExpr(SqlCastSpecification dateCast)
        {
            IAst sql = dateCast.CastOperand.Operand.Value1;
            if (sql is SqlPlus)
            {
                SqlExpr? left = ((SqlPlus)sql).Left;
                if (left is SqlMult)
                {
                    SqlExpr? right = ((SqlMult)left).Right;
                    if (((right is SqlLiteralExpr)) && (((SqlLiteralExpr)right).Literal != null) && ((SqlLiteralExpr)right).Literal.Text.Equals("10000"))
                    {
                        SqlExpr? operand = ((SqlMult)left).Left;
                        if (operand is SqlParenthesizedExpr)
                        {
                            var expressions = ((SqlParenthesizedExpr)(operand)).Expr;
                            // The parentheses must hold exactly one expression, and that
                            // expression must be a subtraction.
                            if (expressions is IList<SqlExpr> { Count: 1 } expressionList && expressionList[0] is SqlMinus minus)
                            {
                                SqlExpr? minusRight = minus.Right;
                                if (minusRight is SqlLiteralExpr && (((SqlLiteralExpr)minusRight).Literal).Text.Equals("1900"))
                                {
                                    SqlExpr? calculation = ((SqlPlus)sql).Right;
                                    if (calculation is SqlCalculationOperation)
                                    {
                                        SqlExpr? left2 = ((SqlCalculationOperation)calculation).Left;
                                        if (left2 is SqlMult)
                                        {
                                            SqlExpr? literal = ((SqlMult)left2).Right;
                                            if (literal is SqlLiteralExpr && ((SqlLiteralExpr)literal).Literal.Text.Equals("100"))
                                            {
                                                return true;
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // This is tried only when the first grouping did not return, and it looks for the
                // year product one level deeper, inside a left-hand plus.
                if (left is SqlPlus { Left: SqlMult { Right: SqlLiteralExpr { Literal: var literalExpr }, Left: SqlParenthesizedExpr { Expr: var expressions2 } } } &&
                    literalExpr != null && literalExpr.Text.Equals("10000"))
                {
                    if (expressions2 is IList<SqlExpr> { Count: 1 } expressionList2 && expressionList2[0] is SqlMinus minus2)
                    {
                        SqlExpr? minusRight = minus2.Right;
                        if (minusRight is SqlLiteralExpr && (((SqlLiteralExpr)minusRight).Literal).Text.Equals("1900"))
                        {
                            SqlExpr? calculation = ((SqlPlus)left).Right;
                            if (calculation is SqlCalculationOperation)
                            {
                                SqlExpr? left2 = ((SqlCalculationOperation)calculation).Right;
                                if (left2 is SqlSignedNumericLiteral && ((SqlSignedNumericLiteral)left2).Literal.Text.Equals("100"))
                                {
                                    return true;
                                }

                            }
                        }
                    }
                }
            }
            return false;
        }
    }
}
