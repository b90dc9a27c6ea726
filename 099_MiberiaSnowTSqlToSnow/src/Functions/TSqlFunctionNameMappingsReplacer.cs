/*
 * Renames a fixed set of T-SQL function calls to Snowflake equivalents or to UDF invocations, and
 * rewrites DECRYPTBYPASSPHRASE as DECRYPT. The selection keys are the dictionary keys plus
 * DECRYPTBYPASSPHRASE, and IsApplicable then filters DECRYPTBYPASSPHRASE by argument count.
 * NewNode takes one of three paths: argument swap for DECRYPTBYPASSPHRASE, plain rename for
 * targets without the _UDF suffix, or a UDF invocation built by the context's UDF manager, with
 * one-argument QUOTENAME flagged by an issue.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Replacer that remapps some T-Sql functions to it equivalent in Snowflake.
    /// </summary>
    /// <example>
    /// In this example the function STRING_AGG is renamed to LISTAGG.
    /// <code>
    /// // before
    /// SELECT STRING_AGG(name, ',') FROM t;
    /// // after
    /// SELECT LISTAGG(name, ',') FROM t;
    /// </code>
    /// </example>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlFunctionNameMappingsReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
    {
        private const string DecryptByPassphraseFunction = "DECRYPTBYPASSPHRASE";

        /// <summary>
        /// Keys match case-insensitively, so string_agg maps to LISTAGG; a target ending in _UDF
        /// selects the UDF path in NewNode.
        /// </summary>
        private readonly Dictionary<string, string> functionMappings =
            new(System.StringComparer.OrdinalIgnoreCase)
            {
                {"STRING_AGG","LISTAGG" },
                { "QUOTENAME", "QUOTENAME_UDF" },
                { "ISNUMERIC", "ISNUMERIC_UDF" },
                { "PARSENAME", "PARSENAME_UDF" },
                { "JSON_MODIFY", "JSON_MODIFY_UDF"}
            };

        protected override object[] GetSelectionKeys()
        {
            // DECRYPTBYPASSPHRASE has no dictionary entry because it is not a rename, so it is
            // appended to be selected and handled separately.
            return functionMappings.Keys.Append(DecryptByPassphraseFunction).ToArray();
        }

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // Every mapped name passes; DECRYPTBYPASSPHRASE passes only with exactly two
            // arguments, which guarantees that NewNode can read indices 0 and 1.
            return !node.GetNodeName().Equals(DecryptByPassphraseFunction, System.StringComparison.OrdinalIgnoreCase)
                || node.ArgumentList.Arguments.Count == 2;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            if (node.GetNodeName().Equals(DecryptByPassphraseFunction, System.StringComparison.OrdinalIgnoreCase))
            {
                // The source order is (passphrase, cipher) and DECRYPT receives them as (cipher,
                // passphrase).
                var passphrase = FunctionArgumentUtils.GetArgumentAt(node, 0);
                var cipher = FunctionArgumentUtils.GetArgumentAt(node, 1);
                var arguments = Sql.ArgumentList(new List<SqlArgumentBase> { cipher, passphrase });
                return node.Copy(Sql.SingleNameExpr("DECRYPT"), arguments, ctx);
            }

            // The indexer throws for a name that is not a key, so only mapped names may reach this
            // line.
            var functionName = functionMappings[node.GetNodeName()];
            if (!functionName.EndsWith("_UDF"))
            {
                // STRING_AGG is the only current target without the suffix; it is copied with a
                // new name and no replacement argument list.
                return node.Copy(Sql.SingleNameExpr(functionName), null, ctx);
            }

            var invocation = ctx.UdfManager?.GetUdfInvocation(functionName, node.ArgumentList, ctx);
            // QUOTENAME without a delimiter argument is marked with an issue.
            if (functionName.Equals("QUOTENAME_UDF", System.StringComparison.OrdinalIgnoreCase)
                && !HasDelimiterArgument(node))
            {
                MarkOneArgumentQuoteName(invocation, ctx);
            }

            return invocation;
        }

        /// <summary>
        /// The delimiter is the optional second argument, so QUOTENAME(x) has none and QUOTENAME(x,
        /// ']') has one.
        /// </summary>
        private static bool HasDelimiterArgument(SqlFunctionExpr node)
        {
            return node.ArgumentList.Arguments.Count >= 2;
        }

        private void MarkOneArgumentQuoteName(SqlFunctionExpr invocation, TSqlToSnowContext trackerTokenSource)
        {
            EwiProcessor.AddEwiDecoration(invocation, trackerTokenSource, Snow.Issues.IssueName.QuotenameOneArgument, CommentPos.Above);
        }
    }
}
