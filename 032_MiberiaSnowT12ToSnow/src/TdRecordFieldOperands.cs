/*
 * Bit flags: Left and Right combine to 3, and None is 0.
 */
using System;

namespace Miberia.Snow.T12ToSnow;

[Flags]
public enum TdRecordFieldOperands
{
    None = 0,
    Left = 1,
    Right = 2,
}
