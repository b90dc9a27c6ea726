/*
 * Turns a CodeDeploymentResult into CSV rows, one per deployed object followed by one per ETL
 * package. Object rows take their database, schema and qualified name either from the recorded
 * source placement or by parsing the name against the target location, with quoted identifiers
 * respected. Values still holding unresolved tokens are blanked. A Snowsight schema link is built
 * only when a location exists and nothing was blanked.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Text;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Jobs.Services.Reports;

public class CodeDeploymentCsvReportWriter
    : CsvReportWriterBase<CodeDeploymentResult, DeploymentReportRow>,
        ICodeDeploymentCsvReportWriter
{
    public const string ReportFilePrefix = "DeploymentReport";

    public const string StatusDeployed = "Deployed";
    public const string StatusFailed = "Failed";
    public const string StatusSkipped = "Skipped";

    public CodeDeploymentCsvReportWriter(ILogger<CodeDeploymentCsvReportWriter> logger, IFileSystem fileSystem)
        : base(logger, fileSystem)
    {
    }

    protected override string FilePrefix => ReportFilePrefix;

    /// <summary>
    /// Rows are yielded lazily, object results first and ETL results second; CountItems adds up the
    /// same two lists.
    /// </summary>
    protected override IEnumerable<DeploymentReportRow> MapToRows(CodeDeploymentResult result)
    {
        var location = result.Location;

        foreach (var obj in result.ObjectDeploymentResult)
        {
            yield return MapToRow(obj, location);
        }

        foreach (var etl in result.EtlDeploymentResults)
        {
            yield return MapEtlToRow(etl, location);
        }
    }

    protected override int CountItems(CodeDeploymentResult result)
        => result.ObjectDeploymentResult.Count + result.EtlDeploymentResults.Count;

    internal static DeploymentReportRow MapToRow(ObjectDeploymentResult obj, DeploymentLocation? location = null)
    {
        var objectName = DeploymentReportName.For(obj);
        // The recorded source placement is used only when there is no target location; otherwise
        // the name is parsed by ResolvePlacement.
        var placement = location is null && obj.SourcePlacement is { } source
            ? (source.Database, source.Schema, FullyQualifiedName: objectName)
            : ResolvePlacement(objectName, obj.ObjectType, obj.DeployedDatabase, location);
        var database = DeploymentReportName.HasUnresolvedToken(placement.Database)
            ? string.Empty
            : placement.Database;
        var schema = DeploymentReportName.HasUnresolvedToken(placement.Schema)
            ? string.Empty
            : placement.Schema;
        var fqn = DeploymentReportName.HasUnresolvedToken(placement.FullyQualifiedName)
            ? string.Empty
            : placement.FullyQualifiedName;
        // This is false if the database or schema was blanked for an unresolved token, and in that
        // case no Snowsight link is built.
        var placementIsConcrete = database == placement.Database
            && schema == placement.Schema;
        // The error text wins over the skip reason. An unresolved-token warning is appended after
        // "; ", or stands alone when there is no other message.
        var baseMessage = obj.ErrorMessage ?? obj.SkipReason ?? string.Empty;
        if (DeploymentReportName.NeedsUnresolvedWarning(objectName, baseMessage))
        {
            var token = DeploymentReportName.UnresolvedTokenMessage(objectName);
            baseMessage = baseMessage.Length == 0 ? token : $"{baseMessage}; {token}";
        }

        // Deployed takes precedence over Skipped, and anything else is Failed. URL parts pass
        // through ResolveIdentifier, which unquotes or upper-cases them.
        return new DeploymentReportRow
        {
            ObjectName = objectName,
            ObjectType = obj.ObjectType.ToString(),
            Status = obj.Deployed ? StatusDeployed : obj.Skipped ? StatusSkipped : StatusFailed,
            ErrorMessage = baseMessage,
            Database = database,
            Schema = schema,
            Fqn = fqn,
            SnowsightUrl = location is null || !placementIsConcrete
                ? string.Empty
                : SnowsightUrlBuilder.BuildSchemaUrl(
                    location.Account,
                    ResolveIdentifier(database),
                    ResolveIdentifier(schema)) ?? string.Empty,
        };
    }

    internal static (string Database, string Schema, string FullyQualifiedName) ResolvePlacement(
        string objectName,
        TopLevelObjectType objectType,
        string? selectedDatabase,
        DeploymentLocation? location)
    {
        // Without a location, a Database object gets no placement at all.
        if (location is null && objectType == TopLevelObjectType.Database)
        {
            return (string.Empty, string.Empty, string.Empty);
        }

        var parts = SplitQualifiedName(objectName);
        // Reached only for a blank name; the placement then falls back to the location's values.
        if (parts.Count == 0)
            return (location?.Database ?? string.Empty, location?.Schema ?? string.Empty, string.Empty);

        var unqualified = parts[^1];
        // Part(1) is the second-to-last part and Part(2) the third-to-last; either is null when
        // the name is too short.
        string? Part(int fromEnd) => parts.Count > fromEnd ? parts[^(fromEnd + 1)] : null;
        var cloned = string.IsNullOrWhiteSpace(selectedDatabase) ? null : selectedDatabase;

        switch (objectType)
        {
            case TopLevelObjectType.Database:
                return (unqualified, string.Empty, unqualified);
            case TopLevelObjectType.Schema:
                // A non-blank selected database overrides the name and the location. For example,
                // schema "S1" with location database LDB gives (LDB, S1, "LDB.S1").
                var db = cloned ?? Part(1) ?? location?.Database ?? string.Empty;
                var schemaFqn = string.IsNullOrEmpty(db) ? string.Empty : $"{db}.{unqualified}";
                return (db, unqualified, schemaFqn);
            default:
                // Table "DB1.S1.T" gives (DB1, S1, "DB1.S1.T"), while a bare "T" with location
                // LDB.LS gives (LDB, LS, "LDB.LS.T").
                var schemaDb = cloned ?? Part(2) ?? location?.Database ?? string.Empty;
                var schema = Part(1) ?? location?.Schema ?? string.Empty;
                return (schemaDb, schema, BuildFullyQualifiedName(schemaDb, schema, unqualified));
        }
    }

    /// <summary>
    /// Splits on dots outside double quotes and keeps the quotes, so `"my.db".S.T` gives three
    /// parts. A doubled quote flips the flag twice, and a trailing dot yields an empty last part.
    /// </summary>
    internal static IReadOnlyList<string> SplitQualifiedName(string name)
    {
        var parts = new List<string>();
        if (string.IsNullOrWhiteSpace(name))
            return parts;

        var current = new StringBuilder();
        var insideQuotedIdentifier = false;
        var normalizedName = name.Trim();
        for (var i = 0; i < normalizedName.Length; i++)
        {
            var character = normalizedName[i];
            if (character == '"')
                insideQuotedIdentifier = !insideQuotedIdentifier;

            if (character == '.' && !insideQuotedIdentifier)
            {
                parts.Add(current.ToString().Trim());
                current.Clear();
            }
            else
            {
                current.Append(character);
            }
        }

        parts.Add(current.ToString().Trim());
        return parts;
    }

    /// <summary>
    /// A quoted part loses its quotes, keeps its case and has doubled quotes collapsed, so
    /// `"My""Db"` becomes My"Db. Unquoted parts are upper-cased, as Snowflake folds them, so sales
    /// becomes SALES.
    /// </summary>
    internal static string ResolveIdentifier(string part)
    {
        var normalizedPart = part.Trim();
        if (normalizedPart.Length >= 2 && normalizedPart[0] == '"' && normalizedPart[^1] == '"')
        {
            return normalizedPart[1..^1].Replace("\"\"", "\"");
        }

        return normalizedPart.ToUpperInvariant();
    }

    internal static DeploymentReportRow MapEtlToRow(EtlDeploymentResult etl, DeploymentLocation? location = null)
    {
        // Only parts whose Status is exactly "completed" are counted. For example, two of three
        // gives "2/3 parts deployed", and this text also serves as the failure message when
        // ErrorMessage is null.
        var completedParts = etl.Parts.Count(p => p.Status == "completed");
        var totalParts = etl.Parts.Count;
        var status = etl.Deployed ? StatusDeployed : StatusFailed;
        var error = etl.Deployed
            ? $"{completedParts}/{totalParts} parts deployed"
            : etl.ErrorMessage ?? $"{completedParts}/{totalParts} parts deployed";

        return new DeploymentReportRow
        {
            ObjectName = etl.Name,
            ObjectType = "EtlPackage",
            Status = status,
            ErrorMessage = error,
            Database = location?.Database ?? string.Empty,
            Schema = location?.Schema ?? string.Empty,
            Fqn = string.Empty,
            SnowsightUrl = location?.SnowsightUrl ?? string.Empty,
        };
    }

    /// <summary>
    /// Swaps a leading binding token in the first part for the deployed database. For example, a
    /// table named token.S.T with deployed database PROD becomes PROD.S.T.
    /// </summary>
    internal static string ApplyUnboundCatalog(
        string objectName,
        TopLevelObjectType objectType,
        string? deployedDatabase)
    {
        if (objectType == TopLevelObjectType.Database
            || string.IsNullOrWhiteSpace(deployedDatabase)
            || SnowflakeIdentifierFolding.IsBindingToken(deployedDatabase))
        {
            return objectName;
        }

        var parts = SplitQualifiedName(objectName);
        var minimumParts = objectType == TopLevelObjectType.Schema ? 2 : 3;
        // Schemas need two parts and other objects three, so the first part is a database. The
        // StartsWith check confirms that the untrimmed name really begins with that part before
        // slicing by its length.
        if (parts.Count < minimumParts
            || !SnowflakeIdentifierFolding.IsBindingToken(parts[0])
            || !objectName.StartsWith(parts[0] + ".", StringComparison.Ordinal))
        {
            return objectName;
        }

        return deployedDatabase + objectName[parts[0].Length..];
    }

    /// <summary>
    /// Returns an empty string when any part is empty, e.g. ("", "S", "T").
    /// </summary>
    internal static string BuildFullyQualifiedName(string database, string schema, string name)
        => !string.IsNullOrEmpty(database) && !string.IsNullOrEmpty(schema) && !string.IsNullOrEmpty(name)
            ? $"{database}.{schema}.{name}"
            : string.Empty;
}
