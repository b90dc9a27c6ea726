using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.DB2.Script.Ast;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using System.Collections.Generic;
namespace Miberia.Snow.Assessment
{
	/**********
	 * 
	 * This class contains the functional equivalent nodes for DB2 to SQL.
	 * Any functional equivalence that will allow us to increment the count of nodes converted should be added here.
	 * 
	 * **********/

	public class Db2sFunctionalEquivalentNodes
	{
        public Db2sFunctionalEquivalentNodes() { }
        /// <summary>
        /// Script-level counterpart of DB2ToSql, checked by the same exact type-name lookup in
        /// Db2AssessmentConfig. Entries must be spelled exactly as the class names are.
        /// </summary>
        public static ISet<string> DB2sToSql = new HashSet<string>() {
            "Db2sEmtpyStat",
            "Db2sStatWithTermination",
            "Db2sUnit" };
    }
}
