/*
 * Lists the BigQuery and ANSI SQL AST nodes, by type name, that BQAssessmentConfig accepts as
 * supported without further checks. The set also holds ANSI nodes such as merge, truncate and
 * unnest.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;
public class BQFunctionalEquivalentNodes
{
    /// <summary>
    /// Matching is done against node.GetType().Name, so only the simple type name counts, and the
    /// namespace is lost. The first group holds BigQuery nodes and the second holds ANSI SQL nodes.
    /// A new supported node needs only its nameof entry here.
    /// </summary>
    public static ISet<string> BQToSql = new HashSet<string>()
    {
        nameof(Miberia.BQ.Sql.Ast.BQAddTableElement),
        nameof(Miberia.BQ.Sql.Ast.BQAlterTableStatement),
        nameof(Miberia.BQ.Sql.Ast.BQArrayLiteralExpr),
        nameof(Miberia.BQ.Sql.Ast.BQColumnDefinitionList),
        nameof(Miberia.BQ.Sql.Ast.BQConstraintNameDefinition),
        nameof(Miberia.BQ.Sql.Ast.BQCreateProcedureStart),
        nameof(Miberia.BQ.Sql.Ast.BQMaterializedViewClusterBy),
        nameof(Miberia.BQ.Sql.Ast.BQNamedParameter),
        nameof(Miberia.BQ.Sql.Ast.BQPivotingFor),
        nameof(Miberia.BQ.Sql.Ast.BQPivotingIn),
        nameof(Miberia.BQ.Sql.Ast.BQRoutineBodyExpr),
        nameof(Miberia.BQ.Sql.Ast.BQSetLocalVariable),
        nameof(Miberia.BQ.Sql.Ast.BQStat),
        nameof(Miberia.BQ.Sql.Ast.BQTableCloneClause),

        nameof(Miberia.AnsiSql.AST.SqlBeginTransaction),
        nameof(Miberia.AnsiSql.AST.SqlForDoLoopBody),
        nameof(Miberia.AnsiSql.AST.SqlForQueryBody),
        nameof(Miberia.AnsiSql.AST.SqlCreateExternalTableStart),
        nameof(Miberia.AnsiSql.AST.SqlIncludeExcludeNulls),
        nameof(Miberia.AnsiSql.AST.SqlMergeStatement),
        nameof(Miberia.AnsiSql.AST.SqlRaise),
        nameof(Miberia.AnsiSql.AST.SqlTruncateTableStatement),
        nameof(Miberia.AnsiSql.AST.SqlUnnestFunction),
    };

}
