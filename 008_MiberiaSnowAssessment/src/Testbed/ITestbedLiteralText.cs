namespace Miberia.Snow.Assessment.Testbed;

using Miberia.AnsiSql.AST;

/// <summary>
/// Gives the literal text of an expression.
/// </summary>
public interface ITestbedLiteralText
{
    /// <summary>
    /// Literal text of an expression value.
    /// </summary>
    string Of(SqlExpr value);
}
