/*
 * At each procedure declare-section body, hands the routine to OraCursorIsOpenScopeFinalizer,
 * which turns the %ISOPEN usage accumulated there into flag decorations.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraCursorIsOpenProcedureScopePreProcess : BaseSearchAstDelegate<OraPlProcedureDeclareSectionBody, OraPreprocessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override void Visit(OraPlProcedureDeclareSectionBody node, OraPreprocessContext ctx)
        {
            OraCursorIsOpenScopeFinalizer.Finalize(node, ctx);
        }
    }
}
