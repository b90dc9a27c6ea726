/*
 * Contract that extracts a list of string pairs, treated as edges, from coupling inputs.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Coordination;

internal interface IEdgeSource
{
    IReadOnlyList<(string, string)> Extract(CouplingInputs inputs);
}
