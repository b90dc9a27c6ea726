/*
 * Looks up the name of the connection manager behind a component connection, for flat-file
 * configurators deriving from this base. GetTableName cuts the connection manager ID at its first
 * colon and looks it up through the injected service. If that fails, it looks up a key scoped to
 * the current executable.
 */
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr
{
    public class SsisFlatFileConfiguratorBase : BaseSsisConfigurator
    {
        private const string NotFoundMessage = "CONNECTION_MANAGER_NAME_WAS_NOT_FOUND";

        private readonly ISsisConnectionManagerService connectionManagerService;

        protected SsisFlatFileConfiguratorBase(ISsisConnectionManagerService connectionManagerService)
        {
            this.connectionManagerService = connectionManagerService;
        }

        protected string GetTableName(DtsxComponentConnection connection, SsisProjectionContext context)
        {
            var rawConnectionManagerId = connection.ConnectionManagerID.Value?.Value.AsString();
            if (string.IsNullOrWhiteSpace(rawConnectionManagerId))
                return NotFoundMessage;

            var connectionManagerId = ExtractConnectionManagerId(rawConnectionManagerId);
            // For raw ID "CM:x" and ExecutableDtsid "E", the lookups try "CM" and then "E:CM"; a
            // null ExecutableDtsid yields ":CM".
            var localConnectionKey = GetKeyForLocalConnectionManager(context.ExecutableDtsid ?? string.Empty, connectionManagerId);

            var connectionManager =
                connectionManagerService.GetConnectionManager(connectionManagerId) ??
                connectionManagerService.GetConnectionManager(localConnectionKey);

            // The placeholder text, not null, is returned when the ID is blank or when neither
            // lookup yields a named manager.
            return connectionManager?.ObjectName.Value?.Value.AsString() ?? NotFoundMessage;
        }

        private static string ExtractConnectionManagerId(string rawConnectionManagerId)
        {
            return rawConnectionManagerId.Split(':')[0];
        }

        private static string GetKeyForLocalConnectionManager(string executableDtsid, string connectionManagerId)
        {
            return $"{executableDtsid}:{connectionManagerId}";
        }
    }
}
