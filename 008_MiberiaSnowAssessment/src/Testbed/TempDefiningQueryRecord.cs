using System.Collections.Generic;

using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Assessment.Testbed
{
    /// <summary>
    /// A temp table whose defining statement is a filtered single-source SELECT
    /// (INSERT ... SELECT or CREATE TABLE ... AS SELECT with a WHERE clause): exactly
    /// the rows of <see cref="BaseTable"/> satisfying <see cref="Filter"/> exist in
    /// the temp. <see cref="FilterColumns"/> are the free columns the filter uses,
    /// resolved against <see cref="BaseTable"/> so carried rows can be tested.
    /// </summary>
    public sealed record TempDefiningQueryRecord(
        string TempTable,
        string BaseTable,
        PredicateNode Filter,
        IReadOnlyList<ResolvedColumnRef> FilterColumns);
}
