/*
 * Inlining verdicts from Eligible, the zero default, through
 * NotTranslatableToSnowflakeSqlProcedure.
 */
namespace Miberia.Snow.Common.InlineProcedures;

public enum InlineProcedureVerdict
{
    Eligible = 0,
    EligibleWithUnresolvedHybridAssumption = 1,
    Ineligible = 2,
    NotTranslatableToSnowflakeSqlProcedure = 3,
}
