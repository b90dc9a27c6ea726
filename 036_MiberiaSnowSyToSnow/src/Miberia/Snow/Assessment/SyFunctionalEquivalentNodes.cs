namespace Miberia.Snow.Assessment
{
    using System.Collections.Generic;

/// <summary>
/// Gets the list of AST node types that should support the equivalent of Sybase Stat in SQL.
/// </summary>
    public class SyFunctionalEquivalentNodes
    {
        // List of SyStat nodes that are considered functionally equivalent to their SQL counterparts and should be supported even if not explicitly handled in the translation rules
        public static ISet<string> SyToSql = new HashSet<string>
        {
            "SyStat",
            "SyKeyJoin",
            "TSqlEmptyStat",
            "TSqlEnableDisableTrigger"
        };
    }
}
