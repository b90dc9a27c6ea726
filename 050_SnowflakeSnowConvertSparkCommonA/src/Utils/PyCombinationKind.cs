/*
 * Combinable flags; values are powers of two, so Concatenation|FormatInterpolation is 5.
 */
using System;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

[Flags]
public enum PyCombinationKind
{
    None = 0,
    Concatenation = 1,
    Juxtaposition = 2,
    FormatInterpolation = 4,
    FStringInterpolation = 8
}
