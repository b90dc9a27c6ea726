/*
 * Counts cursor definitions that declare parameters, judged only by whether the cursor name's
 * parameter part has a value.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraParametrizedCursorDefinitionCollector : OraBaseAssessmentCollector<OraPlCursorDefinition>
{
    protected override string Key => "ParametrizedCursors";

    protected override bool IsApplicable(OraPlCursorDefinition node, OraPreConversionAssessmentContext ctx)
        => node.CursorNameParameters.CursorParameters.HasValue;
}
