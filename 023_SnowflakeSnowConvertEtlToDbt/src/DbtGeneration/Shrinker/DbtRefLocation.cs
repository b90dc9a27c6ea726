using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

/// <summary>
/// A <c>ref()</c> table factor found in a query tree, together with the model name it refers to.
/// </summary>
public readonly record struct DbtRefLocation(SqlTableFunctionFactor Factor, string ModelName);
