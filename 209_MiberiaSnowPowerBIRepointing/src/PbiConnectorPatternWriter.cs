/*
 * Writes repointed M text back into a Power BI model node, choosing where it goes by the kind of
 * connector that was identified. TryRedefineConnection sends entity-model connectors to the entity
 * path and every other model to the query path. Both paths return true once the text is stored.
 * They return false when there is no target node or when the write throws, and in the throwing
 * case the exception is logged.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Text.Json.Nodes;

namespace Miberia.Snow.PowerBIRepointing;

public class PbiConnectorPatternWriter : IPbiConnectorPatternWriter
{
    private static readonly Lazy<PbiConnectorPatternWriter> LazyInstance = new Lazy<PbiConnectorPatternWriter>(() => new PbiConnectorPatternWriter());
    public static PbiConnectorPatternWriter Instance => LazyInstance.Value;
    /// <summary>
    /// resultRepointedPartition is a string; when passed on it becomes a JsonValue node through
    /// JsonNode's implicit conversion from string.
    /// </summary>
    public bool TryRedefineConnection(MQueryUnit identifiedMQueryConnector, JsonNode partition, JsonNode table, string resultRepointedPartition, ILogger conversionLogger)
    {
        if (identifiedMQueryConnector.GetRepointingModel() is PbiEntityRepointingModel)
        {
            return this.RedefineEntityConnection(partition, resultRepointedPartition, conversionLogger);
        }
        return this.RedefineQueryConnection(partition, table, resultRepointedPartition, conversionLogger);
    }

    private bool RedefineEntityConnection(JsonNode partition, JsonNode expressionJsonArray, ILogger logger)
    {
        if (partition == null)
        {
            return false;
        }
        try
        {
            // A node path containing "expressions" marks a shared expression, which holds its M
            // text directly under "expression"; table partitions keep it under "source".
            if (partition.GetPath().Contains("expressions", StringComparison.OrdinalIgnoreCase))
            {
                partition["expression"] = expressionJsonArray;
            }
            else
            {
                // If the partition has no "source" object, this dereference throws, and the catch
                // turns that into a logged false result.
                partition["source"]!["expression"] = expressionJsonArray;
            }

            return true;
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error in RedefineConnection process in entity type object: {Message}", ex.Message);
        }

        return false;
    }

    private bool RedefineQueryConnection(JsonNode partition, JsonNode table, JsonNode expressionJsonArray, ILogger logger)
    {
        try
        {
            if (partition == null)
            {
                // Without a partition, the text is written onto the table node itself; with
                // neither a partition nor a table, nothing is changed and false is returned.
                if (table != null)
                {
                    table["expression"] = expressionJsonArray;
                    return true;
                }
                return false;
            }
            if (partition.GetPath().Contains("expressions", StringComparison.OrdinalIgnoreCase))
            {
                partition["expression"] = expressionJsonArray;
            }
            else
            {
                // Same placement rule as the entity path, so both kinds of connector end up in the
                // same spot for a given node.
                partition["source"]!["expression"] = expressionJsonArray;
            }
            return true;
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error in RedefineConnection process in query type object: {Message}", ex.Message);
        }
        return false;
    }
}
