/*
 * Turns constraint predicates whose value kind is "parameter_expression" into per-table parameter
 * pins. A resolver is built from every branch predicate of every branch source, and each
 * qualifying predicate value is evaluated through a scalar evaluator against it. Each result
 * becomes a "column operator literal" pin on the matching table. Pins are grouped by table name,
 * ignoring case, and duplicates are dropped. Tables that received pins come back as copies with
 * ParameterPins replaced; all other tables pass through unchanged, in input order.
 */
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Converts branch-predicate literals that mirror procedure parameters into table constraints
/// that are always true inside the procedure body.
/// </summary>
internal sealed class ParameterExpressionConsolidator : ITableEnrichmentPass
{
    private const string ParameterExpression = "parameter_expression";

    /// <inheritdoc />
    public IReadOnlyList<TestbedTableState> Enrich(TableEnrichmentInputs inputs)
        => Enrich(inputs.Tables, inputs.ConstraintSources, inputs.BranchSources);

    /// <summary>
    /// Adds table-level constraints for parameter equalities used in procedure branch guards.
    /// </summary>
    public IReadOnlyList<TestbedTableState> Enrich(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<ITestbedConstraintSource> constraintSources,
        IReadOnlyList<ITestbedBranchSource> branchSources)
    {
        // One resolver, built with standard LIKE syntax from all branch predicates at once, is
        // shared by every evaluation below.
        ParameterValueResolver resolver = ParameterValueResolver.FromPredicates(
            branchSources.SelectMany(source => source.Branches).Select(branch => branch.Predicate),
            LikeSyntax.Standard);
        ScalarFunctionEvaluator evaluator = new();
        // Table names must be unique ignoring case, since ToDictionary throws on a duplicate key.
        Dictionary<string, TestbedTableState> tablesByName = tables.ToDictionary(
            table => table.Object,
            StringComparer.OrdinalIgnoreCase);

        Dictionary<string, List<ParameterPinState>> pinsByTable = new(StringComparer.OrdinalIgnoreCase);
        foreach (ITestbedConstraintSource source in constraintSources)
        {
            foreach (ProcedurePredicateState predicate in source.Predicates)
            {
                // Skips predicates of any other value kind, predicates with no value or no table,
                // and predicates naming a table not in the input.
                if (!string.Equals(predicate.ValueKind, ParameterExpression, StringComparison.OrdinalIgnoreCase)
                    || predicate.Value is null
                    || string.IsNullOrEmpty(predicate.Table)
                    || !tablesByName.TryGetValue(predicate.Table, out TestbedTableState? table))
                {
                    continue;
                }

                ColumnState? column = table.FindColumn(predicate.Column);
                // A predicate is also dropped when its column is not on the table, or when the
                // value cannot be reduced to a non-null literal.
                if (column is null
                    || !evaluator.TryEvaluate(predicate.Value, resolver, out string? literal)
                    || literal is null)
                {
                    continue;
                }

                // The pin stores the table's own spelling of the column, and Predicate joins that
                // name, the normalized operator and the literal with single spaces.
                ParameterPinState pin = new()
                {
                    Column = column.Name,
                    Operator = predicate.Operator,
                    Value = literal,
                    Predicate = $"{column.Name} {PredicateOperators.Normalize(predicate.Operator)} {literal}",
                };

                // Pins are keyed by table.Object rather than predicate.Table, so case variants of
                // a table name share one list.
                if (!pinsByTable.TryGetValue(table.Object, out List<ParameterPinState>? pins))
                {
                    pins = [];
                    pinsByTable[table.Object] = pins;
                }

                if (!pins.Any(existing => IsSamePin(existing, pin)))
                {
                    pins.Add(pin);
                }
            }
        }

        return [.. tables.Select(table =>
        {
            if (!pinsByTable.TryGetValue(table.Object, out List<ParameterPinState>? pins) || pins.Count <= 0)
            {
                return table;
            }

            // The record copy replaces any ParameterPins the table already had rather than merging
            // with them.
            return table with
            {
                ParameterPins = [.. pins],
            };
        })];
    }

    /// <summary>
    /// Column and operator compare ignoring case, but the value compares ordinally, so literals 'a'
    /// and 'A' give two separate pins; the raw operator is compared, not its normalized form.
    /// </summary>
    private static bool IsSamePin(ParameterPinState a, ParameterPinState b)
        => string.Equals(a.Column, b.Column, StringComparison.OrdinalIgnoreCase)
            && string.Equals(a.Operator, b.Operator, StringComparison.OrdinalIgnoreCase)
            && string.Equals(a.Value, b.Value, StringComparison.Ordinal);
}
