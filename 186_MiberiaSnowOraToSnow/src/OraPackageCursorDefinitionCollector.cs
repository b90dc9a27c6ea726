/*
 * Counts cursor definitions declared at package level: the context must report a package and
 * neither a procedure nor a function.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraPackageCursorDefinitionCollector : OraBaseAssessmentCollector<OraPlCursorDefinition>
{
    protected override string Key => "PackageCursors";

    protected override bool IsApplicable(OraPlCursorDefinition node, OraPreConversionAssessmentContext ctx)
        => ctx.IsPackage && !ctx.IsProcedure && !ctx.IsFunction;
}
