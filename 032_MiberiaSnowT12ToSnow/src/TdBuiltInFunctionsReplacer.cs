/*
 * Replaces T12 pseudo-column names such as ACCOUNT or DATABASE with Snowflake function calls,
 * using a case-insensitive lookup table. IsApplicable limits the replacement to names present in
 * the table. NewNode builds a function expression named after the mapped value. PROFILE maps to
 * CURRENT_ROLE and additionally receives an EWI decoration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Replaces T12 builtin pseudo-columns (e.g. ACCOUNT, SESSION) with their Snowflake
    /// scalar-function equivalents.
    /// </summary>
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdBuiltInFunctionsReplacer : TdSingleReplaceAstDelegate<SqlSingleNameExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private const string ProfileKeyword = "PROFILE";

        /// <inheritdoc/>
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        /// <inheritdoc/>
        protected override bool IsApplicable(SqlSingleNameExpr node, T12ToSnowReplacerContext context)
        {
            // Matching follows the dictionary's OrdinalIgnoreCase comparer, so "session" also
            // matches.
            return values.ContainsKey(node.Name.Text);
        }

        /// <inheritdoc/>
        protected override SqlFunctionExpr NewNode(SqlSingleNameExpr node, T12ToSnowReplacerContext ctx)
        {
            // Example: SESSION becomes a function expression named CURRENT_SESSION with a null
            // argument list.
            var result = SqlEmit.Instance.FunctionExpr(
                SqlEmit.Instance.SingleNameExpr((SqlIdent)values[node.Name.Text]),
                null);

            // PROFILE is the only key that is flagged, since it shares CURRENT_ROLE as its target
            // with the CURRENT_ROLE key.
            if (IsProfileKeyword(node))
            {
                EwiProcessor.AddEwiDecoration(result, ctx, Issues.IssueName.BuiltInFunctionPseudoColumnProfileReplacement);
            }

            return result;
        }

        private bool IsProfileKeyword(SqlSingleNameExpr node)
        {
            var keyword = node.GetName(NameFormat.NameOnly);
            // The comparison ignores case, matching the table's comparer, so "profile" is flagged
            // as well.
            return string.Equals(ProfileKeyword, keyword, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Supported values
        /// </summary>
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "ACCOUNT", "CURRENT_ACCOUNT" }, { "SESSION", "CURRENT_SESSION" }, { "CURRENT_ROLE", "CURRENT_ROLE" },{ "DATABASE", "CURRENT_DATABASE" },{ ProfileKeyword, "CURRENT_ROLE" } };
             
    }
}
