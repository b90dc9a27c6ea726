/*
 * Counts named cursor boolean attribute uses whose keyword kind is NotFound. The keyword kind and
 * the FoundIsOpenNotFound value are compared as integers, so their numbering must match.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraCursorNotFoundPropertyCollector : OraBaseAssessmentCollector<OraPlNamedCursorPercentBoolean>
{
    protected override string Key => "CursorNotFoundUsage";

    protected override bool IsApplicable(OraPlNamedCursorPercentBoolean node, OraPreConversionAssessmentContext ctx)
        => (int)node.Keyword.Kind == (int)FoundIsOpenNotFound.NotFound;
}
