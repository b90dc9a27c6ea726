/*
 * Object state that exposes branches and obligations, plus a listing of obligations paired with
 * obligation drops.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.State;

internal interface ITestbedBranchSource : ITestbedObjectState
{
    IReadOnlyList<ProcedureBranchState> Branches { get; }

    IReadOnlyList<ObligationKey> Obligations { get; }

    (IReadOnlyList<ObligationKey> Listing, IReadOnlyList<ObligationDrop> Drops) ListingObligations();
}
