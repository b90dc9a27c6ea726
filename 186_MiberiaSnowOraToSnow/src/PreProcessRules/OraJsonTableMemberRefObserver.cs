/*
 * Forwards each member access expression it visits to ObserveMemberAccess, which records the owner
 * and member names in the open select's buffer for later alias checks; priority is -10, like the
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
    public class OraJsonTableMemberRefObserver :
        BaseSearchAstDelegate<SqlMemberAccessExpr, OraPreprocessContext>
    {
        public override PriorityLevel SCPriority => (PriorityLevel)(-10);

        protected override void Visit(SqlMemberAccessExpr node, OraPreprocessContext ctx)
        {
            OraJsonTableCorrelatedPreProcess.ObserveMemberAccess(node, ctx);
        }
    }
}
