/*
 * Lists the project's registered code units for the find command, optionally filtered by a WHERE
 * clause, and shows them as a JSON result or a console table. ExecuteCommandAsync first rejects a
 * WHERE clause on code-conversion-only projects. It then asks the registry provider for all
 * matches and caps the list at 100 unless NoLimit is set. Each unit becomes an item with a display
 * name and an object type. The JSON envelope always receives the result, and console output is
 * written only when JSON output is inactive.
 */
using Snowflake.SnowConvert.Cli.Console;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Extensions;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.Cli.Commands.Code.Find;

public class FindCommand : SimpleCommandBase<FindCommandSettings>
{
    private readonly ICodeUnitRegistryProvider _registryProvider;

    public FindCommand(CommandDependencies dependencies, ICodeUnitRegistryProvider registryProvider) : base(dependencies)
    {
        _registryProvider = registryProvider;
    }

    protected override string CommandName => "Find";

    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.MetadataPreferred;

    protected override bool SupportsOfflineMode => true;

    protected override Task<Result> ExecuteCommandAsync(CommandContext context, FindCommandSettings settings,
        CancellationToken cancellationToken)
    {
        // A WHERE clause that is empty or only whitespace counts as no filter, so it is not
        // rejected here.
        if (!string.IsNullOrWhiteSpace(settings.WhereClause) &&
            ProjectMetadata.EffectiveProjectType == ProjectType.CodeConversionOnly)
        {
            return Task.FromResult(Result.Failure(
                "PRJ0020"));
        }

        Result<IReadOnlyList<CodeUnit>> filterResult =
            _registryProvider.FindAll(ProjectRoot, new FindOptions
            {
                Filter = settings.WhereClause
            });

        if (!filterResult.Ok)
        {
            return Task.FromResult(Result.Failure(filterResult.Error));
        }

        var matched = filterResult.Data.ToList();
        // For example, 250 matches without NoLimit keep the first 100 and set truncated. Exactly
        // 100 matches are kept whole with truncated false.
        var truncated = !settings.NoLimit && matched.Count > 100;
        if (truncated)
        {
            matched = matched.Take(100).ToList();
        }

        var items = matched.Select(codeUnit =>
        {
            var id = codeUnit.Id;
            // The target name is preferred, then the source name. "N/A" is used when both are
            // null, empty or whitespace.
            var fullyQualifiedName =
                string.IsNullOrWhiteSpace(codeUnit.GetFullyQualifiedTargetName())
                    ? string.IsNullOrWhiteSpace(codeUnit.GetFullyQualifiedSourceName())
                        ? "N/A"
                        : codeUnit.GetFullyQualifiedSourceName()!
                    : codeUnit.GetFullyQualifiedTargetName()!;
            // The source object type wins over the target's, and "Unknown" is used when neither
            // side has one.
            var objectType =
                codeUnit.Source?.ObjectType is { } sourceObjectType
                    ? sourceObjectType.ToString()
                    : codeUnit.Target?.ObjectType is { } targetObjectType
                        ? targetObjectType.ToString()
                        : "Unknown";

            return new FindCodeUnitJsonItem(id, fullyQualifiedName, objectType);
        }).ToList();

        // The reported count is the number of items after truncation, not the total number of
        // matches.
        JsonEnvelope.SetResult(new FindCommandJsonResult(items, items.Count, truncated));

        // With JSON output active, the command writes nothing to the console.
        if (JsonEnvelope.IsActive)
        {
            return Task.FromResult(Result.Success());
        }

        if (items.Count == 0)
        {
            // The warning names the WHERE clause only when a filter was actually given.
            var message = string.IsNullOrWhiteSpace(settings.WhereClause)
                ? "No code units found"
                : "No code units found matching the WHERE clause.";
            Console.MarkupLine(ConsoleFormatters.WarningColor(message));
            return Task.FromResult(Result.Success());
        }

        var table = ConsoleFormatters.CreateTable()
            .AddColumn("Id")
            .AddColumn("Fully Qualified Name")
            .AddColumn("Object Type");

        foreach (var item in items)
        {
            ConsoleFormatters.AddSafeRow(table, item.Id, item.FullyQualifiedName, item.ObjectType ?? "N/A");
        }

        Console.Write(table);
        return Task.FromResult(Result.Success());
    }
}

/// <summary>
/// The 'find' --json contract's items. The ObjectType fallback resolution
/// (source, then target, then "Unknown") is shared by the human table and this JSON item.
/// </summary>
public sealed record FindCodeUnitJsonItem(string Id, string FullyQualifiedName, string ObjectType);
