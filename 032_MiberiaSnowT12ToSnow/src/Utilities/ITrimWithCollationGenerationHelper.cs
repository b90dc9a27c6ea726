using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Utilities
{
  /// <summary>
  /// Helper for creating TRIM functions with COLLATE support.
  /// </summary>
  public interface ITrimWithCollationGenerationHelper
  {
    /// <summary>
    /// Creates a SqlFunctionExpr representing TRIM with optional COLLATE.
    /// </summary>
    /// <param name="columnName">Column name expression to trim.</param>
    /// <param name="trimCharacters">Characters to trim (e.g., "'*'").</param>
    /// <param name="trimFunctionName">Name of the TRIM function (TRIM or OTRIM).</param>
    /// <returns>SqlFunctionExpr representing the TRIM operation.</returns>
    SqlFunctionExpr CreateTrimWithCollate(SqlExpr columnName, SqlExpr trimCharacters, string trimFunctionName);

    /// <summary>
    /// Checks if the characters argument is empty or whitespace.
    /// </summary>
    /// <param name="expression">Expression to check (expects SqlCharConstant).</param>
    /// <returns>True if the characters are empty or whitespace, false otherwise.</returns>
    bool CharactersArgumentIsEmptyOrWhiteSpace(SqlExpr expression);
  }
}
