/*
 * Counts cursor definitions while the context reports a nested cursor expression; only that
 * context flag is checked, never the definition itself.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraNestedCursorDefinitionCollector : OraBaseAssessmentCollector<OraPlCursorDefinition>
{
    protected override string Key => "NestedCursors";

    protected override bool IsApplicable(OraPlCursorDefinition node, OraPreConversionAssessmentContext ctx)
        => ctx.HasNestedCursorExpression;
}
