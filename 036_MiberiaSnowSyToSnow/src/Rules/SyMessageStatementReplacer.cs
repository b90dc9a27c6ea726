/*
 * Replaces each Sy message statement with an invocation of the LOG_INFO_UDP procedure obtained
 * from the context's UdfManager. The call receives the arguments that GetMessageArguments reorders
 * from the statement's expressions.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Sybase.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SyToSnow.Rules
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyMessageStatementReplacer : SyBaseMessageStatementReplacer<SqlCall>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Lower;

        protected override SqlCall NewNode(SyMessageStatement node, SyToSnowContext ctx)
        {
            var messageArguments = GetMessageArguments(node.Expressions);

            // The UdfManager also receives the context, and the call it returns becomes the
            // replacement node.
            var result = ctx.UdfManager.GetUdpInvocation(
                "LOG_INFO_UDP",
                messageArguments,
                ctx);

            return result;
        }
    }
}
