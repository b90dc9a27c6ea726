using System.Collections.Generic;

namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// Node type names in this set count as supported by the assessment without any translation
    /// rule, matched by exact runtime class name.
    /// </summary>
    public class NzFunctionalEquivalentNodes
    {
        /// <summary>
        /// Functional equivalences rules between source language and ANSI SQL.
        /// Total Number of Rules: 2
        /// </summary>
        public static ISet<string> NzToSql = new HashSet<string>()
        {
            "NzStat",
            "SqlUserDefinedType",
        };
    }

    /// <summary>
    /// Script-level node names counted as supported; matching is on the exact class name, so
    /// renaming a node class silently drops it.
    /// </summary>
    public class NzsFunctionalEquivalentNodes
    {
        /// <summary>
        /// Functional equivalences rules between source language and ANSI SQL.
        /// Total Number of Rules: 3
        /// </summary>
        public static ISet<string> NzsToSql = new HashSet<string>()
        {
            "NzsEmptyStat",
            "NzsStatWithTermination",
            "NzsUnit"
        };
    }
}
