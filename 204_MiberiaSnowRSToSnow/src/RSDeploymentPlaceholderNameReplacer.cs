/*
 * Replaces any SqlName whose simple qualified text contains a deployment placeholder with one
 * simple name. MarkAndConvert builds that name from the whole qualified text, so a multi-part name
 * becomes a single name node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSDeploymentPlaceholderNameReplacer : SingleReplaceAstDelegate<SqlName, SqlName, RSToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

        protected override bool IsApplicable(SqlName node, RSToSnowContext context) =>
            RSDeploymentPlaceholderRewrite.ContainsPlaceholder(node.GetName(NameFormat.SimpleQualified));

        protected override SqlName NewNode(SqlName node, RSToSnowContext context)
        {
            var originalName = node.GetName(NameFormat.SimpleQualified);
            return Sql.SimpleName(RSDeploymentPlaceholderRewrite.MarkAndConvert(originalName, context));
        }
    }
}
