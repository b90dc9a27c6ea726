using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Shared recognizer for <c>SET search_path = &lt;schema&gt;</c>. The statement is mapped to
/// <c>USE SCHEMA S</c> only when the first list item is a single resolved schema name;
/// other shapes (a quoted list, <c>DEFAULT</c>, <c>$user</c>, anything that is not a name
/// or a string) yield nothing.
/// </summary>
public static class PgSearchPathSchemaSwitch
{
   private const string SearchPathParameter = "SEARCH_PATH";
   private const string DefaultToken = "DEFAULT";
   private const string UserToken = "$user";

   /// <summary>
   /// True when the <c>SET</c> clause assigns the <c>search_path</c> configuration parameter
   /// and its first item is a single resolved schema name.
   /// </summary>
   public static bool IsSchemaSwitch(PgSetClause node)
   {
      // Every condition must hold. A search_path with an empty assignment or an unusable first
      // item is left for other replacers.
      return node.ConfParameter.Name is SqlSimpleName name &&
             name.GetName(NameFormat.SimpleQualified).Equals(SearchPathParameter, System.StringComparison.OrdinalIgnoreCase) &&
             node.ConfParameter.Assignment.HasValue &&
             node.ConfParameter.Assignment.Value.Expression.Count > 0 &&
             SchemaName(node.ConfParameter.Assignment.Value.Expression.First) is not null;
   }

   /// <summary>
   /// The schema name the <c>USE SCHEMA</c> statement targets: a name carries through as
   /// written, a string literal becomes a Snowflake identifier.
   /// <c>null</c> when the item is not a single resolved schema name.
   /// </summary>
   public static string SchemaName(SqlExpr expr)
   {
      // SchemaItem does the validation, and this method only shapes the accepted text. Both check
      // the same two expression kinds, so a non-null item always gives a non-null result.
      if (SchemaItem(expr) is null)
      {
         return null;
      }

      return expr is SqlSingleNameExpr name ? name.GetName(NameFormat.SimpleQualified) :
         expr is SqlLiteralExpr literal ? AsSnowflakeIdentifier(literal.GetLiteral(LiteralFormat.Raw)) :
         null;
   }

   /// <summary>
   /// The name exactly as the <c>SET</c> clause wrote it for the advisory comment.
   /// <c>null</c> when it is not a name or a string.
   /// </summary>
   public static string RawText(SqlExpr expr)
   {
      // Unlike SchemaName, this applies no validation or quoting, so DEFAULT, $user and lists pass
      // through for the comment text.
      return expr is SqlSingleNameExpr name ? name.GetName(NameFormat.SimpleQualified) :
         expr is SqlLiteralExpr literal ? literal.GetLiteral(LiteralFormat.Raw) :
         null;
   }

   /// <summary>
   /// The text of a single schema item: the undelimited spelling of a name, or the text of a
   /// string literal without outer spaces. <c>null</c> for anything but a name or a string,
   /// a DEFAULT/$user token, or a multi-schema list.
   /// </summary>
   private static string SchemaItem(SqlExpr expr)
   {
      // Quotes are stripped from names before the checks, so "DEFAULT" written as a delimited name
      // is still treated as the special token.
      string item = expr is SqlSingleNameExpr name ? Undelimited(name.GetName(NameFormat.SimpleQualified)) :
         expr is SqlLiteralExpr literal ? ListItemAsWritten(literal.GetLiteral(LiteralFormat.Raw)) :
         null;
      // The null check has to come first because the token and list checks dereference item.
      return item is not null && !string.IsNullOrWhiteSpace(item) &&
             !IsSpecialToken(item) && IsSingleListItem(item) ? item : null;
   }

   /// <summary>
   /// The string literal's text when it has no leading or trailing space, otherwise <c>null</c>.
   /// </summary>
   private static string ListItemAsWritten(string text)
   {
      // A literal such as ' public' is rejected outright rather than trimmed, since the padded
      // text would name a different schema.
      return text.Equals(text.Trim(), System.StringComparison.Ordinal) ? text : null;
   }

   /// <summary>
   /// Whether the item is a single search_path list item: it holds neither a comma nor a
   /// double quote.
   /// </summary>
   private static bool IsSingleListItem(string item)
   {
      // A comma means the literal holds a list like 'a, b'. A quote means embedded delimiters,
      // which this mapping does not try to split.
      return !item.Contains(',') && !item.Contains('"');
   }

   /// <summary>Strips one matched outer double-quote pair from a delimited identifier's text.</summary>
   private static string Undelimited(string name)
   {
      // The length guard keeps a lone " from matching both StartsWith and EndsWith.
      return name.Length > 1 && name.StartsWith('"') && name.EndsWith('"') ?
         LiteralEmitterUtils.SingleTrim(name, '"') : name;
   }

   /// <summary>True when the name, as written, is the DEFAULT or $user schema token.</summary>
   private static bool IsSpecialToken(string rawName)
   {
      return rawName.Equals(DefaultToken, System.StringComparison.OrdinalIgnoreCase) ||
             rawName.Equals(UserToken, System.StringComparison.OrdinalIgnoreCase);
   }

   /// <summary>
   /// The Snowflake identifier for the schema's name text: a name that is already a bare
   /// Snowflake identifier carries through as written; anything else is emitted as a quoted
   /// identifier with its inner double quotes doubled.
   /// </summary>
   private static string AsSnowflakeIdentifier(string rawName)
   {
      // For example, a literal holding my"s becomes "my""s".
      return PgBareSnowflakeIdentifier.IsMatch(rawName) ? rawName :
         $"\"{rawName.Replace("\"", "\"\"")}\"";
   }
}
