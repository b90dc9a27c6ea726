using System.Globalization;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.Init;
using Snowflake.SnowConvert.Testbed.State;
using Snowflake.SnowConvert.Testbed.Spec.Models;

namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

internal sealed class ProposedDerivation(DateOnly runDate)
{
    private const string IsoDate = "yyyy-MM-dd";
    private readonly DerivationEvaluability _evaluability = new();
    private DateOnly _runDate = runDate;

    public (ColumnDerivationState? Derivation, string? Rejection) Resolve(TestbedTableState table, ColumnState column, ColumnDerivationEntry proposed, string? minedIn)
    {
        var from = table.FindColumn(proposed.FromColumn);
        // A derivation from the target column itself is rejected along with a missing source.
        if (from is null || ReferenceEquals(from, column))
            return (null, $"from_column '{proposed.FromColumn}' is not another column of {table.Object}");
        var derivation = new ColumnDerivationState
        {
            FromColumn = from.Name,
            Expression = ExprNormalizer.ToValueExpr(proposed.Expression.ToArtifact()),
            MinedIn = minedIn,
            Source = "enrichment",
        };
        var rejection = Rejection(table, from, column, derivation);
        return rejection is null ? (derivation, null) : (null, rejection);
    }

    /// <summary>
    /// The reason a proposal cannot be carried on the run date, or null when it can: its expression must be
    /// evaluable, its source column must hold the run date, and the derived value must fit the target column.
    /// </summary>
    private string? Rejection(TestbedTableState table, ColumnState from, ColumnState column, ColumnDerivationState derivation)
    {
        // The checks run in order: evaluability first, then whether the source can hold the run
        // date, and only then whether the derived value fits the target.
        var obstacle = _evaluability.Obstacle(derivation.Expression, from.Name);
        if (obstacle is not null)
            return $"its expression {obstacle}";
        // The run date is formatted as an invariant ISO date, for example 2024-03-07, so the
        // lookup is independent of the current culture.
        var on = _runDate.ToString(IsoDate, CultureInfo.InvariantCulture);
        var held = RunDateCoverageSource.HeldValue(Demand(table, from), on);
        if (held is null)
            return $"from_column {from.Name} cannot hold the run date {on}";
        return new ColumnDerivationApplier(table, LikeSyntax.Standard).TryDerive(derivation, held, column, Demand(table, column), out _)
            ? null
            : $"on the run date {on} it gives no value {column.Name} ({column.Type}) holds: its type, width and CHECK bound it";
    }

    /// <summary>
    /// Demand is built from the table's row count and seed, so the same table gives the same demand
    /// on each call.
    /// </summary>
    private static ValueDemand Demand(TestbedTableState table, ColumnState column) =>
        ColumnDemandBuilder.Build(table, column, table.RowCount, table.Seed);
}

/// <summary>
/// The outcome of bounding a proposed column's value: the bounded column or a rejection, with a
/// report and whether the bound was narrowed.
/// </summary>
internal sealed record ValueBoundOutcome(ColumnState? Bounded, string? Rejection, string? Report, bool Narrowed);
