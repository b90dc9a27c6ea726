/*
 * Adds the SCpLOCALS_DECLARATION issue to each PL/SQL declaration node at high priority in the
 * Ora->Snow pipeline and returns the same node. It also clears the visitor's skip flag on entry,
 * so the declaration's children are still traversed.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPlDeclarationReplacer : OraSingleReplaceAstDelegate<OraPlSqlDeclaration, OraPlSqlDeclaration, OraToSnowContext>
    {
        public override PriorityLevel SCPriority { get { return PriorityLevel.High; } }

        protected override void EnterNode(OraPlSqlDeclaration node, OraToSnowContext ctx)
        {
            // This call runs before the base entry logic, so any earlier request to skip children
            // is reset for this node.
            ctx.Visitor.SkipChildren(false);
            base.EnterNode(node, ctx);
        }

        protected override OraPlSqlDeclaration NewNode(OraPlSqlDeclaration node, OraToSnowContext ctx)
        {
            OraPlSqlDeclaration result = node;
            base.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SCpLOCALS_DECLARATION);

            return result;
        }
    }
}
