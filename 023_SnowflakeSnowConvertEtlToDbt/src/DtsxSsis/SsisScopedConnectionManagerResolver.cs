// Written from its callers (no file of the first commit holds it): the Excel and flat file source
// configurators and the File System task configurator import it; it resolves through the tree's
// connection manager service.
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis
{
    /// <summary>
    /// Resolves the connection manager an executable uses: the executable-scoped id first, then the
    /// package-scoped ids (each within the executable's container), then the bare ids.
    /// </summary>
    [Export(typeof(ISsisScopedConnectionManagerResolver))]
    public class SsisScopedConnectionManagerResolver : ISsisScopedConnectionManagerResolver
    {
        private readonly ISsisConnectionManagerService connectionManagerService;

        [ImportingConstructor]
        public SsisScopedConnectionManagerResolver(ISsisConnectionManagerService connectionManagerService)
        {
            this.connectionManagerService = connectionManagerService;
        }

        public DtsxExecutableConnectionManager? Resolve(
            string packagePath,
            string executableDtsId,
            IEnumerable<string> packageScopedIds,
            IEnumerable<string> bareIds,
            string? executableScopedId,
            string? packagePathHint = null)
        {
            var path = packagePathHint ?? packagePath;
            if (!string.IsNullOrEmpty(executableScopedId)
                && connectionManagerService.GetConnectionManager(executableScopedId, executableDtsId, path) is { } scoped)
            {
                return scoped;
            }

            foreach (var id in packageScopedIds)
            {
                if (!string.IsNullOrEmpty(id) && connectionManagerService.GetConnectionManager(id, executableDtsId, path) is { } match)
                {
                    return match;
                }
            }

            foreach (var id in bareIds)
            {
                if (!string.IsNullOrEmpty(id) && connectionManagerService.GetConnectionManager(id, path) is { } match)
                {
                    return match;
                }
            }

            return null;
        }
    }
}
