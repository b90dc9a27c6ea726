/*
 * Rewrites every INSTR call, since IsApplicable always returns true, by renaming the function
 * while keeping its arguments. NewNode asks IsPositionIndexNegativeOrZero whether the third
 * argument is a negated expression or the literal 0. If so, it registers the INSTR_UDF
 * user-defined function with the context's UDF manager and names the call PUBLIC.INSTR_UDF;
 * otherwise it names the call REGEXP_INSTR.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow.Functions
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdInstrFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private const string InstrUdfName = "INSTR_UDF";
        private const string InstrUdfNameWithSchema = "PUBLIC.INSTR_UDF";
        
        protected override object SelectionKey => "INSTR";

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            return true;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            SqlExpr functionName;
            SqlFunctionExpr newNode;
            var IsNegativeOrZero = IsPositionIndexNegativeOrZero(node);
            if (IsNegativeOrZero)
            {
                // UDF "INSTR_UDF" is created which contains "REGEXP_INSTR"
                ctx.UdfManager?.AddUDF(
                    functionName: InstrUdfName,
                    context: ctx);
                SqlName name = CommonUtils.EmitSqlName(InstrUdfNameWithSchema);
                functionName = CommonUtils.EmitSqlExprName(name.GetName(NameFormat.OnlyUppercase));
                // For example, INSTR(s, 'a', -1) becomes PUBLIC.INSTR_UDF(s, 'a', -1).
                newNode = node.Copy(functionName, null);
            }
            else
            {
                // For example, INSTR(s, 'a', 2) and INSTR(s, 'a') both become REGEXP_INSTR with
                // the same arguments.
                functionName = Sql.SingleNameExpr("REGEXP_INSTR");
                newNode = node.Copy(functionName, null);
            }

            return newNode;
        }

        // When the 3rd parameter is negative or zero, we need to transform it into a UDF
        private bool IsPositionIndexNegativeOrZero(SqlFunctionExpr node)
        {
            var arguments = node.ArgumentList.Arguments;
            // Calls with fewer than three arguments have no position argument and fall through to
            // false.
            if (arguments.Count >= 3)
            {
                var positionArg = FunctionArgumentUtils.GetArgumentAt(arguments, 2);
                var expression = positionArg == null ? null : FunctionArgumentUtils.GetExpression(positionArg);
                {
                    // Only a literal whose text is exactly "0" counts as zero, so 0.0 or 00 do not
                    // match. Any SqlNegate counts as negative, whether or not it wraps a literal.
                    var isZero = expression is SqlSignedNumericLiteral numberLiteral &&
                                 numberLiteral.Literal.Text.Equals("0");
                    var isNegative = expression is SqlNegate;
                    return isNegative || isZero;
                }
            }

            return false;
        }
    }
}
