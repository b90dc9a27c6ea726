using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;

namespace Miberia.Snow.Common.InlineProcedures;

/// <summary>
/// Resolves the conversion-time fallback of <see cref="IInlineProcedureDialectFallback"/>
/// by declaring <see cref="InlineProcedureIneligibilityReason.UnsupportedProcedureConversion"/>,
/// which deselects the inline path and keeps the standard procedure. When the
/// hybrid table conversion mode is off, no decision is returned.
/// </summary>
[Export(typeof(IInlineProcedureDialectFallback))]
public class InlineProcedureDialectFallback : IInlineProcedureDialectFallback
{
    private readonly IMigrationDataService migrationDataService;

    [ImportingConstructor]
    public InlineProcedureDialectFallback(IMigrationDataService migrationDataService)
    {
        this.migrationDataService = migrationDataService;
    }

    /// <inheritdoc/>
    public InlineProcedureEligibility? BuildUnsupportedProcedureConversionFallback()
    {
        // Off mode: the hook stays silent.
        if (this.migrationDataService.HybridTableConversionMode == HybridTableConversionMode.Standard)
        {
            return null;
        }

        // The result always carries exactly this one reason, so the procedure is never
        // inline-eligible.
        var accumulator = new InlineProcedureEligibilityAccumulator();
        accumulator.AddReason(InlineProcedureIneligibilityReason.UnsupportedProcedureConversion);
        return accumulator.Build();
    }
}
