using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

// Defines Db2 UpdateStatement: 
//   Db2UpdateStatement = SqlUpdateStart (Sequence DB2ColumnReference)? PerfPlain? 'SET' ...
//                        ('INCLUDE' ...)? SqlSetClause ('WHERE' ...) SqlWhereCurrentPosition? ?SqlReportError ?SqlUpdateTrailingOption 
//   Mixin order:   UpdateStart, TargetTable, IncludeColumns, SetClause, SqlWhere, WhereCurrentPosition, ReportError, UpdateTrailingOption
namespace Miberia.DB2.Sql.Ast
{
    public partial class Db2UpdateStatement :
        SqlUpdateStatement, IDb2Ast
    {
    }
}
