/*
 * Refers to a port by name, with optional input and table names.
 */
namespace Snowflake.Etl.AST.Mining;

public sealed record EtlMiningPortRef(string? Input, string Port, string? Table = null);
