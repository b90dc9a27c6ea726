/*
 * Type names that GPAssessmentConfig.IsNodeSupported counts as supported for Greenplum sources.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment
{
    public class GPFunctionalEquivalentNodes
    {
        /// <summary>
        /// Holds simple names from nameof, matched against a node's runtime type name.
        /// </summary>
        public static ISet<string> GPToSql = new HashSet<string>()
        {
            nameof(Miberia.GP.Sql.Ast.GPAlterExternalTable),
            nameof(Miberia.GP.Sql.Ast.GPStat),
            nameof(Miberia.AnsiSql.AST.SqlUserDefinedType)
        };
    }
}
