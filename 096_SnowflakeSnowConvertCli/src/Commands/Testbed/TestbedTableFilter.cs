#nullable enable
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Extensions;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Results;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

/// <summary>
/// Interprets the <c>--where</c> selection option for the testbed commands against the
/// Code Unit Registry.
/// </summary>
internal sealed class TestbedTableFilter
{
    /// <summary>
    /// Only assigned in the constructor.
    /// </summary>
    private ICodeUnitRegistryProvider _registryProvider;

    public TestbedTableFilter(ICodeUnitRegistryProvider registryProvider)
    {
        _registryProvider = registryProvider;
    }

    /// <summary>
    /// Resolves the ids of the table units the filter selects. The registry must already be
    /// initialized.
    /// </summary>
    public Result<IReadOnlyList<string>> ResolveTables(string projectRoot, string? where)
    {
        // Checked first so an uninitialized project reports CRG1001 instead of a query error.
        if (!_registryProvider.IsRegistryInitialized(projectRoot))
        {
            return Result<IReadOnlyList<string>>.Failure(
                "CRG1001",
                "The Code Unit Registry must be initialized. Run 'scai code add' or 'scai code convert' first.");
        }

        // A null where is passed through unchanged; how the registry handles it is left to the
        // provider.
        var queryResult = _registryProvider.FindAll(projectRoot, new FindOptions { Filter = where });
        if (!queryResult.Ok)
        {
            return Result<IReadOnlyList<string>>.Failure(queryResult.Error);
        }

        var table = new List<string>();
        foreach (var unit in queryResult.Data!)
        {
            // Only units that are tables on the source or the target side are selected.
            if (unit.Source?.ObjectType != ObjectType.Table && unit.Target?.ObjectType != ObjectType.Table)
            {
                continue;
            }

            if (!string.IsNullOrWhiteSpace(unit.Id))
            {
                // Ids are added in registry order without de-duplication, so repeated ids stay
                // repeated.
                table.Add(unit.Id!);
                continue;
            }

            // Fall back to the fully qualified source name when the unit has no id.
            var sourceName = unit.GetFullyQualifiedSourceName();
            // A unit with neither an id nor a source name is dropped silently.
            if (!string.IsNullOrWhiteSpace(sourceName))
            {
                table.Add(sourceName!);
            }
        }

        return Result<IReadOnlyList<string>>.Success(table);
    }
}
