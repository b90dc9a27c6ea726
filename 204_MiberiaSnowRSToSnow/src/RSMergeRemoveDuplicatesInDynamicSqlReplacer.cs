/*
 * Inside dynamic SQL, a MERGE WITH REMOVE DUPLICATES node is left as it is and only gets an EWI
 * placed above it. The standalone case goes to RSMergeWithRemoveDuplicatesReplacer, which excludes
 * dynamic SQL.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSMergeRemoveDuplicatesInDynamicSqlReplacer : SingleReplaceAstDelegate<RSMergeRemoveDuplicates, RSMergeRemoveDuplicates, RSToSnowContext>
    {
        protected override bool IsApplicable(RSMergeRemoveDuplicates node, RSToSnowContext context)
        {
            // No check on the node itself: every such node qualifies whenever the context reports
            // dynamic SQL.
            return RSDynamicSql.IsDynamicSql(context);
        }

        protected override RSMergeRemoveDuplicates NewNode(RSMergeRemoveDuplicates node, RSToSnowContext ctx)
        {
            this.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.RSMergeRemoveDuplicatesEwi, CommentPos.Above, "MERGE WITH REMOVE DUPLICATES");
            return node;
        }
    }
}
