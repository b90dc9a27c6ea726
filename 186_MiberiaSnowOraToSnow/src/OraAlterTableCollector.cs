/*
 * Sets the shared context's IsTable flag while the children of an ALTER TABLE node are visited, so
 * delegates running inside that subtree can tell they are within a table statement.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraAlterTableCollector : Miberia.Snow.Common.BaseSearchAstDelegate<OraAlterTableStatement, OraPreConversionAssessmentContext>
    {
        override protected void BeforeChildren(OraAlterTableStatement node, OraPreConversionAssessmentContext ctx)
        {
            ctx.IsTable = true;
            base.BeforeChildren(node, ctx);
        }

        override protected void AfterChildren(OraAlterTableStatement node, OraPreConversionAssessmentContext ctx)
        {
            // The flag is reset once the subtree is done, so statements visited later are not seen
            // as inside a table.
            ctx.IsTable = false;
            base.AfterChildren(node, ctx);
        }
    }
}
