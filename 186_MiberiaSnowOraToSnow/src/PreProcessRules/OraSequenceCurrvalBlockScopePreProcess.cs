/*
 * Runs the sequence CURRVAL scope finalizer on each PL/SQL block, at the priority set by
 * SCPriority; the finalizer shared with the procedure-body rule does all the work.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraSequenceCurrvalBlockScopePreProcess :
        BaseSearchAstDelegate<OraPlSqlBlock, OraPreprocessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override void Visit(OraPlSqlBlock node, OraPreprocessContext ctx)
        {
            OraSequenceCurrvalScopeFinalizer.Finalize(node, ctx);
        }
    }
}
