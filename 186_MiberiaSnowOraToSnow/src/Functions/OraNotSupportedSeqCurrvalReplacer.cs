/*
 * Adds an unsupported sequence-reference issue, at low priority, to CURRVAL references that have
 * no capture variable recorded for the current item. NEXTVAL references and CURRVAL references
 * with a capture variable are skipped. The node is returned unchanged.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraNotSupportedSeqCurrvalReplacer : OraSingleReplaceAstDelegate<OraSeqCurrvalNextvalExpr,
        OraSeqCurrvalNextvalExpr, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool IsApplicable(OraSeqCurrvalNextvalExpr node, OraToSnowContext context)
        {
            // Both conditions must hold; a recorded capture variable excludes the node.
            return node.Keyword.Kind.Equals(OraKeywords.CURRVAL) &&
                node.GetSequenceCurrvalCaptureVariable(context.ItemInstance) is null;
        }

        protected override OraSeqCurrvalNextvalExpr NewNode(OraSeqCurrvalNextvalExpr node, OraToSnowContext ctx)
        {
            var replaceNode = node;
            // The issue takes an empty argument list.
            EwiProcessor.AddEwiDecoration(replaceNode, ctx, IssueName.UnsupportedSeqCurRef, args: Array.Empty<string>());
            return replaceNode;
        }
    }
}
