/*
 * Adds T-SQL entries to the base mapper's function table, mapping both session-identity functions
 * to CURRENT_USER.
 */
using System.Collections.Generic;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    public class TSqlSingleAccessFunctionMapper : SqlSingleAccessFunctionMapper
    {
        protected override void AddFunctions(IDictionary<string, string> functions)
        {
            // Add throws if either key is already present.
            functions.Add("SYSTEM_USER", "CURRENT_USER");
            functions.Add("SESSION_USER", "CURRENT_USER");
        }
    }
}
