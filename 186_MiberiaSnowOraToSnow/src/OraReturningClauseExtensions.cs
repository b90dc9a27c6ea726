/*
 * Extension check that reports whether an Oracle UPDATE, DELETE or INSERT ... VALUES statement
 * carries a RETURNING clause. Other statement kinds, and INSERT forms whose body is not a values
 * constructor, report false.
 */
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow;

public static class OraReturningClauseExtensions
{
    public const string ReturningClauseInForAll = "RETURNING CLAUSE IN FORALL";

    /// <summary>
    /// Detects a statement-level RETURNING clause on UPDATE, DELETE or INSERT ... VALUES statements.
    /// </summary>
    public static bool HasReturningClause(this ISqlStatement statement)
    {
        // For INSERT, the clause sits on the values constructor rather than on the statement, so
        // the pattern has to go through the insert body to reach it.
        return statement switch
        {
            OraUpdateStatement update => update.ReturningClause.HasValue,
            OraDeleteStatement delete => delete.ReturningClause.HasValue,
            SqlInsertStatement { Body: SqlInsertIntoBody intoBody } when intoBody.InsertBody is
                { Value: OraInsertValuesConstructor insertConstructor } => insertConstructor.ReturningClause.HasValue,
            _ => false
        };
    }
}
