using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Snowflake.SnowConvert.Arrange;

/*
Parses T-SQL text into a `TSqlSource`.
*/
public static class TSqlSourceParser
{
  /*
  Parses `code` as a script; syntax errors are returned, not thrown.
*/
  public static TSqlSource Parse(string code, SqlVersion version = SqlVersion.Sql150)
  {
    ArgumentNullException.ThrowIfNull(code);

    // Quoted identifiers are on, so double-quoted text parses as an identifier, not a string.
    var parser = TSqlParser.CreateParser(version, initialQuotedIdentifiers: true);
    using var reader = new StringReader(code);
    var fragment = parser.Parse(reader, out var errors);

    // A parse that yields no TSqlScript gives a null Root; errors are returned either way.
    return new TSqlSource(fragment as TSqlScript, errors);
  }
}
