/*
 * Pairs a named property expression with its SQL template and the variable keys that template
 * uses.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Models;

public sealed record SsisSqlCommandExpression(
    string PropertyExpressionName,
    string SqlTemplate,
    IReadOnlyList<string> VariableKeys);
