/*
 * Maps TopLevelObjectType values to lowercase, hyphenated text in singular and plural forms, flags
 * the callable kinds, and parses comma-separated type lists. The two mapping switches are separate
 * tables, so a new enum member needs an arm in each. Without one, each switch falls back to the
 * lowercased member name, and the plural form just appends "s". Parsing normalizes each entry,
 * then does a case-insensitive enum lookup. It keeps each type once, in first-seen order, and
 * collects every unrecognized entry rather than stopping at the first.
 */
namespace Snowflake.SnowConvert.Databases.Abstractions.Models;

/// <summary>
/// Extension methods for TopLevelObjectType
/// </summary>
public static class TopLevelObjectTypeExtensions
{
    /// <summary>
    /// Converts the TopLevelObjectType to a JSON string representation
    /// </summary>
    /// <param name="type">The TopLevelObjectType value</param>
    /// <returns>JSON string representation</returns>
    public static string ToJsonString(this TopLevelObjectType type)
    {
        // Multiword members get hyphens, e.g. MaterializedView gives "materialized-view". The
        // fallback would give "materializedview" for an unlisted multiword member.
        return type switch
        {
            TopLevelObjectType.Database => "database",
            TopLevelObjectType.Schema => "schema",
            TopLevelObjectType.Table => "table",
            TopLevelObjectType.View => "view",
            TopLevelObjectType.MaterializedView => "materialized-view",
            TopLevelObjectType.Function => "function",
            TopLevelObjectType.Procedure => "procedure",
            TopLevelObjectType.Macro => "macro",
            TopLevelObjectType.Stage => "stage",
            TopLevelObjectType.UdfHelper => "udf-helper",
            TopLevelObjectType.Other => "other",
            TopLevelObjectType.Sequence => "sequence",
            TopLevelObjectType.TableType => "table-type",
            TopLevelObjectType.AliasType => "alias-type",
            TopLevelObjectType.Trigger => "trigger",
            TopLevelObjectType.Package => "package",
            TopLevelObjectType.Synonym => "synonym",
            TopLevelObjectType.UserType => "user-type",
            TopLevelObjectType.JoinIndex => "join-index",
            TopLevelObjectType.Index => "index",
            TopLevelObjectType.ExternalTable => "external-table",
            TopLevelObjectType.ExternalDataSource => "external-data-source",
            TopLevelObjectType.DynamicView => "dynamic-view",
            TopLevelObjectType.TemporalTable => "temporal-table",
            TopLevelObjectType.TypeBody => "type-body",
            TopLevelObjectType.PackageBody => "package-body",
            TopLevelObjectType.DbLink => "db-link",
            TopLevelObjectType.Job => "job",
            TopLevelObjectType.Constraint => "constraint",
            TopLevelObjectType.Role => "role",
            TopLevelObjectType.Grant => "grant",
            TopLevelObjectType.Pipe => "pipe",
            TopLevelObjectType.Stream => "stream",
            TopLevelObjectType.Task => "task",
            TopLevelObjectType.FileFormat => "file-format",
            TopLevelObjectType.Policy => "policy",
            TopLevelObjectType.Tag => "tag",
            TopLevelObjectType.Alert => "alert",
            TopLevelObjectType.Integration => "integration",
            TopLevelObjectType.Mapping => "mapping",
            TopLevelObjectType.Workflow => "workflow",
            TopLevelObjectType.Query => "query",
            TopLevelObjectType.ParallelJob => "parallel-job",
            TopLevelObjectType.SequenceJob => "sequence-job",
            TopLevelObjectType.SharedContainer => "shared-container",
            _ => type.ToString().ToLowerInvariant()
        };
    }

    /// <summary>
    /// Gets the plural form of the TopLevelObjectType
    /// </summary>
    /// <param name="type">The TopLevelObjectType value</param>
    /// <returns>Plural form string</returns>
    public static string ToPlural(this TopLevelObjectType type)
    {
        // Irregular plurals are spelled out, e.g. Query gives "queries", Policy gives "policies",
        // TypeBody gives "type-bodies" and Index gives "indexes". Other stays "other". The
        // fallback only appends "s", so an unlisted member ending in "y" would end in "ys".
        return type switch
        {
            TopLevelObjectType.Database => "databases",
            TopLevelObjectType.Schema => "schemas",
            TopLevelObjectType.Table => "tables",
            TopLevelObjectType.View => "views",
            TopLevelObjectType.MaterializedView => "materialized-views",
            TopLevelObjectType.Function => "functions",
            TopLevelObjectType.Procedure => "procedures",
            TopLevelObjectType.Macro => "macros",
            TopLevelObjectType.Stage => "stages",
            TopLevelObjectType.UdfHelper => "udf-helpers",
            TopLevelObjectType.Sequence => "sequences",
            TopLevelObjectType.TableType => "table-types",
            TopLevelObjectType.AliasType => "alias-types",
            TopLevelObjectType.Trigger => "triggers",
            TopLevelObjectType.Package => "packages",
            TopLevelObjectType.Synonym => "synonyms",
            TopLevelObjectType.UserType => "user-types",
            TopLevelObjectType.JoinIndex => "join-indexes",
            TopLevelObjectType.Index => "indexes",
            TopLevelObjectType.ExternalTable => "external-tables",
            TopLevelObjectType.ExternalDataSource => "external-data-sources",
            TopLevelObjectType.DynamicView => "dynamic-views",
            TopLevelObjectType.TemporalTable => "temporal-tables",
            TopLevelObjectType.TypeBody => "type-bodies",
            TopLevelObjectType.PackageBody => "package-bodies",
            TopLevelObjectType.DbLink => "db-links",
            TopLevelObjectType.Job => "jobs",
            TopLevelObjectType.Constraint => "constraints",
            TopLevelObjectType.Role => "roles",
            TopLevelObjectType.Grant => "grants",
            TopLevelObjectType.Pipe => "pipes",
            TopLevelObjectType.Stream => "streams",
            TopLevelObjectType.Task => "tasks",
            TopLevelObjectType.FileFormat => "file-formats",
            TopLevelObjectType.Policy => "policies",
            TopLevelObjectType.Tag => "tags",
            TopLevelObjectType.Alert => "alerts",
            TopLevelObjectType.Integration => "integrations",
            TopLevelObjectType.Other => "other",
            TopLevelObjectType.Mapping => "mappings",
            TopLevelObjectType.Workflow => "workflows",
            TopLevelObjectType.Query => "queries",
            TopLevelObjectType.ParallelJob => "parallel-jobs",
            TopLevelObjectType.SequenceJob => "sequence-jobs",
            TopLevelObjectType.SharedContainer => "shared-containers",
            _ => type.ToString().ToLowerInvariant() + "s"
        };
    }

    /// <summary>
    /// Determines if the object type is callable (functions, procedures, macros)
    /// </summary>
    /// <param name="type">The TopLevelObjectType value</param>
    /// <returns>True if the object is callable</returns>
    public static bool IsCallable(this TopLevelObjectType type)
    {
        // Only these three members return true; all others, including Trigger, Package and
        // UdfHelper, return false.
        return type == TopLevelObjectType.Function
            || type == TopLevelObjectType.Procedure
            || type == TopLevelObjectType.Macro;
    }

    /// <summary>
    /// Parses a comma-separated string of object types into an array of TopLevelObjectType values
    /// </summary>
    /// <param name="input">Comma-separated string of object types</param>
    /// <param name="parsedTypes">Array to store successfully parsed types</param>
    /// <param name="invalidTypes">Array to store invalid type names</param>
    /// <returns>True if the entire input string is valid</returns>
    public static bool TryParseObjectTypes(
        string input,
        out TopLevelObjectType[] parsedTypes,
        out string[] invalidTypes
    )
    {
        // parsed holds each type once, in order of first appearance.
        List<TopLevelObjectType> parsed = new List<TopLevelObjectType>();
        List<string> invalid = new List<string>();

        // Empty pieces and surrounding whitespace are dropped, so " table, ,view " gives two
        // entries. An empty or all-comma input gives none and returns true with both arrays empty.
        string[] values = input.Split(
            ',',
            StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries
        );

        foreach (var value in values)
        {
            // Inner spaces and underscores are removed, so "materialized view" and
            // "MATERIALIZED_VIEW" both match MaterializedView under the case-insensitive parse
            // below.
            var normalized = value.Replace(" ", "").Replace("_", "");
            // Enum.TryParse also accepts numeric text, so a digit string parses to the member with
            // that value, or to an undefined value if none has it.
            if (Enum.TryParse<TopLevelObjectType>(normalized, true, out TopLevelObjectType type))
            {
                // Repeats are dropped silently, e.g. "table,TABLE" yields a single Table and still
                // counts as valid.
                if (!parsed.Contains(type))
                {
                    parsed.Add(type);
                }
            }
            else
            {
                // The trimmed entry as typed is stored, not its normalized form, so reported names
                // match the input.
                invalid.Add(value);
            }
        }

        // Both out arrays are assigned on every path, even when the result is false, so callers
        // can read the parsed types and the invalid names together.
        parsedTypes = parsed.ToArray();
        invalidTypes = invalid.ToArray();

        // The result depends only on whether any entry failed, e.g. "view,foo" returns false with
        // parsedTypes [View] and invalidTypes ["foo"].
        return invalid.Count == 0;
    }
}
