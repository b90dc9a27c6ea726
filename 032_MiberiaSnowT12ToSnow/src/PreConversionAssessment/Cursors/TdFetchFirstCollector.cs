/*
 * Registers an assessment collector for FETCH statements whose orientation is FIRST, reported
 * under "FetchFirstOccurences".
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.PreConversionAssessment;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql.Parser;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.PreConversionAssessment.Cursors
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdFetchFirstCollector : TdBaseAssessmentCollector<SqlFetchStatement>
    {
        protected override string Key => "FetchFirstOccurences";

        protected override bool IsApplicable(SqlFetchStatement node, TdPreConversionAssessmentContext ctx)
        {
            // Each step of the pattern chain must hold: OrientationFrom has a value, its
            // Orientation has a value, and that value is SqlFetchFirst. A FETCH with no
            // orientation clause fails the first step and is not collected.
            return node.OrientationFrom is { HasValue: true } orientationFrom
                   && orientationFrom.Value.Orientation is { HasValue: true } orientation
                   && orientation.Value is SqlFetchFirst;
        }
    }
}
