/*
 * A second set of node type names, checked by VtAssessmentConfig.IsNodeSupported after VtToSql and
 * before the base check.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment
{
    public class VtsFunctionalEquivalentNodes
    {
        public static ISet<string> VtsToSql = new HashSet<string>(){
            "VtsEmptyStat",
            "VtsStatWithTermination",
            "VtsUnit",
            "VtAsSubqueryClause"
        };
    }
}
