using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// What a parameter needs from its bound column, resolved once per table binding: a key-table lookup.
/// </summary>
/// <param name="Table">
/// The referenced table, as written (re-resolved through <c>ParameterProbePlanner.TableOf</c> when used).
/// </param>
/// <param name="Column">The referenced column, as written.</param>
/// <param name="Order">Which end of the table's extent a fresh value takes.</param>
internal readonly record struct KeyLookup(string Table, string Column, ColumnExtentOrder Order);

/// <summary>One parameter's inputs to the probe plan, bundled for <see cref="ParameterProbePlanner.Probes"/>.</summary>
internal sealed record ProbeInputs(
    ProcedureParameterState Parameter,
    ProcedureParameterBindingState Bindings,
    ExecArgCategory Category,
    IReadOnlyList<string> OrderedLiterals,
    IReadOnlyList<ExecArg> Candidates);

/// <summary>
/// Plans what to feed each parameter in the search for a path the candidates don't exercise: boundary values
/// walked off its literals, and a value absent from its bound key column.
/// </summary>
internal sealed class ParameterProbePlanner
{
    // The tables the procedure touches, bucketed by their unqualified leaf. A binding's table comes in as whatever
    // spelling the statement used, while the snapshot keeps its own — so each name is canonicalised first, to the
    // form `TableNameComparer.Normalize` produces, bucketed by its leaf, and only then matched in full.
    private readonly Dictionary<string, List<TestbedTableState>> _tablesByLeaf = new(StringComparer.Ordinal);

    // Each name's resolved table (or null), so a name is looked up once.
    private readonly Dictionary<string, TestbedTableState> _tableByName = new(StringComparer.Ordinal);

    // `ResolveKeyLookup` is a pure function of the binding group, so each group's lookup is resolved once.
    private readonly
        Dictionary<ProcedureParameterBindingState, KeyLookup?>
        _keyLookupByGroup =
            new(ReferenceEqualityComparer.Instance);

    internal ParameterProbePlanner(IReadOnlyList<TestbedTableState> tables)
    {
        foreach (var table in tables)
        {
            // Canonicalised before taking the leaf, so two spellings of the same table land in the
            // same bucket.
            var leaf = BranchAtomBinder.LastSegment(TableNameComparer.Normalize(table.Object));
            if (!_tablesByLeaf.TryGetValue(leaf, out var sameLeaf))
                _tablesByLeaf[leaf] = sameLeaf = [];
            sameLeaf.Add(table);
        }
    }

    /// <summary>
    /// Where a parameter rides a lookup into its bound column's own table: an equality binding on a column that
    /// is a key of that table (<see cref="TestbedTableState.IsKeyColumn"/>), with the domain's extent order.
    /// Null when nothing pins the parameter: a domain with no extent order, a variable-routed or non-equality
    /// binding, or a column that is not a known key.
    /// </summary>
    internal KeyLookup? KeyLookupFor(
        ProcedureParameterState parameter, ProcedureParameterBindingState group)
    {
        // The cache is keyed by reference on the group alone. The parameter passed with the first
        // call for a group decides the cached result for every later call with that group.
        if (_keyLookupByGroup.TryGetValue(group, out var cached)) return cached;
        var resolved = ResolveKeyLookup(parameter, group);
        _keyLookupByGroup[group] = resolved;
        return resolved;
    }

    private KeyLookup? ResolveKeyLookup(
        ProcedureParameterState parameter, ProcedureParameterBindingState group)
    {
        // A domain without an extent order cannot pick which end to probe, so no lookup is
        // returned even for a key column.
        if (ParameterValueDomain.For(parameter)?.ExtentOrder is not { } order) return null;
        foreach (var binding in group.Bindings)
        {
            // Operators are normalized first, so every spelling that normalizes to "=" or "=="
            // counts as equality.
            var normalized = PredicateOperators.Normalize(binding.Operator);
            if (binding.ViaVariable is null
                && normalized is "=" or "=="
                && !string.IsNullOrEmpty(binding.Table) && !string.IsNullOrEmpty(binding.Column)
                && TableOf(binding.Table) is { } table
                && table.IsKeyColumn(binding.Column))
            {
                // The first qualifying binding in group order wins. The table is kept as written
                // and re-resolved through TableOf when used.
                return new KeyLookup(binding.Table, binding.Column, order);
            }
        }
        return null;
    }

    /// <summary>The bound column's own extent, straight past the domain's shipped range.</summary>
    /// <remarks>
    /// A value is only offered when the column's declared width still accommodates it
    /// (<see cref="FitsColumn"/>) and it is not already taken.
    /// </remarks>
    private string NotFoundValue(
        ProcedureParameterState parameter,
        ProcedureParameterBindingState group,
        ParameterValueDomain domain,
        IColumnSampleView samples,
        Func<string, bool> isTaken)
    {
        if (KeyLookupFor(parameter, group) is not { } lookup
            || samples.Extent(lookup.Table, lookup.Column, lookup.Order) is not { } extent)
        {
            return null;
        }
        // A table or column that cannot be resolved yields a null column, and FitsColumn then lets
        // every candidate through.
        var column = TableOf(lookup.Table)?.FindColumn(IdentifierNormalizer.StripPart(lookup.Column));
        // Above the maximum first, then below the minimum.
        foreach (var candidate in new[] { domain.Above(extent.Max), domain.Below(extent.Min) })
        {
            // Trying above first means a value past the maximum is preferred. Below the minimum is
            // only offered when above is null, too wide, or already taken.
            if (candidate is not null && FitsColumn(column, candidate) && !isTaken(candidate)) return candidate;
        }
        return null;
    }

    /// <summary>Whether <paramref name="value"/> is a number the column's own declared width still accommodates.</summary>
    /// <remarks>
    /// A column with no numeric domain passes through unchanged; a value that does not parse, or whose scaling
    /// overflows, does not fit.
    /// </remarks>
    private static bool FitsColumn(ColumnState column, string value)
    {
        // Only numeric columns limit width. Any other column accepts the value as it is.
        if (column?.GetNumericDomain() is not { } domain) return true;
        if (!decimal.TryParse(
                value, NumberStyles.Float, CultureInfo.InvariantCulture, out var magnitude)) return false;
        try
        {
            // The value is scaled to its unscaled integer form before the range check. For
            // example, with scale 2, 12.34 becomes 1234 and must lie within Low..High.
            var unscaled = magnitude * NumericKeyDomain.DecimalScaleFactor(domain.Scale);
            return unscaled >= domain.Low && unscaled <= domain.High;
        }
        catch (OverflowException)
        {
            // Decimal multiplication that overflows throws here. Such a value cannot fit, so it is
            // rejected.
            return false;
        }
    }

    private TestbedTableState TableOf(string name)
    {
        // Unresolved names are cached too, as null, so a miss is not searched for again.
        if (_tableByName.TryGetValue(name, out var cached)) return cached;
        var leaf = BranchAtomBinder.LastSegment(TableNameComparer.Normalize(name));
        // The leaf only narrows the bucket. The full-name comparison picks the table, and the
        // first match in snapshot order wins.
        return _tableByName[name] =
            _tablesByLeaf.GetValueOrDefault(leaf)?.FirstOrDefault(table => TableNameComparer.Instance.Equals(table.Object, name));
    }

    /// <summary>
    /// The bound column's integer range, for pinning a parameter's index to a unit. First resolvable binding in
    /// the group wins.
    /// </summary>
    private (long Low, long High)? BoundColumnIntegerRange(ProcedureParameterBindingState group)
    {
        // A parameter without a binding group has no column range to constrain its domain.
        if (group is null) return null;
        return group.Bindings
            .Where(b => b.ViaVariable is null && !string.IsNullOrEmpty(b.Table) && !string.IsNullOrEmpty(b.Column))
            .Select(b => TableOf(b.Table)?.FindColumn(IdentifierNormalizer.StripPart(b.Column))?.IntegerRange)
            .FirstOrDefault(range => range is not null);
    }

    /// <summary>
    /// The probes worth taking for one parameter, ordered: value-domain boundary probes first, then the
    /// key-table "Entry Not Found" value. The not-found value is never one already among the candidates or the
    /// probes offered before it (<c>ExecArg.PassesSameValueAs</c>).
    /// </summary>
    internal IReadOnlyList<ExecArg> Probes(ProbeInputs inputs, IColumnSampleView samples)
    {
        var parameter = inputs.Parameter;
        var probes = new List<ExecArg>();
        // A parameter with no literals and no bindings has nothing to walk or look up, so the list
        // is empty.
        if (inputs.OrderedLiterals.Count == 0 && inputs.Bindings is null) return probes;
        // A domain with nothing to walk (`ParameterValueDomain.For` returns null) has no probe to offer.
        if (ParameterValueDomain.For(parameter, BoundColumnIntegerRange(inputs.Bindings)) is not { } domain) return probes;
        foreach (var literal in inputs.OrderedLiterals)
        {
            var quoted = SqlStringLiteral.Dequote(literal);
            // Below is added before above for each literal, in literal order. This keeps the probe
            // list ordered the way the caller receives it.
            if (domain.Below(quoted) is { } below) probes.Add(New(below, ExecCaseCategory.Boundary));
            if (domain.Above(quoted) is { } above) probes.Add(New(above, ExecCaseCategory.Boundary));
        }
        if (inputs.Bindings is { } group
            && NotFoundValue(parameter, group, domain, samples, IsTaken) is { } notFound)
        {
            // Added last, so it is checked against all boundary probes already in the list.
            probes.Add(New(notFound, ExecCaseCategory.NotFound));
        }
        return probes;

        bool IsTaken(string value)
        {
            // Comparison uses the same name, kind and category as a real probe, so
            // PassesSameValueAs sees the value exactly as it would be passed.
            var probe = New(value, ExecCaseCategory.NotFound);
            // The probes list is read when this runs, not when it was created. Boundary probes
            // added earlier count as taken.
            return inputs.Candidates.Concat(probes).Any(candidate => candidate.PassesSameValueAs(probe));
        }

        ExecArg New(string value, ExecCaseCategory caseCategory) => new(
            parameter.Name, ExecArgKind.Value, value, inputs.Category, caseCategory,
            ExecCandidateSource.Data);
    }
}
