/*
 * Counts CREATE ERROR TABLE statements under "TableForErrorLogging", skipping nodes that are
 * marked IsError.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdDeletedErrorTableCountCollector : TdBaseAssessmentCollector<TdCreateErrorTable>
    {
        protected override string Key => "TableForErrorLogging";

        protected override bool IsApplicable(TdCreateErrorTable node, TdPreConversionAssessmentContext ctx)
        {
            // base.IsApplicable is not called, so IsError is the only condition applied here.
            return !node.IsError;
        }
    }
}
