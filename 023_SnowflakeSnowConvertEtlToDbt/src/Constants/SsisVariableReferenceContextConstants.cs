namespace Snowflake.SnowConvert.EtlToDbt.Constants;

/// <summary>
/// SSIS variable-reference context strings (e.g. <c>SqlCommandVariable</c>, <c>SqlCommandExpression</c>).
/// Each value names the AST node that owns the variable reference.
/// </summary>
public static class SsisVariableReferenceContextConstants
{
    /// <summary>
    /// Used through nameof, so each value equals the name of the constant.
    /// </summary>
    public const string SqlCommandVariable = nameof(SqlCommandVariable);

    public const string SqlCommandExpression = nameof(SqlCommandExpression);

    /// <summary>
    /// Separate from SqlCommandVariable because its owner is an Execute SQL Task, not a data-flow
    /// source.
    /// </summary>
    public const string SqlCommandVariableExecuteSqlTask = nameof(SqlCommandVariableExecuteSqlTask);
}
