namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.SqlStatements;

public enum SqlStatementKind
{
    /// <summary>
    /// The statement is a literal.
    /// </summary>
    Literal = 0,

    /// <summary>
    /// The statement is a non-literal.
    /// </summary>
    NonLiteral,

    /// <summary>
    /// The statement is an expression.
    /// </summary>
    Expression
}
