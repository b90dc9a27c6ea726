/*
 * Runs the same sequence CURRVAL scope finalizer as the block rule, but on each procedure
 * declare-section body, so both block and procedure scopes are finalized.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraSequenceCurrvalProcedureScopePreProcess :
        BaseSearchAstDelegate<OraPlProcedureDeclareSectionBody, OraPreprocessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override void Visit(OraPlProcedureDeclareSectionBody node, OraPreprocessContext ctx)
        {
            OraSequenceCurrvalScopeFinalizer.Finalize(node, ctx);
        }
    }
}
