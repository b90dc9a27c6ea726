using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2WithRowMovementReplacer : SingleReplaceAstDelegate<
        Db2WithRowMovement,
        Db2WithRowMovement,
        Db2ToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override void EnterNode(Db2WithRowMovement node, Db2ToSnowContext ctx)
        {
            // Set to skip children in order to prevent the 'IKeyword' of the base type from being replaced
            // it causes a conflct with the issue 'DB2_009_DIFFERENTSEMANTICS_WITHROWMOVEMENT'
            ctx.Visitor.SkipChildren();
        }

        // While is trying to differenciate NO and Yes values, is not handling the case when all three
        // options are missing, so instead of using the OfTypeXXX functions, we are focusing on the keyword 'NO'
        protected override bool IsApplicable(Db2WithRowMovement node, Db2ToSnowContext context)
        {
            // Any form other than an explicit NO gets the different-semantics issue, including the
            // case where no option is present at all.
            return !node.No.HasValue;
        }

        protected override Db2WithRowMovement NewNode(Db2WithRowMovement node, Db2ToSnowContext ctx)
        {
            Db2WithRowMovement result = node;
            // The node is kept as is and the issue is placed in front of it.
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.DB2_009_DIFFERENTSEMANTICS_WITHROWMOVEMENT, CommentPos.Front, string.Empty);
            return result;
        }
    }
}
