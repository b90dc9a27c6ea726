/*
 * Splits a SUBSTR or SUBSTRING argument of the form "x FOR n" into two plain arguments, x and n,
 * in that order. Because it is a multi-replace delegate, the one composite node is replaced by
 * both returned nodes within the argument list.
 */
using System.Linq;
using System.ComponentModel.Composition;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdSubstringCompositeArgumentReplacer : TdMultiReplaceAstDelegate<SqlCompositeArgument, SqlArgumentBase, T12ToSnowReplacerContext>
    {
        private static readonly HashSet<string> ApplicableFunctionNames = new(StringComparer.OrdinalIgnoreCase)
        {
            "SUBSTR",
            "SUBSTRING"
        };

        protected override bool IsApplicable(SqlCompositeArgument node, T12ToSnowReplacerContext context)
        {
            // The second entry of GetParents() must be the enclosing function call; any other node
            // gives an empty name that never matches the set.
            var functionName = 
                context.GetParents().ElementAtOrDefault(1) is SqlFunctionExpr functionExpr 
                    ? functionExpr.GetNodeName() 
                    : string.Empty;
            
            var isSubstrFunction = ApplicableFunctionNames.Contains(functionName ?? string.Empty);
            var isArgumentSqlArgument = node.Argument.Value is SqlArgument;
            // There must be exactly one post-argument, and it must be the FOR form; any other mix
            // of post-arguments is left alone.
            var hasPostArguments = node.PostArguments.Count == 1;
            var isPostArgumentFromKeyword = node.PostArguments.First is SqlForExprPostArgument;
            
            return isSubstrFunction && isArgumentSqlArgument 
                                    && hasPostArguments && isPostArgumentFromKeyword;
        }

        protected override SqlArgumentBase[] NewNodes(SqlCompositeArgument node, T12ToSnowReplacerContext ctx)
        {
            var argument = node.Argument.Value;
            var postArgument = (SqlForExprPostArgument)node.PostArguments.First;
            
            // The inner argument is reused unchanged and the FOR expression is wrapped as a new
            // argument after it.
            return
            [
                argument,
                Sql.Argument(postArgument.Expr)
            ];
        }
    }
}
