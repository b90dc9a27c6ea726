/*
 * Redirects SUBSTR and SUBSTRING calls whose start index is written as literal 0 or as a negation
 * to the SUBSTR_UDF user-defined function. The selection keys narrow the candidate nodes, and
 * IsApplicable then checks the name and the second argument. Matching calls are registered with
 * the UDF manager and copied under the new name.
 */
using System.ComponentModel.Composition;
using System;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdSubstrFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        protected override object[] GetSelectionKeys()
        {
            return new object[]
            {
                Substr,
                Substring
            };
        }

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            var nameExpr = node.Name as SqlExprName;
            var functionName = nameExpr?.GetName() ?? string.Empty;
            var isSubstrFunctionCall = 
                functionName.Equals(Substr, StringComparison.OrdinalIgnoreCase)
                || functionName.Equals(Substring, StringComparison.OrdinalIgnoreCase);
            
            if (!isSubstrFunctionCall)
            {
                return false;
            }

            var arguments = node.ArgumentList.Arguments;
            // At least two arguments are needed: SUBSTR(s, 0, 3) and SUBSTR(s, -2) qualify,
            // SUBSTR(s, 1) does not.
            return arguments.Count >= 2 && IsStartingIndexNegativeOrZero(arguments[1]);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // When UdfManager is null no UDF is registered, but the call is still renamed.
            ctx.UdfManager?.AddUDF(SubstrUdf, ctx);
            
            var substrUdfName = CommonUtils.EmitSqlName(PublicSubstrUdf);
            
            // The copy keeps the original arguments and only swaps in the schema-qualified name.
            return node.Copy(CommonUtils.EmitSqlExprName(substrUdfName.GetName()), null);
        }

        private bool IsStartingIndexNegativeOrZero(SqlArgumentBase argument)
        {
            switch (argument)
            {
                case SqlArgument sqlArgument:
                    var expr = sqlArgument.Expr;
                    var isStartingIndexZeroOrLess = 
                        expr is SqlLiteralExpr { Literal.Text: Zero } 
                        || expr is SqlNegate;
                    return isStartingIndexZeroOrLess;
                
                case SqlCompositeArgument compositeArgument:
                    // Composite arguments are unwrapped recursively down to their inner argument.
                    return IsStartingIndexNegativeOrZero(compositeArgument.Argument.Value);
                
                default:
                    return false;
            }
        }
        
        private const string Substr = "SUBSTR";
        private const string Substring = "SUBSTRING";
        private const string SubstrUdf = "SUBSTR_UDF";
        private const string PublicSubstrUdf = "PUBLIC.SUBSTR_UDF";
        private const string Zero = "0";
    }
}
