/*
 * Delegates unsupported Oracle expressions to an imported NotSupportedTypeExpressionManager. The
 * manager decides both whether a node applies and what replaces it. Replacement goes through the
 * ReplaceNode override, which returns the manager's success flag and its output node, rather than
 * through NewNode. Candidate nodes are first narrowed by the selection keys.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Constants;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// <para>Replaces expressions that are not supported in Snowflake SQL, based on the type.</para>
    /// <para>Supported node types and the corresponding containers:
    /// <br/> OraPlNamedCursorPercentNumeric
    /// <br/> OraPlSqlPercentNumeric
    /// <br/> OraPlConditionalPredicate
    /// </para>
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSNotSupportedExprReplacer : OraToSSSingleReplaceAstDelegate<SqlExpr, SqlExpr, OraToSnowContext>
    {
        /// <summary>
        /// Set once by the MEF importing constructor and used for both the applicability test and
        /// the replacement.
        /// </summary>
        private readonly NotSupportedTypeExpressionManager NotSupportedTypeManager;

        [ImportingConstructor]
        public OraToSSNotSupportedExprReplacer([Import(AllowDefault = true)] NotSupportedTypeExpressionManager notSupportedTypeManager)
        {
            NotSupportedTypeManager = notSupportedTypeManager;
        }

        protected override object[] GetSelectionKeys() => Unsupported;

        protected override bool CustomIsApplicable(SqlExpr node, OraToSnowContext context)
            => NotSupportedTypeManager.IsApplicable(node, context);

        protected override bool ReplaceNode(SqlExpr node, OraToSnowContext ctx, out SqlExpr? result)
            => NotSupportedTypeManager.Replace(node, ctx, out result);

        /// <summary>
        /// Besides the three node type names listed in the summary, the keys include the words NEXT
        /// and PRIOR.
        /// </summary>
        static readonly object[] Unsupported = [
            "OraPlNamedCursorPercentNumeric",
            "OraPlSqlPercentNumeric",
            "OraPlConditionalPredicate",
            "NEXT",
            "PRIOR"
        ];
    }
}
