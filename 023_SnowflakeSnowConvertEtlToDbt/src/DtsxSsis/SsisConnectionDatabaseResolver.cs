/*
 * Finds the database name for an SSIS component by taking its first connection reference and
 * asking the connection manager service for that connection's initial catalog, scoped by the
 * context's executable DTSID and input file name.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis
{
    /// <summary>
    /// SSIS-side resolver: looks up the database (<c>InitialCatalog</c>) on the
    /// first connection manager referenced by the component.
    /// </summary>
    [Export(typeof(ISsisConnectionDatabaseResolver))]
    public class SsisConnectionDatabaseResolver : ISsisConnectionDatabaseResolver
    {
        private readonly ISsisConnectionManagerService connectionManagerService;

        [ImportingConstructor]
        public SsisConnectionDatabaseResolver(ISsisConnectionManagerService connectionManagerService)
        {
            this.connectionManagerService = connectionManagerService;
        }

        public string? Resolve(DtsxComponent component, SsisProjectionContext context)
        {
            if (component.Connections.Count == 0)
            {
                return null;
            }

            // Only the first connection is consulted and any later ones are ignored; the id is
            // null when ConnectionManagerID has no value, and it is passed on as is.
            var connectionManagerId = component.Connections[0].ConnectionManagerID.Value?.AsString();
            // The success flag is discarded, so the result is whatever the service writes to the
            // out parameter.
            connectionManagerService.TryGetInitialCatalog(
                connectionManagerId,
                context.ExecutableDtsid,
                context.InputFileName,
                out var initialCatalog);

            return initialCatalog;
        }

    }
}
