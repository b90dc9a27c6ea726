/*
 * Counts temporary-scope nodes that are global temporary, reporting them under
 * "GlobalTemporaryOption".
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdGlobalTemporaryTableCollector : TdBaseTableElementCollector<SqlTemporaryScope>
    {
        protected override string Key => "GlobalTemporaryOption";

        protected override bool IsApplicable(SqlTemporaryScope node, TdPreConversionAssessmentContext ctx)
        {
            // The scope's own test decides alone; base.IsApplicable is not called.
            return node.IsGlobalTemporary();
        }
    }
}
