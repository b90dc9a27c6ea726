using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Snowflake.SnowConvert.Arrange;

/*
A parsed T-SQL script and the errors its parse reported.

`Root` is null when the parser returned no script.
*/
public readonly record struct TSqlSource(
  TSqlScript? Root,
  IList<ParseError> Errors);
