using System;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.HvToSnow
{
  /// <summary>
  /// Base replacer for converting Hive's get_json_object() to Snowflake's JSON_EXTRACT_PATH_TEXT().
  /// Provides shared logic for handling different JSON path types (literal vs non-literal).
  /// </summary>
  public abstract class HvGetJsonObjectBaseReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, HvToSnowContext>
  {
    /// <summary>
    /// All derived replacers will use "GET_JSON_OBJECT" in their AstDelegateExtensions attributes
    /// </summary>
    protected override object SelectionKey => "GET_JSON_OBJECT";

    /// <summary>
    /// Helper method to strip the Hive JSON path prefix ("$." or "$")
    /// from a quoted literal path string for Snowflake compatibility.
    /// 
    /// Examples: 
    ///   "$.user.name" -> "user.name"
    ///   "$."          -> ""
    /// </summary>
    protected static string StripJsonPathPrefix(string pathLiteral)
    {
      // Inputs shorter than two characters cannot hold a pair of enclosing quotes, so they are
      // returned unchanged; null stays null.
      if (string.IsNullOrEmpty(pathLiteral) || pathLiteral.Length < 2) return pathLiteral;

      // Remove the enclosing quote characters, then check formatting
      string jsonStr = pathLiteral[1..^1];

      // remove the "$." prefix if applied
      if (jsonStr.StartsWith("$.")) return jsonStr[2..];

      // remove the "$" prefix if applied 
      if (jsonStr.StartsWith("$")) return jsonStr[1..];

      // return as is
      return jsonStr;
    }

    /// <summary>
    /// Helper method to create LTRIM(expr, '$.') function.
    /// Used for non-literal JSON paths where we need to strip the prefix.
    /// </summary>
    protected SqlFunctionExpr EmitLTrimFunction(SqlExpr pathExpr)
    {
      // LTRIM treats '$.' as a set of characters, not a prefix, so every leading '$' and '.' is
      // removed at runtime, e.g. '$..a' becomes 'a'.
      SqlArgumentList args = Sql.ArgumentList(new SqlArgumentBase[]
      {
        Sql.Argument(pathExpr),
        Sql.Argument(Sql.LiteralExpr((SqlLiteral)"$."))
      });

      // The result is a fresh function node; the caller is responsible for placing it in the
      // argument list.
      return Sql.FunctionExpr(
        Sql.SingleNameExpr(Sql.Ident("LTRIM")),
        args
      );
    }
  }
}
