/*
 * Rewrites a function call whose name holds an RS deployment placeholder. BeforeChildren stores
 * the placeholder name as a decoration on the node, keyed per item instance. PlaceholderName
 * returns that stored name before it looks at the node's current name. IsApplicable and NewNode
 * both go through PlaceholderName, so a call qualifies if either name holds a placeholder. NewNode
 * swaps the callee name for the single identifier that MarkAndConvert returns.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Rewrite a RS deployment placeholder that the host parsed as a function name, e.g.
    /// <c>%SVR%.dbo.RsGetTableMetaData()</c>.
    /// </summary>
    /// <remarks>
    /// BeforeChildren records the original placeholder name, so that passes which alter the name
    /// later cannot hide the placeholder from this replacer.
    /// </remarks>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSDeploymentPlaceholderFunctionExprReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
    {
        /// <summary>
        /// Decoration key shared by BeforeChildren and PlaceholderName; both must use the same key,
        /// or the stored name is never found.
        /// </summary>
        private const long OriginalFunctionNameKey = 639269740772327936;

        public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

        protected override void BeforeChildren(SqlFunctionExpr node, RSToSnowContext context)
        {
            var functionName = node.GetNodeName();
            if (RSDeploymentPlaceholderRewrite.ContainsPlaceholder(functionName))
            {
                DecorationUtils.SetDecoration(node, context.ItemInstance, OriginalFunctionNameKey, functionName);
            }
        }

        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
        {
            return PlaceholderName(node, context) != null;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext context)
        {
            var functionName = PlaceholderName(node, context);
            // Guard for a call that did not pass through IsApplicable; the node is then returned
            // unchanged.
            if (functionName is null)
                return node;

            var functionNameExpr = Sql.SingleNameExpr(
                (SqlIdent)RSDeploymentPlaceholderRewrite.MarkAndConvert(functionName, context));
            return node.Copy(functionNameExpr, null, context);
        }

        private string PlaceholderName(SqlFunctionExpr node, RSToSnowContext context)
        {
            var decoratedName = DecorationUtils.GetDecoration<string>(node, context.ItemInstance, OriginalFunctionNameKey, null);
            // A missing or empty decoration falls through to the current name, so a node not seen
            // by BeforeChildren can still qualify.
            if (!string.IsNullOrEmpty(decoratedName))
                return decoratedName;

            var functionName = node.GetNodeName();
            if (RSDeploymentPlaceholderRewrite.ContainsPlaceholder(functionName))
            {
                return functionName;
            }

            return null;
        }
    }
}
