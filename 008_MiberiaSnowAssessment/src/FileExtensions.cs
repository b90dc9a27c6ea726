/*
 * Bit flags for source file kinds. Each member after None owns one distinct bit, from 2 up to
 * 1024, so kinds combine with bitwise OR.
 */
using System;

namespace Miberia.Snow.Assessment;

[Flags]
public enum FileExtensions
{
    None      = 0,
    Sql       = 1 << 1,
    BTEQ      = 1 << 2,
    FastLoad  = 1 << 3,
    MultiLoad = 1 << 4,
    TPT       = 1 << 5,
    TPump     = 1 << 6,
    Hql       = 1 << 7,
    ScriptSQL = 1 << 8,
    IgnoreExtension = 1 << 9,
    Unsupported = 1 << 10
}
