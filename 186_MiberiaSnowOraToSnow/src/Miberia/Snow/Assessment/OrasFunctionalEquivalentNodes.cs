namespace Miberia.Snow.Assessment;

using System.Collections.Generic;

/// <summary>
/// Node type names from the Oras grammar treated as having a direct SQL equivalent. Matching is
/// exact, ordinal and case-sensitive.
/// </summary>
public class OrasFunctionalEquivalentNodes
{
    // Oracle SQL nodes that maps to a SQL node type
    public static ISet<string> OrasToSql = new HashSet<string>
    {
        "OrasEmptyStat",
        "OrasStatWithTermination",
        "OrasUnit",
        "SfsStatWithTermination",
        "SfRoutineBody",
        "SfDoubleDollarSignBody",
    };
}
