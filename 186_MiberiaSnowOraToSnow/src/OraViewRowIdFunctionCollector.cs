/*
 * Uses the shared single-name expression collector for the bare name ROWID in views, under
 * "RowIdFunctionInViews", supplying only the key and name.
 */
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraViewRowIdFunctionCollector : OraViewSqlSingleNameExprCollector
    {
        protected override string Key => "RowIdFunctionInViews";

        protected override string SingleNameExprName => "ROWID";
    }
}
