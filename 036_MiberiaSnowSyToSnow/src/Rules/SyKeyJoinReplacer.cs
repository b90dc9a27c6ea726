/*
 * Rewrites KEY joins. When the join has an ON condition, the Sy join type is dropped so a plain
 * join remains. Otherwise the join is left as it is, with an issue comment after its type.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Sybase.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SyToSnow.Rules
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyKeyJoinReplacer : SingleReplaceAstDelegate<SqlNaturalQualifiedJoin, SqlNaturalQualifiedJoin, SyToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Lower;

        protected override bool IsApplicable(SqlNaturalQualifiedJoin node, SyToSnowContext context)
            => node.Type.Value is SyKeyJoin;

        protected override SqlNaturalQualifiedJoin NewNode(SqlNaturalQualifiedJoin node,SyToSnowContext ctx)
        {
            // Any specification other than an ON condition is flagged rather than rewritten.
            if (node.Specification.Value is not SqlOnCondition)
            {
                base.EwiProcessor.AddEwiDecoration(node.Type.Value, ctx, IssueName.KeyJoin, CommentPos.After);
                return node;
            }
            // Passing an empty option clears the KEY join type, while Copy keeps the other parts
            // of the node.
            return node.Copy(type: Option<SqlJoinType>.Empty, trackerTokenSource: ctx);
        }
 
    }
}
