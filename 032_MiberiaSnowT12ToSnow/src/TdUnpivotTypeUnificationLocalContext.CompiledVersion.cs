using System.Collections.Immutable;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Immutable per-query settings for unifying UNPIVOT column types, built once per call and never
/// changed afterwards.
/// </summary>
public readonly struct TdUnpivotTypeUnificationLocalContext
{
    public TdUnpivotTypeUnificationLocalContext(
        TdUnpivotTypeAction action,
        int targetScale,
        ImmutableList<string> inColumnNames,
        ITableSymbol tableSymbol,
        ImmutableDictionary<string, string> renamePairs)
    {
        Action = action;
        TargetScale = targetScale;
        InColumnNames = inColumnNames;
        TableSymbol = tableSymbol;
        RenamePairs = renamePairs;
    }

    /// <summary>
    /// Selects which unification path runs; the remaining properties only matter for the path it
    /// names.
    /// </summary>
    public TdUnpivotTypeAction Action { get; }

    public int TargetScale { get; }

    public ImmutableList<string> InColumnNames { get; }

    public ITableSymbol TableSymbol { get; }

    public ImmutableDictionary<string, string> RenamePairs { get; }

    public static TdUnpivotTypeUnificationLocalContext UnresolvedNorvevex()
    {
        // Passes null for TableSymbol despite its non-nullable type, so callers must check Action
        // for EmitUnresolvedNorvevex before reading TableSymbol. Scale zero and the empty column and
        // rename collections fill the remaining fields.
        return new TdUnpivotTypeUnificationLocalContext(
            action: TdUnpivotTypeAction.EmitUnresolvedNorvevex,
            targetScale: 0,
            inColumnNames: ImmutableList<string>.Empty,
            tableSymbol: null!,
            renamePairs: ImmutableDictionary<string, string>.Empty);
    }
}
