namespace Miberia.Snow.Assessment
{
    public class DrFunctionalEquivalentNodes
    {
        public DrFunctionalEquivalentNodes()
        {
        }

        /// <summary>
        /// Node type names compared against the runtime class name, so a renamed AST class silently
        /// stops matching here.
        /// </summary>
        public static ISet<string> DrToSql = new HashSet<string>
        {            
            "SqlFromValues",
            "SqlEmptyGroupingSet",
            // The Cal script nodes that hold the statements (as Hive's HvsFunctionalEquivalentNodes lists its own).
            "CalsUnit",
            "CalsStatWithTermination",
            "CalsEmptyStat"
        };
    }
}
