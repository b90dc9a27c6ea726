/*
 * Names a column together with an optional table and an optional query.
 */
namespace Snowflake.Etl.AST.Mining;

public sealed record EtlMiningPortBinding(string? Table, string? Query, string Column);
