using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.BQ.Sql.Ast
{
    [Category("DDL Content")]
    [GrammarElement("[Create Materialized View] PARTITION BY")]
    public partial class BQMaterializedViewPartitionBy
    {
    }
}
