/*
 * Declares a lookup from a package path and an executable's id forms to a connection manager. The
 * nullable return type lets an implementation report that no manager matched.
 */
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

public interface ISsisScopedConnectionManagerResolver
{
    /// <summary>
    /// Both executableScopedId and packagePathHint may be null, and packagePathHint defaults to
    /// null.
    /// </summary>
    DtsxExecutableConnectionManager? Resolve(
        string                           packagePath,
        string                           executableDtsId,
        IEnumerable<string>              packageScopedIds,
        IEnumerable<string>              bareIds,
        string?                          executableScopedId,
        string?                          packagePathHint = null);
}
