/*
 * Narrows the inherited single-access function table by removing its CURRENT_TIMESTAMP entry.
 */
using System.Collections.Generic;
using Miberia.Snow.Common;

namespace Miberia.Snow.VtToSnow.Utils
{
    public class VtSingleAccessFunctionMapper : SqlSingleAccessFunctionMapper
    {
        protected override void RemoveFunctions(IDictionary<string, string> functions)
        {
            functions.Remove("CURRENT_TIMESTAMP");
        }
    }
}
