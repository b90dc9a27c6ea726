using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Converts the values a key column holds into a value that matches none of them.
/// </summary>
public interface IMissSynthesizer
{
    public IPreparedMiss Prepare(IReadOnlyList<object?> columnValues);

    /// <summary>
    /// Prepares a miss for <paramref name="columnValues"/> and draws one value from it, or reports that none could be found.
    /// </summary>
    public bool TrySynthesize(IReadOnlyList<object?> columnValues, Random rng, out object? miss, NumericKeyDomain? domain = null)
    {
        miss = null;
        // A null from Prepare is reported as no miss, and in that case miss stays null.
        var prepared = Prepare(columnValues);
        return prepared is not null && prepared.TrySynthesize(rng, out miss, domain);
    }

}
