/*
 * Bit flags, one bit per kind, so kinds combine: AnsiReserved | SnowflakeReserved is 3.
 */
using System;

namespace Miberia.Snow.Common;

[Flags]
public enum ReservedKeywordKind
{
    None = 0,
    AnsiReserved = 1,
    SnowflakeReserved = 2,
    ReservedShowCommand = 4,
    ReservedColumnReference = 8,
    ReservedColumnName = 16,
    ReservedTableNameAlias = 32,
    ReservedFunctionName = 64,
}
