/*
 * Maps SSIS expression function names to Snowflake function names, matched without regard to
 * letter case.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

public static class SsisFunctionRenamings
{
    /// <summary>
    /// The map is built once at type load, and the frozen copy keeps the case-insensitive comparer,
    /// so getdate also finds CURRENT_TIMESTAMP.
    /// </summary>
    public static readonly FrozenDictionary<string, string> RenamingMap =
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "INSTR", "REGEXP_INSTR" },
            { "GETDATE", "CURRENT_TIMESTAMP" },
            { "CEILING", "CEIL" },
            { "GETUTCDATE", "SYSDATE" },
            { "REPLACENULL", "COALESCE" }
        }.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
}
