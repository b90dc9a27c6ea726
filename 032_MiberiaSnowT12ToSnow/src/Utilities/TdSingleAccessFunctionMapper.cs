/*
 * Supplies the base mapper with its table of function names and their replacements, filled through
 * the AddFunctions override.
 */
using Miberia.Snow.Common;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow.Utilities
{
    public class TdSingleAccessFunctionMapper : SqlSingleAccessFunctionMapper
    {
        protected override void AddFunctions(IDictionary<string, string> functions)
        {
            functions.Add("DATE", "CURRENT_DATE");
            functions.Add("CURRENT_USER", "CURRENT_USER");
            functions.Add("USER", "CURRENT_USER");
            functions.Add("TEMPORAL_TIMESTAMP", "CURRENT_TIMESTAMP");
        }
    }
}
