using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

/// <summary>
/// Pairs the rowsets stored into an object variable with the loops that enumerate
/// that variable, whichever of the two is seen first. Variables are keyed by
/// reference.
/// </summary>
public sealed class SsisRowsetLoopTracker
{
    /// <summary>
    /// Reference keys keep two distinct variable objects with equal contents apart.
    /// </summary>
    private readonly Dictionary<DtsxVariable, List<Rowset>> rowsets =
        new(ReferenceEqualityComparer.Instance);

    private readonly Dictionary<DtsxVariable, List<SsisResultColumnBinding>> mappings =
        new(ReferenceEqualityComparer.Instance);

    // Records a rowset stored into the variable and returns its pairs with every
    // loop mapping already known for it.
    public IReadOnlyList<(Rowset, SsisResultColumnBinding)> AddRowset(
        DtsxVariable variable, Rowset rowset)
    {
        // The rowset is stored before pairing so a later loop over the same variable still finds
        // it.
        ListOf(rowsets, variable).Add(rowset);
        // Materialized so the returned pairs do not change as more mappings are added.
        return [.. KnownOf(mappings, variable).Select(mapping => (rowset, mapping))];
    }

    // Records a loop's mappings over the variable and returns their pairs with every
    // rowset already known for it.
    public IReadOnlyList<(Rowset, SsisResultColumnBinding)> AddLoop(
        DtsxVariable variable, IReadOnlyList<SsisResultColumnBinding> loopMappings)
    {
        // Only the new loop's mappings are paired, so each rowset-mapping pair is returned once,
        // from whichever add completes it.
        ListOf(mappings, variable).AddRange(loopMappings);
        return
        [
            .. KnownOf(rowsets, variable).SelectMany(rowset =>
                loopMappings.Select(mapping => (rowset, mapping))),
        ];
    }

    private static List<T> ListOf<T>(Dictionary<DtsxVariable, List<T>> byVariable, DtsxVariable variable)
    {
        if (!byVariable.TryGetValue(variable, out var list))
        {
            list = new List<T>();
            byVariable[variable] = list;
        }
        return list;
    }

    /// <summary>
    /// An unseen variable yields an empty list without adding an entry.
    /// </summary>
    private static IReadOnlyList<T> KnownOf<T>(Dictionary<DtsxVariable, List<T>> byVariable, DtsxVariable variable) =>
        byVariable.TryGetValue(variable, out var list) ? list : Array.Empty<T>();

    /// <summary>
    /// A statement whose result set is stored into a variable, with its database.
    /// </summary>
    public sealed record Rowset(string Statement, string Database);
}
