using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraPlProceduralBodyPreProcess : BaseSearchAstDelegate<OraPlProceduralSourceBody, OraPreprocessContext>
    {
        protected override void BeforeChildren(OraPlProceduralSourceBody node, OraPreprocessContext ctx)
        {
            // We store here its value to know later when we are exiting from the procedure body
            if (ctx.CurrentProceduralSourceBodyNode == null)
            {
                ctx.CurrentProceduralSourceBodyNode = node;
            }

            base.BeforeChildren(node, ctx);
        }

        protected override void AfterChildren(OraPlProceduralSourceBody node, OraPreprocessContext ctx)
        {
            // Erase the value if we are exiting from the procedure body
            if (ctx.CurrentProceduralSourceBodyNode == node)
            {
                ctx.CurrentProceduralSourceBodyNode = null;
            }

            base.AfterChildren(node, ctx);
        }
    }
}
