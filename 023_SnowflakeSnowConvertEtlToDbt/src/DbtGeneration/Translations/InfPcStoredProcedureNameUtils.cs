// Written from its callers (no file of the first commit holds it): InfPcNonAstLineageEmitter splits a Stored
// Procedure transformation's call text into its name parts; the stored-procedure translators register the call's
// lineage (the CALL reference the lineage emitter writes), its dependency edge and its additional info.
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.EtlToDbt.Constants;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

public static class InfPcStoredProcedureNameUtils
{
    /// <summary>The leading EXEC/EXECUTE/CALL keyword of a call text, with the blanks after it.</summary>
    public static readonly Regex ExecPrefixRegex = new(@"^\s*(EXECUTE|EXEC|CALL)\s+", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// "EXEC db.dbo.p(:a, 1)" gives (dbo, p, db.dbo.p, db): the name ends at the first '(' or blank, its
    /// dot-separated parts lose [] and "" delimiters, and parts the text does not carry are null.
    /// </summary>
    public static (string? SchemaName, string? ProcedureName, string? ProcedureFullName, string? DatabaseName) ExtractProcedureNameParts(string callText)
    {
        var text = ExecPrefixRegex.Replace(callText ?? string.Empty, string.Empty).Trim();
        var end = text.IndexOfAny(new[] { '(', ' ', '\t', '\r', '\n', ';' });
        var name = end < 0 ? text : text[..end];
        var parts = name.Split('.').Select(part => part.Trim().Trim('[', ']', '"')).ToArray();
        if (parts.Length == 0 || parts.Any(string.IsNullOrEmpty))
        {
            return (null, null, null, null);
        }

        var procedure = parts[^1];
        var schema = parts.Length >= 2 ? parts[^2] : null;
        var database = parts.Length >= 3 ? parts[^3] : null;
        return (schema, procedure, string.Join(".", parts.TakeLast(3)), database);
    }

    /// <summary>The CALL reference from the transformation (caller lineageId) to the procedure; logged, not thrown, on failure.</summary>
    public static void RegisterCallLineage(IObjectReferenceCalculator? referenceCalculator, IMigrationDataService? migrationData,
        ILogger? logger, string lineageId, string fileName, string? databaseName, string? schemaName, string? procedureName,
        string? procedureFullName, string transformationName)
    {
        if (referenceCalculator is null || migrationData is null || string.IsNullOrEmpty(procedureName))
            return;
        try
        {
            referenceCalculator.AddDirect(new Reference(migrationData.PartitionKey, fileName, "ETL PROCESS", "N/A", "N/A",
                transformationName, lineageId, "STORED PROCEDURE", databaseName, schemaName, procedureName, procedureFullName, "0", "CALL"));
        }
        catch (Exception ex)
        {
            logger?.LogWarning(ex, "Lineage registration failed for SP {SpName}; continuing.", transformationName);
        }
    }

    /// <summary>The dependency edge from the transformation (lineageId) to the procedure it calls.</summary>
    public static void RegisterObjectDependency(IDependencyGraph? dependencyGraph, ILogger? logger, string lineageId,
        string? procedureName, string transformationName)
    {
        if (dependencyGraph is null || string.IsNullOrEmpty(procedureName))
            return;
        try
        {
            dependencyGraph.AddEdge(lineageId, new CodeUnitLineageInfo(procedureName));
        }
        catch (Exception ex)
        {
            logger?.LogWarning(ex, "Dependency registration failed for SP {SpName}; continuing.", transformationName);
        }
    }

    /// <summary>The stored procedure's call text, type and connection as additional info of the transformation.</summary>
    public static void RegisterCommonAdditionalInfo(string transformationId, string? callText, string? storedProcedureType,
        string? connectionInformation, IEtlAssessmentBuilderForPipelineContainer service, ILogger? logger, string transformationName)
    {
        service.RegisterAdditionalInfo(transformationId, InfPcAssessmentReportConstants.SpCallTextKey, callText);
        service.RegisterAdditionalInfo(transformationId, InfPcAssessmentReportConstants.SpTypeKey, storedProcedureType);
        service.RegisterAdditionalInfo(transformationId, InfPcAssessmentReportConstants.SpConnectionInfoKey, connectionInformation);
    }
}
