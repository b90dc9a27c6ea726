using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

public class SparkFunctionalEquivalentNodes
{
    /// <summary>
    /// Node type names, matched by exact class-name string, that the assessment counts as supported
    /// for Spark without any rewrite.
    /// </summary>
    public static ISet<string> SparkToSql = new HashSet<string>()
    {
        "SparkTableContentsSourceOption",
        "SparkInsertIntoBody",
        // DELETE FROM t [WHERE ...] reads in Snowflake as written (the ANSI SqlDeleteStatement it derives
        // from is listed); its trailing concat is a node of its own, judged by itself.
        "SparkDeleteStatement"
    };

    public SparkFunctionalEquivalentNodes()
    {
    }
}

public class SparksFunctionalEquivalentNodes
{
    /// <summary>
    /// Second set checked alongside SparkToSql; a name listed in either set counts as supported.
    /// </summary>
    public static ISet<string> SparksToSql = new HashSet<string>()
    {
        "SparksEmptyStat",
        "SparksStatWithTermination",
        "SparkTableContentsSourceOption",
        "SparksUnit"
    };

    public SparksFunctionalEquivalentNodes()
    {
    }
}
