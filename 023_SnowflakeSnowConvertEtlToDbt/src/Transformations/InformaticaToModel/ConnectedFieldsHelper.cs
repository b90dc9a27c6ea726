using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// Helper to determine which mapplet output columns are connected in the pipeline.
/// </summary>
internal static class ConnectedFieldsHelper
{
    /// <summary>
    /// Gets column names that are connected to a mapplet instance in the pipeline flow.
    /// </summary>
    public static HashSet<string> GetConnectedFieldNames(IPowrmartLookupService powrmartLookupService, InfPcInstanceElement instance)
    {
        // Names compare case-insensitively, so fields differing only in case collapse to one
        // entry.
        return powrmartLookupService.GetConnectorsToInstance(instance)
            .Select(c => c.ToField.Value.AsString())
            .Where(f => !string.IsNullOrEmpty(f))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Builds a map from TO_FIELD name → FROM_FIELD name for connectors that
    /// feed the mapplet instance. Mapplet input ports (TO_INSTANCE = mapplet
    /// instance name) carry upstream rows into the mapplet's body, so an
    /// upstream-read predicate inside the mapplet must be rewritten using the
    /// FROM_FIELD name (which is what the upstream transformation produces).
    /// </summary>
    public static Dictionary<string, string> GetUpstreamFieldMap(IPowrmartLookupService powrmartLookupService, InfPcInstanceElement instance)
    {
        var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var connector in powrmartLookupService.GetConnectorsToInstance(instance))
        {
            var toField = connector.ToField.Value.AsString();
            var fromField = connector.FromField.Value.AsString();
            // Connectors missing either field name are skipped.
            if (!string.IsNullOrEmpty(toField) && !string.IsNullOrEmpty(fromField))
            {
                // When several connectors feed the same target field, the last one read wins.
                map[toField] = fromField;
            }
        }
        return map;
    }
}
