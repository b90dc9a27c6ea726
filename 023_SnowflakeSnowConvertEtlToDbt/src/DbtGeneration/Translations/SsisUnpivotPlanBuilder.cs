/*
 * Turns an SSIS unpivot transformation into a plan, and the plan into a SQL query tree over a
 * named source. The two BuildPlan overloads bring single-target and multi-target unpivots into one
 * SsisUnpivotPlan shape: output columns, a key column, destination names, and key groups. Each key
 * group holds one key value and its destination-to-source mappings. The query builders assume the
 * plan passed IsValidPlan, because they index the first destination and first key group and call
 * Single, ToDictionary and Aggregate, which throw on shapes the validator rejects. BuildQuery
 * emits either a native UNPIVOT or one SELECT per key group, and in both cases appends a UNION ALL
 * branch from BuildAllNullSelect.
 */
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

public static class SsisUnpivotPlanBuilder
{
    /// <summary>
    /// Shared emitter used for every AST node built here; the class holds no other state.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    public static SsisUnpivotPlan BuildPlan(UnpivotWithSingleTargetColumn transformation)
    {
        // Each pivot column becomes its own key group with one mapping into the single target
        // value column. The key value falls back to the column name when SourceField is null, so a
        // column Q1_Sales with no SourceField yields key Q1_Sales.
        var keyGroups = transformation.PivotColumns
            .Select(column => new SsisUnpivotKeyGroup(
                column.SourceField ?? column.Column.Name,
                [
                    new SsisUnpivotColumnMapping(
                        transformation.TargetValueColumnName,
                        column.Column)
                ]))
            .ToList();

        // Native UNPIVOT is chosen because every group here has exactly one mapping, which the
        // native branch of IsValidPlan requires.
        return new SsisUnpivotPlan(
            transformation.OutputColumns,
            transformation.KeyValueColumnName,
            [transformation.TargetValueColumnName],
            keyGroups,
            UseNativeUnpivot: true,
            transformation.HasValidConfiguration);
    }

    public static SsisUnpivotPlan BuildPlan(UnpivotWithMultipleTargetColumns transformation)
    {
        // Each entry's key becomes the group key value. The mapping's SourceField fills the first
        // slot of SsisUnpivotColumnMapping, which IsValidPlan and BuildKeyGroupSelect read as
        // DestinationColumnName, and its Column becomes the source column.
        var keyGroups = transformation.PivotKeyToColumns
            .Select(group => new SsisUnpivotKeyGroup(
                group.Key,
                group.Value
                    .Select(mapping => new SsisUnpivotColumnMapping(mapping.SourceField, mapping.Column))
                    .ToList()))
            .ToList();

        // Multi-target plans always take the SELECT-per-group path, so they need at least two
        // destinations to validate.
        return new SsisUnpivotPlan(
            transformation.OutputColumns,
            transformation.KeyValueColumnName,
            transformation.DestinationColumnNames,
            keyGroups,
            UseNativeUnpivot: false,
            transformation.HasValidConfiguration);
    }

    /// <summary>
    /// Returns false instead of throwing for any shape the query builders cannot handle; checks go
    /// from plan-wide, to per group, to path-specific.
    /// </summary>
    public static bool IsValidPlan(SsisUnpivotPlan plan)
    {
        // Rejects empty lists, a blank key column name, and the literal key name NO_PIVOT_KEY.
        if (!plan.HasValidConfiguration ||
            plan.OutputColumns.Count == 0 ||
            plan.KeyGroups.Count == 0 ||
            plan.DestinationColumnNames.Count == 0 ||
            string.IsNullOrWhiteSpace(plan.KeyValueColumnName) ||
            string.Equals(plan.KeyValueColumnName, "NO_PIVOT_KEY", StringComparison.Ordinal))
        {
            return false;
        }

        var outputNames = plan.OutputColumns
            .Select(column => column.Name)
            .ToHashSet(StringComparer.Ordinal);

        // A hash set smaller than the list means duplicate output names; the key column and every
        // destination must also be output columns.
        if (outputNames.Count != plan.OutputColumns.Count ||
            !outputNames.Contains(plan.KeyValueColumnName) ||
            plan.DestinationColumnNames.Any(name => string.IsNullOrWhiteSpace(name) || !outputNames.Contains(name)))
        {
            return false;
        }

        // The key column and each destination must appear exactly once among the outputs, and
        // destination names must be distinct, so the later Single and ToDictionary calls find one
        // match.
        if (plan.OutputColumns.Count(column =>
                string.Equals(column.Name, plan.KeyValueColumnName, StringComparison.Ordinal)) != 1 ||
            plan.DestinationColumnNames.Distinct(StringComparer.Ordinal).Count() !=
            plan.DestinationColumnNames.Count ||
            plan.DestinationColumnNames.Any(destination => plan.OutputColumns.Count(column =>
                string.Equals(column.Name, destination, StringComparison.Ordinal)) != 1))
        {
            return false;
        }

        foreach (var group in plan.KeyGroups)
        {
            // Each group needs a non-empty key, at least one mapping, no destination repeated
            // within it, named source columns, and only destinations the plan declares.
            if (string.IsNullOrEmpty(group.KeyValue) ||
                group.ColumnMappings.Count == 0 ||
                group.ColumnMappings
                    .Select(mapping => mapping.DestinationColumnName)
                    .Distinct(StringComparer.Ordinal)
                    .Count() != group.ColumnMappings.Count ||
                group.ColumnMappings.Any(mapping =>
                    string.IsNullOrWhiteSpace(mapping.SourceColumn.Name) ||
                    !plan.DestinationColumnNames.Contains(
                        mapping.DestinationColumnName,
                        StringComparer.Ordinal)))
            {
                return false;
            }
        }

        // UNPIVOT yields one value column, so the native path needs one destination and one
        // mapping per group.
        if (plan.UseNativeUnpivot)
        {
            return plan.DestinationColumnNames.Count == 1 &&
                   plan.KeyGroups.All(group => group.ColumnMappings.Count == 1);
        }

        if (plan.DestinationColumnNames.Count <= 1)
        {
            return false;
        }

        var destinations = plan.DestinationColumnNames
            .ToHashSet(StringComparer.Ordinal);

        // Destinations within a group are already distinct, so equal counts plus containment mean
        // each group maps every destination exactly once. With destinations Qty and Price, a group
        // mapping only Qty fails.
        return plan.KeyGroups.All(group =>
            group.ColumnMappings.Count == destinations.Count &&
            group.ColumnMappings.All(mapping => destinations.Contains(mapping.DestinationColumnName)));
    }

    /// <summary>
    /// Expects a validated plan; sourceName is sanitized and used as the FROM target in every
    /// branch.
    /// </summary>
    public static ISqlQuery BuildQuery(SsisUnpivotPlan plan, string sourceName)
    {
        return plan.UseNativeUnpivot
            ? BuildNativeUnpivotQuery(plan, sourceName)
            : BuildMultiDestinationQuery(plan, sourceName);
    }

    private static ISqlQuery BuildNativeUnpivotQuery(SsisUnpivotPlan plan, string sourceName)
    {
        // A valid native plan has exactly one destination, so index 0 is the value column.
        var destinationColumnName = plan.DestinationColumnNames[0];
        var inItems = plan.KeyGroups
            .Select(group =>
            {
                // Aliases the source column to the key value only when the two differ. Column
                // Q1_Sales with key Q1 becomes Q1_Sales AS Q1, so the key column then holds Q1.
                var sourceColumnName = group.ColumnMappings[0].SourceColumn.Name;
                return string.Equals(
                           sourceColumnName,
                           group.KeyValue,
                           StringComparison.Ordinal)
                    ? Sql.PivotInItem(NameExpr(sourceColumnName))
                    : Sql.PivotInItem(
                        NameExpr(sourceColumnName),
                        Sql.AsClause(Name(group.KeyValue), true));
            })
            .ToArray();

        // Builds UNPIVOT (destination FOR key IN (items)) over the source table.
        var unpivot = Sql.UnpivotOperation(
            pivotUnpivot: Sql.PivotUnpivotKeyword(PivotUnpivotKeywords.Unpivot),
            unpivotedColumns: Name(destinationColumnName),
            @for: Sql.PivotForClause(
                Sql.PivotSingleColumn(Name(plan.KeyValueColumnName)),
                Sql.PivotInClause(Sql.PivotInItemSequence(inItems))));

        var tableReference = Sql.PivotUnpivotTableReference(
            tableReference: Sql.TableOrQueryFactor(Name(sourceName)),
            pivotUnpivot: unpivot);

        // Single throws unless the destination appears once among the outputs, which IsValidPlan
        // ensures.
        var destinationColumn = plan.OutputColumns.Single(column =>
            string.Equals(column.Name, destinationColumnName, StringComparison.Ordinal));

        // Keeps the output column order. The destination is cast to its declared type and
        // re-aliased, while other columns pass through by name.
        var selectedColumns = plan.OutputColumns
            .Select(column => column.Name == destinationColumnName
                ? AliasedExpression(
                    ExplicitCastForColumnType(destinationColumn),
                    column.Name)
                : NameExpr(column.Name))
            .ToArray();

        var projection = Sql.Select(
            Sql.SelectBody(
                null,
                selectedColumns,
                new SqlSelectBodyClause[]
                {
                    Sql.FromClause(
                        true,
                        new SqlFromElement[] { tableReference })
                }));

        // Both union branches list the output columns in the same order, so UNION ALL lines them
        // up by position.
        var allNullSelect = BuildAllNullSelect(plan, sourceName);

        return Sql.SetOperation(
            projection,
            new ISqlQuery[]
            {
                Sql.SetOperationPart(
                    Sql.Union(Sql.SetQuantifierAll()),
                    allNullSelect)
            });
    }

    private static ISqlQuery BuildMultiDestinationQuery(SsisUnpivotPlan plan, string sourceName)
    {
        // One SELECT per key group, kept in key group order.
        var projections = plan.KeyGroups
            .Select(group => BuildKeyGroupSelect(plan, group, sourceName))
            .ToList();

        var setParts = new List<ISqlQuery>();
        // Starts at 1 because projections[0] heads the set operation; an empty KeyGroups list
        // would throw there, which validation prevents.
        for (var i = 1; i < projections.Count; i++)
        {
            setParts.Add(Sql.SetOperationPart(Sql.Union(Sql.SetQuantifierAll()), projections[i]));
        }

        // The branch from BuildAllNullSelect is always appended last.
        setParts.Add(Sql.SetOperationPart(
            Sql.Union(Sql.SetQuantifierAll()),
            BuildAllNullSelect(plan, sourceName)));

        return Sql.SetOperation(projections[0], setParts.ToArray());
    }

    private static SqlSelect BuildKeyGroupSelect(SsisUnpivotPlan plan, SsisUnpivotKeyGroup group, string sourceName)
    {
        // Keyed by destination name and yielding the source column; a repeated destination in one
        // group would make ToDictionary throw, which IsValidPlan rejects.
        var mappingBySource = group.ColumnMappings.ToDictionary(
            mapping => mapping.DestinationColumnName,
            mapping => mapping.SourceColumn,
            StringComparer.Ordinal);

        var destinations = plan.DestinationColumnNames.ToHashSet(StringComparer.Ordinal);
        var selectedColumns = new List<SqlExpr>();

        // Walks the output columns in order so every union branch has the same layout.
        foreach (var column in plan.OutputColumns)
        {
            if (string.Equals(column.Name, plan.KeyValueColumnName, StringComparison.Ordinal))
            {
                // The key column receives the group's key value as a string literal, such as 'Q1'
                // aliased to the key column name.
                selectedColumns.Add(AliasedExpression(Sql.LiteralExpr(Sql.Literal(group.KeyValue)), column.Name));
                continue;
            }

            if (mappingBySource.TryGetValue(column.Name, out var sourceColumn))
            {
                // A destination this group maps reads from its source column under the
                // destination's name.
                selectedColumns.Add(AliasedExpression(NameExpr(sourceColumn.Name), column.Name));
                continue;
            }

            if (destinations.Contains(column.Name))
            {
                // A declared destination with no mapping in this group becomes NULL.
                selectedColumns.Add(AliasedNull(column.Name));
                continue;
            }

            // Any other output column passes through from the source unchanged.
            selectedColumns.Add(NameExpr(column.Name));
        }

        var sourceColumnNames = group.ColumnMappings
            .Select(mapping => mapping.SourceColumn.Name)
            .Distinct(StringComparer.Ordinal);
        // The filter negates the combined null predicate over this group's distinct source
        // columns.
        var condition = Sql.Not(
            Sql.ParenthesizedExpr(new SqlExpr[] { BuildAllNullCondition(sourceColumnNames) }));

        return BuildSelectFromSource(selectedColumns, condition, sourceName);
    }

    private static SqlSelect BuildAllNullSelect(SsisUnpivotPlan plan, string sourceName)
    {
        // Key and destination columns become NULL; every other output column passes through.
        var destinations = plan.DestinationColumnNames.ToHashSet(StringComparer.Ordinal);
        var columns = plan.OutputColumns.Select(outputColumn =>
                string.Equals(outputColumn.Name, plan.KeyValueColumnName, StringComparison.Ordinal) ||
                destinations.Contains(outputColumn.Name)
                    ? AliasedNull(outputColumn.Name)
                    : NameExpr(outputColumn.Name))
            .ToArray();

        // The filter spans the distinct source columns of all groups together.
        var sourceColumnNames = plan.KeyGroups
            .SelectMany(group => group.ColumnMappings)
            .Select(mapping => mapping.SourceColumn.Name)
            .Distinct(StringComparer.Ordinal);

        return BuildSelectFromSource(columns, BuildAllNullCondition(sourceColumnNames), sourceName);
    }

    /// <summary>
    /// Makes one null predicate per name and folds them left with AND, so a, b, c gives (a AND b)
    /// AND c. Aggregate throws on an empty sequence, which validation rules out because every group
    /// has a mapping.
    /// </summary>
    private static SqlExpr BuildAllNullCondition(IEnumerable<string> sourceColumnNames)
    {
        return sourceColumnNames
            .Select<string, SqlExpr>(name => Sql.NullPredicate(NameExpr(name), Sql.NullPredicateIsNotNull()))
            .Aggregate((left, right) => Sql.And(left, right));
    }

    /// <summary>
    /// Common SELECT columns FROM source WHERE condition shape for the per-group and all-null
    /// branches.
    /// </summary>
    private static SqlSelect BuildSelectFromSource(IEnumerable<SqlExpr> columns, SqlExpr whereCondition, string sourceName)
    {
        return Sql.Select(
            Sql.SelectBody(
                null,
                columns.ToArray(),
                new SqlSelectBodyClause[]
                {
                    Sql.FromClause(
                        true,
                        new SqlFromElement[] { Sql.TableOrQueryFactor(Name(sourceName)) }),
                    Sql.WhereClause(whereCondition)
                }));
    }

    private static SqlExpr AliasedNull(string alias)
    {
        return AliasedExpression(
            Sql.LiteralExpr(SqlLiteral.Null),
            alias);
    }

    private static SqlExpr AliasedExpression(SqlExpr expr, string alias)
    {
        return Sql.ExprAlias(expr, Sql.AsClause(Name(alias), true));
    }

    private static SqlExplicitCast ExplicitCastForColumnType(Column column)
    {
        SqlDataTypeSize? size = null;
        // Only NUMBER with positive precision gets a size. Precision 10 and scale 2 pass both
        // values to the type mapper; other types, or zero precision, pass no size.
        if (string.Equals(column.DataType, "NUMBER", StringComparison.OrdinalIgnoreCase) &&
            column.Precision > 0)
        {
            size = Sql.DataTypeSize(
                Sql.LiteralPrecision(column.Precision),
                true,
                Sql.LiteralPrecision(column.Scale));
        }

        return Sql.ExplicitCast(
            NameExpr(column.Name),
            SsisToSnowflakeTypeMapper.Instance.GetSqlDataTypeFromSfType(column.DataType, size));
    }

    private static SqlName Name(string name)
    {
        // Every identifier goes through SanitizeIdentifier, so names compared raw in this class
        // are emitted sanitized.
        return Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(name, true));
    }

    private static SqlSingleNameExpr NameExpr(string name)
    {
        return Sql.SingleNameExpr(EtlNameUtilities.SanitizeIdentifier(name, true));
    }
}
