/*
 * Computes boundary values for an operator and its values, given an optional column type.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Init;

internal interface IBranchBoundaryCalculator
{
    IReadOnlyList<string> Compute(string @operator, IReadOnlyList<string> values, BoundaryColumnType? columnType);
}
