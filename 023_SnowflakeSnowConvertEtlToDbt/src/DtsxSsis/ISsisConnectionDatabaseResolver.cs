using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

/// <summary>
/// Resolves the database name associated with a DTSX component's inline SQL connection.
/// Each SQL component type (MSSQLSource, MSSQLDestination, MSSQLLookup, …) stores its
/// connection in a component-specific property. Implementations normalize that property
/// into a plain database name used by the projection pipeline.
/// </summary>
public interface ISsisConnectionDatabaseResolver
{
    /// <summary>
    /// Returns the database name from the component's inline connection, or <c>null</c>
    /// if the component has no inline SQL connection.
    /// </summary>
    string? Resolve(DtsxComponent component, SsisProjectionContext context);
}
