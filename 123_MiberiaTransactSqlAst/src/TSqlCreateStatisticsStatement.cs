/*
 * Marks the node as a DDL CREATE STATISTICS grammar element and reports CREATE as its
 * ISqlStatisticsStat operation.
 */
using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Transact.Sql.Ast
{
    [CategoryAttribute("DDL")]
    [GrammarElementAttribute("CREATE STATISTICS")]
    public partial class TSqlCreateStatisticsStatement : ISqlStatisticsStat
    {
        public string StatisticsOperation => "CREATE"; 
    }
}
