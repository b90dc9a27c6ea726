/*
 * Turns a relational object contract into Snowflake CREATE TABLE statements for snapshot landing
 * tables, or into a sorted list of validation errors and no SQL. Build picks the eligible tables,
 * runs two checks, and renders one statement per landing table only when both checks pass. The
 * first check looks for landing names shared by several objects or tables with no columns. The
 * second looks for conflicting column types across fragments of the same object. Identifier
 * quoting and the null-separated landing key are shared by validation, grouping and rendering.
 */
using System.Text;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

/// <summary>
/// Generates explicit-column Snowflake DDL for relational landing tables.
/// </summary>
public static class RelationalLandingTablesDdlBuilder
{
    /// <summary>
    /// Output is deterministic: errors are de-duplicated and sorted ordinally, and statements are
    /// sorted by landing key and separated by a blank line.
    /// </summary>
    public static RelationalLandingTablesDdlBuildResult Build(
        RelationalObjectContract contract,
        IEnumerable<RelationalObject>? sourceFragments = null
    )
    {
        ArgumentNullException.ThrowIfNull(contract);

        // Only resolved tables that are ingested as snapshots and have a landing identity qualify,
        // so the later null-forgiving Landing! accesses are safe.
        var candidates = contract
            .Objects.Where(relationalObject =>
                relationalObject is
                {
                    Kind: RelationalObjectKind.Table,
                    ResolutionState: RelationalObjectResolutionState.Resolved,
                    Ingestion:
                    {
                        State: RelationalObjectIngestionState.Ingestion,
                        Mode: RelationalObjectIngestionMode.Snapshot,
                        Landing: not null,
                    },
                }
            )
            .ToList();
        var contractValidationErrors = ValidateCandidates(candidates);
        // The schema check covers every table in the given fragments, or in the contract when none
        // are given, whether or not it qualified as a candidate.
        var objectsForSchemaValidation = sourceFragments ?? contract.Objects;
        var schemaValidationErrors = ValidateSchemaConflicts(objectsForSchemaValidation);
        // The same message can arise from both checks, so the merged list is de-duplicated before
        // sorting.
        var validationErrors = contractValidationErrors
            .Concat(schemaValidationErrors)
            .Distinct(StringComparer.Ordinal)
            .OrderBy(error => error, StringComparer.Ordinal)
            .ToList();
        if (validationErrors.Count > 0)
        {
            // Any error suppresses all SQL, so callers never get partial DDL.
            return new(string.Empty, validationErrors);
        }

        // Validation has already rejected landing keys shared by different Ids, so each group here
        // holds copies of one Id, and First picks the one whose columns are rendered.
        var statements = candidates
            .GroupBy(
                relationalObject => LandingSortKey(relationalObject.Ingestion.Landing!),
                StringComparer.OrdinalIgnoreCase
            )
            .Select(group => group.First())
            .OrderBy(relationalObject => LandingSortKey(relationalObject.Ingestion.Landing!), StringComparer.OrdinalIgnoreCase)
            .ThenBy(relationalObject => LandingSortKey(relationalObject.Ingestion.Landing!), StringComparer.Ordinal)
            .Select(BuildStatement);

        return new(string.Join("\n\n", statements), []);
    }

    /// <summary>
    /// Fragments are grouped by Id. Within one Id, columns are matched case-insensitively, so
    /// "Amount" and "amount" are compared. A name is reported when its columns map to more than one
    /// distinct type string, e.g. "A" in one fragment and "B" in another gives "...column 'Amount':
    /// A, B.".
    /// </summary>
    private static IReadOnlyList<string> ValidateSchemaConflicts(
        IEnumerable<RelationalObject> sourceFragments
    ) =>
        sourceFragments
            .Where(relationalObject => relationalObject.Kind == RelationalObjectKind.Table)
            .GroupBy(relationalObject => relationalObject.Id, StringComparer.Ordinal)
            .SelectMany(objectGroup =>
                objectGroup
                    .SelectMany(relationalObject => relationalObject.ProjectedColumns)
                    .GroupBy(column => column.Name, StringComparer.OrdinalIgnoreCase)
                    .Where(columnGroup => columnGroup.Select(ColumnSchemaKey).Distinct(StringComparer.Ordinal).Skip(1).Any())
                    .Select(columnGroup =>
                        $"Physical object '{objectGroup.Key}' has conflicting ETL schemas for column " +
                        $"'{columnGroup.Key}': {string.Join(", ", columnGroup.Select(ColumnSchemaKey).Distinct(StringComparer.Ordinal).OrderBy(value => value, StringComparer.Ordinal))}."
                    )
            )
            .OrderBy(error => error, StringComparer.Ordinal)
            .ToList();

    /// <summary>
    /// Schemas are compared by the rendered Snowflake type, so source types that map to the same
    /// string do not conflict.
    /// </summary>
    private static string ColumnSchemaKey(RelationalObjectProjectedColumn column) =>
        RelationalLandingColumnTypeMapper.Map(column);

    private static IReadOnlyList<string> ValidateCandidates(
        IReadOnlyList<RelationalObject> candidates
    )
    {
        List<string> validationErrors = [];
        // Landing keys are compared case-insensitively, so db.s.T and DB.S.t count as the same
        // landing table.
        foreach (var group in candidates.GroupBy(
            relationalObject =>
                LandingSortKey(relationalObject.Ingestion.Landing!),
            StringComparer.OrdinalIgnoreCase
        ))
        {
            var objectIds = group
                .Select(relationalObject => relationalObject.Id)
                .Distinct(StringComparer.Ordinal)
                .OrderBy(id => id, StringComparer.Ordinal)
                .ToList();
            if (objectIds.Count > 1)
            {
                validationErrors.Add(
                    "Landing DDL cannot be generated for '" +
                    $"{FormatLandingIdentity(group.First().Ingestion.Landing!)}' " +
                    $"because it is assigned to several physical objects: {string.Join(", ", objectIds)}."
                );
            }
        }

        // A table without projected columns would render an empty column list, so it is reported
        // instead.
        validationErrors.AddRange(candidates
            .Where(relationalObject => relationalObject.ProjectedColumns.Count == 0)
            .Select(relationalObject =>
                $"Landing table '{FormatLandingIdentity(relationalObject.Ingestion.Landing!)}' " +
                $"has no projected ETL columns for physical object '{relationalObject.Id}'."));

        return validationErrors
            .Distinct(StringComparer.Ordinal)
            .OrderBy(error => error, StringComparer.Ordinal)
            .ToList();
    }

    private static string BuildStatement(RelationalObject relationalObject)
    {
        var landing = relationalObject.Ingestion.Landing!;
        var builder = new StringBuilder();
        // The first line of each statement is a SQL comment recording the schema origin.
        builder.AppendLine(
            $"-- schemaOrigin: {ToSchemaOriginValue(landing.SchemaOrigin)}"
        );
        builder.Append($"CREATE TABLE IF NOT EXISTS ");
        builder.AppendLine($"{FormatLandingIdentity(landing)} (");

        // Sorting case-insensitively and then ordinally fixes the column order, e.g. b, A, a
        // renders as A, a, b.
        var columns = relationalObject
            .ProjectedColumns
            .OrderBy(column => column.Name, StringComparer.OrdinalIgnoreCase)
            .ThenBy(column => column.Name, StringComparer.Ordinal)
            .ToList();
        for (var index = 0; index < columns.Count; index++)
        {
            var column = columns[index];
            builder.Append("  ");
            builder.Append(FormatIdentifier(column.Name));
            builder.Append(' ');
            builder.Append(RelationalLandingColumnTypeMapper.Map(column));
            // A comma follows every column except the last, which keeps the list valid SQL.
            if (index < columns.Count - 1)
            {
                builder.Append(',');
            }
            builder.AppendLine();
        }

        builder.Append(");");
        return builder.ToString();
    }

    /// <summary>
    /// Only EtlColumns has a rendering; any other value throws rather than emitting an unlabeled
    /// table.
    /// </summary>
    private static string ToSchemaOriginValue(
        RelationalLandingSchemaOrigin schemaOrigin
    ) =>
        schemaOrigin switch
        {
            RelationalLandingSchemaOrigin.EtlColumns => "etlColumns",
            _ => throw new ArgumentOutOfRangeException(
                nameof(schemaOrigin),
                schemaOrigin,
                "Unknown relational landing schema origin."
            ),
        };

    /// <summary>
    /// The '\0' separator keeps the parts apart, so ("a.b","c") and ("a","b.c") give different
    /// keys, which a dot separator would merge.
    /// </summary>
    private static string LandingSortKey(RelationalLandingIdentity landing) =>
        string.Join(
            '\0',
            landing.Database,
            landing.Schema,
            landing.Table
        );

    /// <summary>
    /// Produces the quoted database.schema.table form used in the DDL and in error messages.
    /// </summary>
    private static string FormatLandingIdentity(RelationalLandingIdentity landing) =>
        string.Join(
            '.',
            FormatIdentifier(landing.Database),
            FormatIdentifier(landing.Schema),
            FormatIdentifier(landing.Table)
        );

    /// <summary>
    /// A name stays bare only if it starts with an ASCII letter or underscore and contains only
    /// ASCII letters, digits, '$' or '_'. Anything else is double-quoted with inner quotes doubled:
    /// my col becomes "my col", a"b becomes "a""b", and an empty name becomes "".
    /// </summary>
    private static string FormatIdentifier(string identifier) =>
        identifier.Length > 0 &&
        (char.IsAsciiLetter(identifier[0]) || identifier[0] == '_') &&
        identifier.All(character =>
            char.IsAsciiLetterOrDigit(character) || character == '$' || character == '_')
            ? identifier
            : "\"" + identifier.Replace("\"", "\"\"", StringComparison.Ordinal) + "\"";
}

/// <summary>
/// Deterministic DDL rendering and validation details for landing tables.
/// </summary>
public sealed record RelationalLandingTablesDdlBuildResult(
    string Sql,
    IReadOnlyList<string> ValidationErrors
);
