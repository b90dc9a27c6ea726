/*
 * Runs two interactive passes around a catalog fetch: PromptPreFetchFilters gathers an optional
 * schema scope and a required set of object types before the fetch, and SelectFromCatalog then
 * narrows the fetched selectors by a schema multi-select and a name pattern, prints a summary
 * table and asks for confirmation. Neither pass keeps state between calls; everything goes through
 * the supplied IAnsiConsole. Schema membership is decided by GetSchemaName and
 * IsInSelectedSchemas, and name filtering is delegated to ObjectNameMatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Spectre.Console;
using SpectreEx = Snowflake.SnowConvert.Cli.Console.Formatting.ConsoleFormatters;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
///     Provides interactive prompts for filtering and selecting database objects during code extraction.
///     Supports SQL Server-style hierarchical selection: pick a schema first, then object types,
///     then wildcard name filters. The schema scope step is optional and can be skipped.
/// </summary>
public static class InteractiveExtractionFilter
{
    private const int DefaultPageSize = 15;
    private const string MultiSelectInstructions =
        "[grey](Press [blue]<space>[/] to toggle, [green]<enter>[/] to confirm)[/]";

    /// <summary>
    ///     Filters gathered before the catalog fetch: schema (optional) and object types.
    /// </summary>
    public sealed record PreFetchFilters(string? Schema, TopLevelObjectType[] ObjectTypes);

    /// <summary>
    /// Returns null without prompting when the terminal is not interactive, so callers must treat
    /// null as "cannot continue"; otherwise the schema prompt always runs before the object-type
    /// prompt.
    /// </summary>
    public static PreFetchFilters? PromptPreFetchFilters(
        IAnsiConsole console,
        string? schemaPreFilter,
        string? objectTypePreFilter,
        IReadOnlyCollection<TopLevelObjectType> supportedTypes)
    {
        if (!console.Profile.Capabilities.Interactive)
        {
            console.MarkupLine(SpectreEx.ErrorColor(
                "Interactive mode requires an interactive terminal. Use --schema, --object-type, and --name flags instead."));
            return null;
        }

        console.Header("Code Extraction - Filters");

        var chosenSchema = PromptSchemaScope(console, schemaPreFilter);
        var chosenTypes = PromptObjectTypeSelection(console, objectTypePreFilter, supportedTypes);

        return new PreFetchFilters(chosenSchema, chosenTypes);
    }

    /// <summary>
    /// Returns an empty array, without asking for confirmation, when nothing survives the filters,
    /// and null only when the user declines, so callers can tell "nothing matched" from
    /// "cancelled".
    /// </summary>
    public static ObjectSelector[]? SelectFromCatalog(
        IAnsiConsole console,
        ObjectSelector[] selectors,
        string? namePreFilter)
    {
        console.Header("Code Extraction - Selection");

        var selectedSchemas = PromptSchemaSelection(console, selectors);
        // Reached only when no selector carries a schema name and none is database-level, because
        // the schema prompt is Required and offers every schema.
        if (selectedSchemas.Count == 0
            && selectors.All(s => s.ObjectType != TopLevelObjectType.Database))
        {
            return [];
        }

        // The set uses the default string comparer, so schema matching is case-sensitive, unlike
        // the case-insensitive name matching below.
        var selectedSchemaSet = selectedSchemas.ToHashSet();
        selectors =
        [
            .. selectors.Where(s => IsInSelectedSchemas(s, selectedSchemaSet)),
        ];

        // The name filter runs on the schema-filtered list, so the printed count is relative to
        // it: 40 selectors, 25 in the chosen schemas and 3 matching Emp* prints "3 of 25".
        var namePattern = PromptNameFilter(console, namePreFilter);
        if (!string.IsNullOrEmpty(namePattern))
        {
            var beforeCount = selectors.Length;
            selectors =
            [
                .. selectors.Where(s => ObjectNameMatcher.IsMatch(s.ObjectName, namePattern)),
            ];
            console.MarkupLine($"Filtered by name: {selectors.Length} of {beforeCount} objects match '{Markup.Escape(namePattern)}'");
        }

        console.Spacing();
        WriteSummary(console, selectedSchemas, namePattern, selectors.Length);

        // Confirmation is skipped when the list is empty, since there is nothing to extract.
        if (selectors.Length == 0)
        {
            return selectors;
        }

        console.Spacing();
        var proceed = console.Confirm(
            $"Proceed with extraction of {SpectreEx.Bold(selectors.Length.ToString())} objects?",
            defaultValue: true);

        return proceed ? selectors : null;
    }

    /// <summary>
    /// The pre-filter is offered as the prompt's default; blank or whitespace-only input becomes
    /// null, meaning no schema limit.
    /// </summary>
    private static string? PromptSchemaScope(IAnsiConsole console, string? schemaPreFilter)
    {
        console.MarkupLine(SpectreEx.Dim("Specify a schema to limit the catalog fetch, or press Enter for all schemas."));

        var prompt = new TextPrompt<string>("> Schema:")
            .PromptStyle(new Style(foreground: Color.Teal))
            .AllowEmpty();

        if (!string.IsNullOrEmpty(schemaPreFilter))
        {
            prompt.DefaultValue(schemaPreFilter);
        }

        var result = console.Prompt(prompt);
        return string.IsNullOrWhiteSpace(result) ? null : result;
    }

    private static TopLevelObjectType[] PromptObjectTypeSelection(
        IAnsiConsole console,
        string? objectTypePreFilter,
        IReadOnlyCollection<TopLevelObjectType> supportedTypes)
    {
        // Sorting by enum value keeps the choice order stable whatever order supportedTypes has;
        // with no supported types no prompt is shown.
        var orderedTypes = supportedTypes.OrderBy(t => t).ToList();
        if (orderedTypes.Count == 0)
        {
            return [];
        }

        // Every type starts selected; a pre-filter narrows this only when it parses and names at
        // least one supported type, so a pre-filter naming only unsupported types leaves all of
        // them selected.
        List<TopLevelObjectType> preSelected = orderedTypes;
        if (!string.IsNullOrEmpty(objectTypePreFilter)
            && TopLevelObjectTypeExtensions.TryParseObjectTypes(objectTypePreFilter, out var parsed, out _))
        {
            var parsedSet = parsed.ToHashSet();
            var matching = orderedTypes.Where(t => parsedSet.Contains(t)).ToList();
            if (matching.Count > 0)
            {
                preSelected = matching;
            }
        }

        // Required forces at least one type to be chosen, and the converter shows each enum's
        // name.
        var prompt = new MultiSelectionPrompt<TopLevelObjectType>()
            .Title($"Select {SpectreEx.Bold("object types")} to extract:")
            .PageSize(DefaultPageSize)
            .InstructionsText(MultiSelectInstructions)
            .Required()
            .UseConverter(t => t.ToString())
            .AddChoices(orderedTypes);

        foreach (var type in preSelected)
        {
            prompt.Select(type);
        }

        return [.. console.Prompt(prompt)];
    }

    /// <summary>
    /// Database-level selectors yield null, so they never appear as schema choices.
    /// </summary>
    internal static string? GetSchemaName(ObjectSelector selector)
    {
        // Schema-scoped kinds carry their own name; per-schema kinds use ParentSchema.
        return selector.ObjectType switch
        {
            TopLevelObjectType.Database => null,
            TopLevelObjectType.Schema => selector.ObjectName,
            _ => selector.ParentSchema,
        };
    }

    /// <summary>
    /// Mirrors GetSchemaName: database-level selectors are always kept, schema selectors are
    /// matched by their own name, and everything else by ParentSchema, with a null ParentSchema
    /// excluded.
    /// </summary>
    internal static bool IsInSelectedSchemas(ObjectSelector selector, HashSet<string> selectedSchemas)
    {
        return selector.ObjectType switch
        {
            TopLevelObjectType.Database => true,
            TopLevelObjectType.Schema => selectedSchemas.Contains(selector.ObjectName),
            _ => selector.ParentSchema is not null && selectedSchemas.Contains(selector.ParentSchema),
        };
    }

    /// <summary>
    /// Offers the distinct non-empty schema names in ordinal order, all preselected so Enter keeps
    /// everything; an empty list is returned without prompting.
    /// </summary>
    private static List<string> PromptSchemaSelection(IAnsiConsole console, ObjectSelector[] selectors)
    {
        var schemas = selectors
            .Select(GetSchemaName)
            .Where(s => !string.IsNullOrEmpty(s))
            .Select(s => s!)
            .Distinct()
            .OrderBy(s => s, StringComparer.Ordinal)
            .ToList();

        if (schemas.Count == 0)
        {
            return schemas;
        }

        var prompt = new MultiSelectionPrompt<string>()
            .Title($"Select {SpectreEx.Bold("schemas")} to include:")
            .PageSize(DefaultPageSize)
            .InstructionsText(MultiSelectInstructions)
            .Required()
            .AddChoices(schemas);

        foreach (var schema in schemas)
        {
            prompt.Select(schema);
        }

        return console.Prompt(prompt);
    }

    /// <summary>
    /// Blank or whitespace-only input becomes null, which SelectFromCatalog treats as no name
    /// filtering.
    /// </summary>
    private static string? PromptNameFilter(IAnsiConsole console, string? namePreFilter)
    {
        console.MarkupLine(SpectreEx.Dim(
            "Filter by object name (exact match). Use * for wildcards (e.g. Emp* or *Employee*). Press Enter to skip."));

        var prompt = new TextPrompt<string>("> Name pattern:")
            .PromptStyle(new Style(foreground: Color.Teal))
            .AllowEmpty();

        if (!string.IsNullOrEmpty(namePreFilter))
        {
            prompt.DefaultValue(namePreFilter);
        }

        var result = console.Prompt(prompt);
        return string.IsNullOrWhiteSpace(result) ? null : result;
    }

    /// <summary>
    /// An empty schema list leaves the Schemas cell blank, and a missing pattern shows "(none)".
    /// </summary>
    private static void WriteSummary(
        IAnsiConsole console,
        List<string> selectedSchemas,
        string? namePattern,
        int objectCount)
    {
        var table = SpectreEx.CreateTable()
            .AddColumn(new TableColumn("Filter").LeftAligned())
            .AddColumn(new TableColumn("Value").LeftAligned());

        SpectreEx.AddSafeRow(table, "Schemas", string.Join(", ", selectedSchemas));
        SpectreEx.AddSafeRow(table, "Name Filter", namePattern ?? "(none)");
        SpectreEx.AddSafeRow(table, "Objects to extract", objectCount.ToString());

        console.Write(table);
    }
}
