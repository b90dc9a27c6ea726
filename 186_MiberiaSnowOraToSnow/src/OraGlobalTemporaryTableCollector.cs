/*
 * Keeps the temporary-scope clauses that IsGlobalTemporary reports as global, for the
 * GlobalTemporaryTables key; other temporary scopes are ignored by this collector.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraGlobalTemporaryTableCollector : OraBaseAssessmentCollector<SqlTemporaryScope>
    {
        protected override string Key => "GlobalTemporaryTables";

        protected override bool IsApplicable(SqlTemporaryScope node, OraPreConversionAssessmentContext ctx)
            => node.IsGlobalTemporary();
    }
}
