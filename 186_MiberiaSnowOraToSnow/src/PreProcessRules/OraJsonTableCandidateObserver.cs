/*
 * Forwards each JSON_TABLE node it visits to ObserveJsonTable, which counts it in the open
 * select's buffer and may register it as the correlated candidate; priority is -10, as for the
 * other observers.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraJsonTableCandidateObserver :
        BaseSearchAstDelegate<SqlJsonTable, OraPreprocessContext>
    {
        public override PriorityLevel SCPriority => (PriorityLevel)(-10);

        protected override void Visit(SqlJsonTable node, OraPreprocessContext ctx)
        {
            OraJsonTableCorrelatedPreProcess.ObserveJsonTable(node, ctx);
        }
    }
}
