/*
 * Turns mined JSON row sets into table states for the faker backend. Build skips any source whose
 * object name is null or blank and passes the rest to Table, which keeps only named columns and
 * uses them two ways. Columns not marked AsJson become generated columns through ToColumn, while
 * every named column, AsJson or not, is recorded with its JSON path in the attached document
 * state. Each mining issue becomes one diagnostic.
 */
using Snowflake.SnowConvert.Testbed.Spec.Enrichment;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Builds the backend-free synthesis state of one mined JSON row set (OAPEN-JSON-TABLE-CONTENT).
/// A row set is a plain table with a stamped faker provenance tag and an attached provenance
/// document; its columns were computed by the Java miner, so they are taken verbatim.
/// </summary>
internal sealed class JsonSourceTableBuilder
{
    public IReadOnlyList<TestbedTableState> Build(
        IReadOnlyList<ArtifactJsonSource> sources,
        string? artifactsPath)
    {
        var tables = new List<TestbedTableState>();

        foreach (var source in sources)
        {
            var identity = source.Object;
            // A source without a usable object name yields no table and no diagnostic, so the
            // result can be shorter than the input list.
            if (identity is null || string.IsNullOrWhiteSpace(identity))
            {
                continue;
            }

            tables.Add(Table(source, identity, artifactsPath));
        }

        return tables;
    }

    private static TestbedTableState Table(ArtifactJsonSource source, string identity, string? artifactsPath)
    {
        var columns = new List<(string Name, ArtifactJsonColumn Declaration)>();
        // A null column list counts as empty, and declarations with a blank name are dropped from
        // both the generated columns and the document columns.
        foreach (var declaration in source.Columns ?? Array.Empty<ArtifactJsonColumn>())
        {
            var name = declaration.Name;
            if (name is not null && !string.IsNullOrWhiteSpace(name))
            {
                columns.Add((name, declaration));
            }
        }

        // Backend, seed and row count are the same constants for every row set. A document column
        // without a path gets one built from its name, so a column ID with no path maps to $.ID.
        return new TestbedTableState
        {
            Object = identity,
            ObjectType = "TABLE",
            Backend = "faker",
            Seed = 42,
            RowCount = 500,
            Columns = [.. columns
                .Where(declaration => !declaration.Declaration.AsJson)
                .Select(declaration => ToColumn(declaration.Name, declaration.Declaration))],
            Diagnostics =
            [
                .. (source.Issues ?? Array.Empty<string>())
                    .Select(issue => $"JSON row set '{source.Object}' of '{source.View}': mining reported '{issue}'.")
            ],
            ArtifactsPath = artifactsPath,
            JsonDocument = new JsonDocumentState
            {
                View = source.View,
                FilePath = source.FilePath,
                FileOption = source.FileOption,
                RootPath = source.RootPath,
                ParentObject = source.ParentObject,
                ParentColumn = source.ParentColumn,
                Columns = [.. columns.Select(declaration => new JsonDocumentColumnState
                {
                    Name = declaration.Name,
                    Path = declaration.Declaration.Path is { } path && !string.IsNullOrWhiteSpace(path)
                        ? path
                        : $"$.{declaration.Name}",
                    AsJson = declaration.Declaration.AsJson,
                })],
            },
        };
    }

    /// <summary>
    /// Generated columns are never nullable, and their null fraction is the spec default for a
    /// non-nullable column without a default.
    /// </summary>
    private static ColumnState ToColumn(string name, ArtifactJsonColumn column)
    {
        var plan = new ColumnState
        {
            Name = name,
            Type = column.Type ?? string.Empty,
            Nullable = false,
            NullFraction = SpecDefaults.InitialNullFraction(nullable: false, hasDefault: false),
            IsInteger = column.IsInteger,
            IsNumber = column.IsNumber,
            IsString = column.IsString,
            IsDate = column.IsDate,
            IsDatetime = column.IsDatetime,
            IsBoolean = column.IsBoolean,
            IsBinary = column.IsBinary,
            Precision = column.Precision,
            Scale = column.Scale,
        };

        // Only a non-binary string column whose ConvertedTo is numeric or integer is retyped.
        // Anything else, including a string converted to a date, keeps the plan as declared.
        if (column is not { IsString: true, IsBinary: false } || column.ConvertedTo is not { } conversion || !(conversion.IsNumber || conversion.IsInteger))
        {
            return plan;
        }

        // The copy takes the conversion's type when it has one, and takes its precision, scale and
        // integer bounds even when they are null. A string column converted to an integer
        // therefore ends with IsString false and both IsNumber and IsInteger true.
        return plan with
        {
            Type = conversion.Type ?? plan.Type,
            IsString = false,
            IsInteger = conversion.IsInteger,
            IsNumber = true,
            Precision = conversion.Precision,
            Scale = conversion.Scale,
            IntegerLow = conversion.IntegerLow,
            IntegerHigh = conversion.IntegerHigh,
        };
    }
}
