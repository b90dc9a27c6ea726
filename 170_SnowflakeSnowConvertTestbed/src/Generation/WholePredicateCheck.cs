using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The predicate's exact verdict on a candidate row, for the arms
/// <see cref="BranchPredicateIndex"/> can state whole (DEC-059, step H7).
/// </summary>
/// <remarks>
/// This is the WHOLE predicate check. It is the second half of a Negative
/// credit: the per-column cell is the FIRST test - a cell inside a
/// <c>!=</c>'s satisfying region - and the predicate's value on the candidate
/// row is the second. A cell can sit squarely in <c>x != 5</c>'s region while
/// the row concerned is rejected by another conjunct of the same AND.
///
/// The check is <em>only</em> made where <see cref="BranchPredicateIndex.ForTable"/>
/// could state the arm whole; otherwise that arm is disarmed and this
/// verifier has nothing to say there.
///
/// The candidate row is run through the <see cref="RowPredicateEvaluator"/>
/// handed to this check, so "the predicate accepts it" means exactly what
/// that evaluator decides.
/// </remarks>
internal sealed class WholePredicateCheck
{
    private readonly BranchPredicateIndex _predicates;
    private readonly TestbedTableState _table;
    private readonly RowPredicateEvaluator _evaluator;
    private readonly object?[][] _cells;
    private readonly IReadOnlyDictionary<string, ParameterValueResolver>? _fillParameters;

    /// <summary>
    /// Canonical column name to its index in the table's own order. Built
    /// once: <see cref="Evaluate"/> is called per candidate row.
    /// </summary>
    private readonly Dictionary<string, int> _indexByName;

    /// <summary>
    /// The per-branch projection of this table's conjunct, keyed by branch id
    /// (<b>null value</b> = the arm could not be stated whole, so the
    /// projection is tried once rather than per row), each resolved against
    /// the statement's binding when <see cref="_fillParameters"/> had one.
    /// Built by <see cref="Evaluate"/>.
    /// </summary>
    private readonly Dictionary<string, ExprState?> _projected;

    /// <summary>
    /// Initializes a new instance of the <see cref="WholePredicateCheck"/>
    /// class for the table and cell matrix one fill is generating against.
    /// </summary>
    /// <param name="predicates">
    /// The statement's branch predicates; the table's own conjunct is
    /// projected out of it per branch.
    /// </param>
    /// <param name="table">The predicate's target table.</param>
    /// <param name="evaluator">The evaluator the verdict is read from.</param>
    /// <param name="cells">
    /// The candidate body's cells, in column order and row order.
    /// </param>
    /// <param name="fillParameters">
    /// The statement's value-carrying tokens per branch (DEC-065); a
    /// projection is resolved against its branch's binding before it is
    /// evaluated.
    /// </param>
    public WholePredicateCheck(BranchPredicateIndex predicates, TestbedTableState table, RowPredicateEvaluator evaluator, object?[][] cells, IReadOnlyDictionary<string, ParameterValueResolver>? fillParameters = null)
    {
        _predicates = predicates;
        _table = table;
        _evaluator = evaluator;
        _cells = cells;
        _fillParameters = fillParameters;
        _indexByName = _table.ColumnIndexByName();
        _projected = new(StringComparer.Ordinal);
    }

    /// <summary>
    /// Gets the predicate's verdict for the 0-based <paramref name="row"/> of
    /// the candidate body.
    /// </summary>
    /// <param name="branchId">The branch whose conjunct is projected.</param>
    /// <param name="row">The 0-based candidate row index.</param>
    /// <returns>
    /// A <see cref="PredicateResult"/>, or <c>null</c> when
    /// <see cref="BranchPredicateIndex.ForTable"/> could not state the arm
    /// whole: an arm this verifier cannot speak to.
    /// </returns>
    public PredicateResult? Evaluate(string branchId, int row)
    {
        // The projection is computed once per branch and cached, including a null result, so later
        // rows skip ForTable and the substitution.
        if (!_projected.TryGetValue(branchId, out ExprState? projection))
        {
            projection = _predicates.ForTable(branchId, _table.Object, _indexByName);
            // The binding is applied only to a projection that exists; a branch with no entry in
            // the fill parameters is evaluated unresolved.
            if (projection is not null && _fillParameters?.TryGetValue(branchId, out ParameterValueResolver? binding) == true)
            {
                projection = ExprSubstitution.Resolve(projection, binding);
            }

            _projected[branchId] = projection;
        }

        // A null projection yields null rather than False, so a disarmed arm never counts as
        // rejected by the predicate.
        return projection is null
            ? null
            : _evaluator.Evaluate(projection, _cells, row);
    }

    /// <summary>
    /// Credits the requested arms of the statement's column plans that the
    /// provenance does not credit yet.
    /// </summary>
    /// <param name="plans">
    /// The statement's column plans; a column's requested arms are asked for
    /// by its own projection's <see cref="BranchColumnPlan.CreditOn"/>.
    /// </param>
    /// <param name="provenance">
    /// The temporary body provenance, carrying the arms already credited.
    /// </param>
    /// <param name="rowCount">The candidate body's row count.</param>
    /// <returns>
    /// The arms this pass credited, each as an ordinary
    /// <see cref="RowBranchProvenance"/> entry on the 1-based row of the FIRST
    /// row whose <see cref="Evaluate"/> landed on the arm. Empty when no
    /// requested arm is still uncredited.
    /// </returns>
    public IReadOnlyList<RowBranchProvenance> CreditUncreditedArms(
        IReadOnlyList<BranchColumnPlan> plans,
        IReadOnlyList<RowBranchProvenance> provenance,
        int rowCount)
    {
        // Already credited arms start out in the set, and each request is added as it is met, so a
        // duplicate request is skipped and no arm is credited twice.
        HashSet<(string Branch, BranchArm Arm)> credited = CreditedArms(provenance);
        List<RowBranchProvenance> credits = [];
        foreach (BranchCredit request in RequestedCredits(plans))
        {
            // An arm is marked as handled even when no row lands on it, so it is searched only
            // once per call.
            if (!credited.Add((request.BranchId, request.Arm)))
            {
                continue;
            }

            // Every arm other than FalseArm wants a True verdict; an Unknown result never matches
            // either.
            PredicateResult want = request.Arm == BranchArm.Negating ? PredicateResult.Violated : PredicateResult.Satisfied;

            // The scan stops at the first matching row, so only one row is credited per arm.
            for (int row = 0; row < rowCount; row++)
            {
                if (Evaluate(request.BranchId, row) == want)
                {
                    // The provenance row number is 1-based, so candidate row 0 is recorded as row
                    // 1.
                    credits.Add(RowBranchProvenanceFactory.Build([request], row + 1));
                    break;
                }
            }
        }

        return credits;
    }

    /// <summary>
    /// Reads every arm a provenance body already credits, so the seeding pass's
    /// own credits never ask for the same arm twice.
    /// </summary>
    internal static HashSet<(string Branch, BranchArm Arm)> CreditedArms(IReadOnlyList<RowBranchProvenance> provenance)
    {
        HashSet<(string Branch, BranchArm Arm)> credited = [];
        // A null BranchArms list counts as empty, and an arm text that fails to parse is recorded
        // as the default BranchArm.
        foreach ((string branchId, BranchArm arm) in provenance
            .SelectMany(entry => entry.BranchArms ?? [])
            .Select(arm => (arm.BranchId, Arm: BranchArmText.TryParse(arm.Arm).GetValueOrDefault())))
        {
            credited.Add((branchId, arm));
        }

        return credited;
    }

    /// <summary>
    /// Enumerates every requested credit the matrix's plans imply: the
    /// boundary values' arms (<see cref="BranchColumnPlan.BoundaryValues"/>),
    /// then the fraction demand's arm when the demand is non-empty. A plan
    /// that does not attribute to its branch asks for nothing.
    /// </summary>
    internal static IEnumerable<BranchCredit> RequestedCredits(IReadOnlyList<BranchColumnPlan> plans)
    {
        foreach (BranchColumnPlan plan in plans)
        {
            // A plan that does not attribute to its branch asks for no credit at all, neither
            // boundary nor fraction.
            if (!plan.AttributesToBranch)
            {
                continue;
            }

            foreach (BranchBoundaryValue boundary in plan.BoundaryValues)
            {
                yield return plan.CreditOn(boundary.Arm);
            }

            ValueDemand? fraction = plan.FractionDemand;
            // A fraction demand with a zero count asks for nothing, so its arm is not requested.
            if (fraction is not null && fraction.Count > 0)
            {
                yield return plan.CreditOn(plan.Arm);
            }
        }
    }
}
