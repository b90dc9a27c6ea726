/*
 * Does for qualified name expressions what the SqlName replacer does for names. When the simple
 * qualified text holds a deployment placeholder, the whole expression becomes a single-name
 * expression over MarkAndConvert's result. The result type is the wider SqlExpr, so the
 * replacement need not be a qualified name expression.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSDeploymentPlaceholderQualifiedNameExprReplacer : SingleReplaceAstDelegate<SqlQualifiedNameExpr, SqlExpr, RSToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

        protected override bool IsApplicable(SqlQualifiedNameExpr node, RSToSnowContext context) =>
            RSDeploymentPlaceholderRewrite.ContainsPlaceholder(node.GetName(NameFormat.SimpleQualified));

        protected override SqlExpr NewNode(SqlQualifiedNameExpr node, RSToSnowContext context)
        {
            var originalName = node.GetName(NameFormat.SimpleQualified);
            return Sql.SingleNameExpr(RSDeploymentPlaceholderRewrite.MarkAndConvert(originalName, context));
        }
    }
}
