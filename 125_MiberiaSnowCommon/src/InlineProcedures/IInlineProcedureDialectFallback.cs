/*
 * Gives a dialect's eligibility result for procedures whose conversion is unsupported.
 */
namespace Miberia.Snow.Common.InlineProcedures;

public interface IInlineProcedureDialectFallback
{
    InlineProcedureEligibility BuildUnsupportedProcedureConversionFallback();
}
