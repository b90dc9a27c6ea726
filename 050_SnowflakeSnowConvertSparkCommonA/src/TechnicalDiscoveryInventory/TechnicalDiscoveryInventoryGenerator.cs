/*
 * Writes the answers of a technical discovery questionnaire to a CSV inventory. A fixed list of
 * string properties is read by reflection from the runtime object in a fixed order. Each non-empty
 * answer becomes a row with the execution id, session id, a readable question label and the
 * answer. The rows are then written and flushed through a CSV writer that this instance owns and
 * releases in Dispose. Failures are logged and rethrown.
 */
using System.IO.Abstractions;
using System.Reflection;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Assessment.CsvManager;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.TechnicalDiscoveryInventory;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Settings.TechnicalDiscovery;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.TechnicalDiscoveryInventory;

public class TechnicalDiscoveryInventoryGenerator : IDisposable
{
    /// <summary>
    /// Created in the constructor and owned by this instance. Dispose(bool) releases it.
    /// </summary>
    private readonly CsvManagerWriter<TechnicalDiscoveryInventoryRow> csvWriter;
    private readonly ILogger logger;
    private bool disposed = false;

    public TechnicalDiscoveryInventoryGenerator(
        string filePath,
        ILogger logger = null,
        IFileSystem fileSystem = null)
    {
        this.logger = logger;
        this.csvWriter = new CsvManagerWriter<TechnicalDiscoveryInventoryRow>(filePath, logger: logger, fileSystem: fileSystem);
    }

    // Defines the order of properties to be written in the inventory
    private static readonly string[] OrderedPropertyNames =
    [
        "DataSource",
        "MoveData",
        "CloudPlatform",
        "CloudRegion",
        "SparkVersion",
        "PythonVersion",
        "ScalaVersion",
        "GovernanceTool",
        "UnitTests"
    ];

    /// <summary>
    /// Null input only logs a warning, and zero answers only log a message, so nothing is written
    /// in either case. Other exceptions are logged, then rethrown with their original stack by the
    /// bare throw.
    /// </summary>
    public void WriteTechnicalDiscoveryInventory(ITechnicalDiscoveryInformation technicalDiscoveryInfo, string executionId, string sessionId)
    {
        try
        {
            if (technicalDiscoveryInfo == null)
            {
                logger?.LogWarning(ILoggerScope.IndentMessage(2, "[SMA] Technical discovery information is null, skipping inventory generation."));
                return;
            }

            var inventoryRows = ExtractQuestionAnswerPairs(technicalDiscoveryInfo, executionId, sessionId);

            if (inventoryRows.Count > 0)
            {
                csvWriter.WriteRows(inventoryRows);
                csvWriter.Flush();
                logger?.LogInformation(ILoggerScope.IndentMessage(2, $"[SMA] Technical Discovery inventory written with {inventoryRows.Count} entries."));
            }
            else
            {
                logger?.LogInformation(ILoggerScope.IndentMessage(2, "[SMA] No non-empty answers found in technical discovery information."));
            }
        }
        catch (Exception ex)
        {
            logger?.LogError(ex, "Error writing technical discovery inventory: {Message}", ex.Message);
            throw;
        }
    }

    private List<TechnicalDiscoveryInventoryRow> ExtractQuestionAnswerPairs(ITechnicalDiscoveryInformation technicalDiscoveryInfo, string executionId, string sessionId)
    {
        var inventoryRows = new List<TechnicalDiscoveryInventoryRow>();
        // GetType gives the runtime type, so properties declared on the concrete class are found,
        // not only those on the interface.
        var type = technicalDiscoveryInfo.GetType();

        // Iterate over properties in the predefined order
        foreach (var propertyName in OrderedPropertyNames)
        {
            var property = type.GetProperty(propertyName);

            // Verify that property exists and is of type string
            if (property != null && property.PropertyType == typeof(string))
            {
                var value = (string)property.GetValue(technicalDiscoveryInfo);

                // Null and empty answers are skipped, but whitespace-only answers are kept.
                if (!string.IsNullOrEmpty(value)) // Only write non-empty values
                {
                    // Extract question name - convert property name to question format
                    var questionName = GetQuestionName(property);

                    var row = new TechnicalDiscoveryInventoryRow(
                        executionId,
                        sessionId,
                        questionName,
                        value
                    );

                    inventoryRows.Add(row);
                }
            }
        }

        return inventoryRows;
    }

    /// <summary>
    /// Maps a property name to a spaced label, such as "CloudRegion" to "Cloud Region". Every
    /// ordered name has a case, so the raw-name fallback applies only to names added later to the
    /// list.
    /// </summary>
    private string GetQuestionName(PropertyInfo property)
    {
        // Convert property name to question format
        return property.Name switch
        {
            nameof(ITechnicalDiscoveryInformation.DataSource) => "Data Source",
            nameof(ITechnicalDiscoveryInformation.MoveData) => "Move Data",
            nameof(ITechnicalDiscoveryInformation.CloudPlatform) => "Cloud Platform",
            nameof(ITechnicalDiscoveryInformation.CloudRegion) => "Cloud Region",
            nameof(ITechnicalDiscoveryInformation.SparkVersion) => "Spark Version",
            nameof(ITechnicalDiscoveryInformation.PythonVersion) => "Python Version",
            nameof(ITechnicalDiscoveryInformation.ScalaVersion) => "Scala Version",
            nameof(ITechnicalDiscoveryInformation.GovernanceTool) => "Governance Tool",
            nameof(ITechnicalDiscoveryInformation.UnitTests) => "Unit Tests",
            _ => property.Name,
        };
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The disposed flag makes repeated calls do nothing. The writer is released only on an
    /// explicit Dispose, not from a finalizer.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposed)
        {
            if (disposing)
            {
                csvWriter?.Dispose();
            }
            disposed = true;
        }
    }
}
