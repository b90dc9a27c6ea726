/*
 * Adds one Db2 entry to the base single access function mapper, mapping USER to CURRENT_USER.
 */
namespace Miberia.Snow.Db2ToSnow.Utils
{
    using Miberia.Snow.Common;
    using System.Collections.Generic;

    /// <summary>
    /// Db2 Single access function mapper
    /// </summary>
    public class Db2SingleAccessFunctionMapper : SqlSingleAccessFunctionMapper
    {
        protected override void AddFunctions(IDictionary<string, string> functions)
        {
            functions.Add("USER", "CURRENT_USER");
        }
    }
}
