using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

/// <summary>
/// Represents the context of a specific join statement attached to an SQL update.
/// This context is useful, for example, to traslate the statement from ANSI SLQ to TSQL and to Snowflake,
/// since in Snowflake the join conditions are translated as part of the WHERE statement,
/// so it's necessary to review the join to obtain the data to translate it.
/// </summary>
public class JoinElementData
{
    /// <summary>
    /// NONE is used for join kinds that yield no ON expression, and those never receive outer-join
    /// markers.
    /// </summary>
    public JoinType JoinType {get;set;}

    /// <summary>
    /// Attached expression, which represents the 'ON <condition>' of a specific join.
    /// In the case of the 'cross' joins, this member must be null since it's not possible
    /// to use ON conditions with CROSS JOIN, at least on ANSI SQL
    /// </summary>
    public SqlExpr? OnExpression {get;set;}

    /// <summary>
    /// The table or view reference for the join, this will let to determine which table
    /// must be the primary one, in case for 'left' or 'right' joins
    /// </summary>
    public SqlTableReference? SecondTableReference {get;set;}
}
