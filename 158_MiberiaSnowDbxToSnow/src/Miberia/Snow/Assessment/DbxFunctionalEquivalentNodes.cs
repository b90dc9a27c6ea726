/*
 * Name sets that DbxAssessmentConfig.IsNodeSupported checks to accept a node as supported. The
 * first set is empty, so only the three script node names in the second count here.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment
{
    public class DbxFunctionalEquivalentNodes
    {
        public static ISet<string> DbxToSql = new HashSet<string>
        {
        };
    }

    public class DbxsFunctionalEquivalentNodes
    {
        public static ISet<string> DbxsToSql = new HashSet<string>
        {
            nameof(Databricks.Script.Ast.DbxsEmptyStat),
            nameof(Databricks.Script.Ast.DbxsStatWithTermination),
            nameof(Databricks.Script.Ast.DbxsUnit),
        };
    }
}
