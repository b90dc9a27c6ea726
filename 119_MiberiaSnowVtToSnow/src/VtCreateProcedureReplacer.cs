using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.InlineProcedures;
using Miberia.Snow.Issues;

namespace Miberia.Snow.VtToSnow;

[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
public class VtCreateProcedureReplacer : VtTopLevelObjectReplaceAstDelegate<SqlCreateProcedure, SqlCreateProcedure>
{
    private readonly IInlineProcedureDialectFallback inlineProcedureDialectFallback;

    [ImportingConstructor]
    public VtCreateProcedureReplacer(
        IInlineProcedureDialectFallback inlineProcedureDialectFallback)
    {
        this.inlineProcedureDialectFallback = inlineProcedureDialectFallback;
    }

    protected override bool ReplaceTopLevel(SqlCreateProcedure node, VtToSnowContext ctx, out SqlCreateProcedure result)
    {
        // The procedure is always kept as is; at most a warning decoration is added.
        result = node;
        // A non-null fallback means the procedure cannot be converted inline; its reasons are
        // attached as an EWI.
        var inlineProcedureEligibility = inlineProcedureDialectFallback.BuildUnsupportedProcedureConversionFallback();

        if (inlineProcedureEligibility != null)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.VtUnsupportedProcedureAttribute, args: [inlineProcedureEligibility.GetReasonListText()]);
        }

        // Kept as is, the procedure is converted only when the fallback's warning marks it; else
        // it is left to the last-resort replacer, which marks it missing in the target.
        return inlineProcedureEligibility != null;
    }
}
