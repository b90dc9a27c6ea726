/*
 * Holds one public, non-readonly static HashSet of four node type names, matched with exact,
 * case-sensitive comparison.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment
{
    public class TSqlsFunctionalEquivalentNodes
    {
        #region TSqlsToSql
        public static ISet<string> TSqlsToSql = new HashSet<string>
        {
            "TSqlsBatch",
            "TSqlsUnit",
            "TSqlExecuteAsBody",
            "TSqlsEmptyStat"
        };
        #endregion
    }
}
