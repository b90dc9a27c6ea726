/*
 * Carries one MergeTargetCteTable, the joined owner, through a qualify pass.
 */
namespace Miberia.Snow.TSqlToSnow;

public struct TSqlMergeTargetCteQualifyLocalContext
{
    public Miberia.Snow.TSqlToSnow.Utils.WithQuery.MergeTargetCteTable JoinedOwner;
}
