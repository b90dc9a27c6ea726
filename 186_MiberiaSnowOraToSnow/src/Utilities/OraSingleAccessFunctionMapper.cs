/*
 * Adjusts a map of single-access function names for Oracle, adding two renames and dropping one
 * entry.
 */
using System.Collections.Generic;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Utilities;

public class OraSingleAccessFunctionMapper : SqlSingleAccessFunctionMapper
{
    protected override void AddFunctions(IDictionary<string, string> functions)
    {
        functions.Add("SYSTIMESTAMP", "CURRENT_TIMESTAMP");
        functions.Add("USER", "CURRENT_USER");
    }

    protected override void RemoveFunctions(IDictionary<string, string> functions)
    {
        // Remove on an absent key returns false without throwing.
        functions.Remove("CURRENT_DATE");
    }
}
