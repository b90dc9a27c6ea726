using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Snowflake.SnowConvert.Arrange;

/// <summary>
/// A parsed statement paired with its printed counterpart.
/// </summary>
public readonly record struct TSqlCollectedStatement(TSqlStatement Node, TSqlStatement Printed);
