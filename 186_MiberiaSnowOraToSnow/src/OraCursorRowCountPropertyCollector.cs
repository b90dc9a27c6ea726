/*
 * Counts named cursor numeric attribute nodes under the row-count key; this class adds no filter
 * of its own.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraCursorRowCountPropertyCollector : OraBaseAssessmentCollector<OraPlNamedCursorPercentNumeric>
{
    protected override string Key => "CursorRowCountUsage";
}
