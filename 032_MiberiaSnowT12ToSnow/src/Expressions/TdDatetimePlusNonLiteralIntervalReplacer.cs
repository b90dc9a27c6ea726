/*
 * Turns a plus or minus between a DATE, TIMESTAMP or TIME operand and an operand whose resolved
 * type is an interval into a call to a PUBLIC user-defined function. IsApplicable does the type
 * checks and fills the local context with which side holds the interval, the interval type and the
 * other operand's type. NewNode reads that context to order the arguments and pick the function.
 * Nothing fires when the migration data service reports that interval data types are kept.
 * Intervals that come from a cast of a plain literal are also left alone.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Assessment;
using Miberia.T12Data.SymbolTable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Newtonsoft.Json;
namespace Miberia.Snow.T12ToSnow.Expressions
{

    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdDatetimePlusNonLiteralIntervalReplacer : TdSingleReplaceAstDelegate<SqlCalculationOperation,SqlFunctionExpr,T12ToSnowReplacerContext, TdNonLiteralIntervalAddLocalContext>
    {
        private const string DatetimeUdfName = "DATETIMEINTERVALADD_UDF";
        private const string TimeAddUdfName = "TIMEINTERVALADD_UDF";
        private const string TimeSubtractUdfName = "TIMEINTERVALSUBTRACT_UDF";
        private readonly IMigrationDataService MigrationDataService;
        
        /// <summary>
        /// The non-interval operand must resolve to one of these types; an operand the solver
        /// cannot type becomes UnknownType and is rejected.
        /// </summary>
        readonly List<SqlType> applicableTypes = new List<SqlType>
        {
            SqlType.Date,
            SqlType.Timestamp, 
            SqlType.Time
        };

        /// <summary>
        /// AllowDefault means MEF can pass null when no service is exported, and IsApplicable
        /// then treats interval types as not kept as a data type.
        /// </summary>
        [ImportingConstructor]
        public TdDatetimePlusNonLiteralIntervalReplacer([Import(AllowDefault = true)] IMigrationDataService migrationDataService)
        {
            MigrationDataService = migrationDataService;
        }

        protected override bool IsApplicable(SqlCalculationOperation node, T12ToSnowReplacerContext context, out TdNonLiteralIntervalAddLocalContext localCtx)
        {
            // The out value must be assigned on every path, and it stays default when no interval
            // operand is found.
            localCtx = default(TdNonLiteralIntervalAddLocalContext);
            if (MigrationDataService?.UseIntervalDatatype == true)
                return false;
            if (node is not SqlPlus && node is not SqlMinus)
                return false;
            var leftType = TdTypeSolver.Instance.GetType(node.Left, x => context.SymbolResolver.GetSymbol(x));
            var rightType = TdTypeSolver.Instance.GetType(node.Right, x => context.SymbolResolver.GetSymbol(x));

            // The left operand is checked first, and this branch returns without looking at
            // whether the right operand is also an interval.
            if (leftType is SqlIntervalSymbolType leftType2)
            {
                localCtx.IntervalIsLeftOperand = true;
                localCtx.IntervalInformation = leftType2;
                localCtx.OtherOperandType = rightType != null ? rightType.Value : SqlType.UnknownType;
                // For example, ts + CAST(col AS INTERVAL DAY) qualifies, while ts + CAST(5 AS
                // INTERVAL DAY) does not because its cast operand is a literal.
                return applicableTypes.Contains(localCtx.OtherOperandType) && !IntervalExprWillProduceLiteral(node.Left);
            }

            if (rightType is SqlIntervalSymbolType rightType2)
            {
                // IntervalIsLeftOperand keeps its default false here, which NewNode uses to take
                // the interval from the right side.
                localCtx.IntervalInformation = rightType2;
                localCtx.OtherOperandType = leftType != null ? leftType.Value : SqlType.UnknownType;
                return applicableTypes.Contains(localCtx.OtherOperandType) && !IntervalExprWillProduceLiteral(node.Right);
            }
            return false;
        }

        protected override SqlFunctionExpr NewNode(SqlCalculationOperation node, T12ToSnowReplacerContext ctx, ref TdNonLiteralIntervalAddLocalContext localCtx)
        {
            // The datetime operand always goes first and the interval second, whatever their order
            // in the source, so interval + d becomes UDF(d, interval, ...).
            var expr = localCtx.IntervalIsLeftOperand
                                    ? node.Right 
                                    : node.Left;
           
            var intervalExpr = localCtx.IntervalIsLeftOperand
                            ? node.Left 
                            : node.Right;
            
            // The interval type's start field name, upper-cased, is passed to the function as a
            // string literal.
            var symbol =  localCtx.IntervalInformation.Start.Name.ToUpper();
            
            var askedOperation = node is SqlMinus ? "-" : "+";
            
            var argumentsList = new List<SqlArgumentBase>()
            {
                Sql.Argument(expr, default, default),
                Sql.Argument(intervalExpr, default, default),
                Sql.Argument(Sql.LiteralExpr(symbol), default, default),
            };

            // For TIME the operation is chosen by the function name, and the call gets only three
            // arguments.
            if (localCtx.OtherOperandType == SqlType.Time)
            {
                var udfName = askedOperation.Equals("-")
                                ? TimeSubtractUdfName 
                                : TimeAddUdfName;

                return CreateUdfCall(udfName, argumentsList, ctx);
            }

            // Other types get the operator as a fourth literal argument, e.g. d - interval becomes
            // DATETIMEINTERVALADD_UDF(d, interval, symbol, '-').
            argumentsList.Add(Sql.Argument(Sql.LiteralExpr(askedOperation), default, default));

            return CreateUdfCall(DatetimeUdfName, argumentsList, ctx);
        }

        private bool IntervalExprWillProduceLiteral(SqlExpr intervalExpr)
        {
            // Only a CAST can be recognised as producing a literal; any other expression counts as
            // non-literal.
            if (intervalExpr is not SqlCastSpecification cast)
                return false;

            SqlExpr operand = cast.CastOperand.Operand.Value1;
            // One level of unary minus is looked through, so CAST(-5 AS ...) still counts as a
            // literal.
            if (operand is SqlNegate negate)
                operand = negate.Expr;

            // A cast whose operand is already an interval literal does not count here.
            return operand is SqlLiteralExpr and not SqlIntervalLiteral;
        }

        private SqlFunctionExpr CreateUdfCall(string udfName, List<SqlArgumentBase> arguments, T12ToSnowReplacerContext context)
        {
            // Registers the function name with the context's UdfManager when one is present, then
            // calls it under the PUBLIC prefix.
            context.UdfManager?.AddUDF(udfName, context);
            return Sql.FunctionExpr(Sql.SingleNameExpr("PUBLIC." + udfName), Sql.ArgumentList(arguments));
        }
    }
}
