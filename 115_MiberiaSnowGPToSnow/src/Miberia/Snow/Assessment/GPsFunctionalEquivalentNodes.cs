/*
 * Script-level type names that GPAssessmentConfig.IsNodeSupported counts as supported, covering
 * the unit, terminated statements and empty statements.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment
{
    public class GPsFunctionalEquivalentNodes
    {
        /// <summary>
        /// Entries are simple type names, compared with a node's GetType().Name.
        /// </summary>
        public static ISet<string> GPsToSql = new HashSet<string>()
        {
            nameof(Miberia.GP.Script.Ast.GPsEmptyStat),
            nameof(Miberia.GP.Script.Ast.GPsStatWithTermination),
            nameof(Miberia.GP.Script.Ast.GPsUnit)
        };
    }
}
