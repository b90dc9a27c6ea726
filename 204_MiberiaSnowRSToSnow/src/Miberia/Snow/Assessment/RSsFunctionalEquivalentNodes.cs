using System.Collections.Generic;
using Miberia.Pg.SymbolTable;

namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// A list of names of functionally equivalent non-common nodes between Redshift and Snowflake
    /// </summary>
   public class RSsFunctionalEquivalentNodes
    {

        public RSsFunctionalEquivalentNodes(){}

        /// <summary>
        /// Matched by exact short type name in RSAssessmentConfig.IsNodeSupported, like the common
        /// list.
        /// </summary>
        public static ISet<string> RSsToSql = new HashSet<string>() {
            "RSsEmtpyStat",
            "RSsStatWithTermination",
            "RSsUnit",
        };
    }
}
