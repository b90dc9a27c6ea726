namespace Snowflake.Etl.AST.Mining;

/// <summary>
/// A component-and-port pair — one endpoint of a link.
/// </summary>
/// <param name="Component">The owning component's name.</param>
/// <param name="Port">The port name.</param>
public sealed record EtlMiningEndpoint(string Component, string Port);
