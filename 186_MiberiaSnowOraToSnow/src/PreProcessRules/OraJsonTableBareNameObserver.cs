/*
 * Forwards each single-name expression it visits to ObserveBareName, which adds the name to the
 * JSON_TABLE buffer of the currently open select; its priority of -10 matches the other JSON_TABLE
 * observers.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraJsonTableBareNameObserver :
        BaseSearchAstDelegate<SqlSingleNameExpr, OraPreprocessContext>
    {
        public override PriorityLevel SCPriority => (PriorityLevel)(-10);

        protected override void Visit(SqlSingleNameExpr node, OraPreprocessContext ctx)
        {
            OraJsonTableCorrelatedPreProcess.ObserveBareName(node, ctx);
        }
    }
}
