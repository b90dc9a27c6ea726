using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.T12ToSnow;

public enum TdUnpivotTypeAction
{
    None,
    ToDouble,
    CastDecfloat,
    CastNumber,
    CastTimestampNtz,
    CastTimestampTz,
    EmitEwi,
    EmitUnresolvedNorvevex,
}

/// <summary>
/// Built in IsApplicable, handed to NewNode by ref.
/// </summary>
public readonly struct TdUnpivotTypeUnificationLocalContext
{
    public TdUnpivotTypeUnificationLocalContext(
        TdUnpivotTypeAction action,
        int targetScale,
        ImmutableList<string> inColumnNames,
        ITableSymbol? tableSymbol,
        ImmutableDictionary<string, string> renamePairs)
    {
        Action = action;
        TargetScale = targetScale;
        InColumnNames = inColumnNames;
        TableSymbol = tableSymbol;
        RenamePairs = renamePairs;
    }

    public TdUnpivotTypeAction Action { get; }
    /// <summary>
    /// The NUMBER scale for CastNumber, the timestamp precision for the timestamp casts, and 0 for
    /// every other action.
    /// </summary>
    public int TargetScale { get; }

    /// <summary>IN columns, in FOR-header order (emitted projection order).</summary>
    public ImmutableList<string> InColumnNames { get; }

    /// <summary>Host table's catalog symbol when it was resolvable; null for CTE
    /// hosts and non-table hosts.</summary>
    public ITableSymbol? TableSymbol { get; }

    /// <summary>Rename literal by IN column name (empty when no renames).</summary>
    public ImmutableDictionary<string, string> RenamePairs { get; }

    /// <summary>A host whose IN column types cannot be resolved: the NORVEVEX (not the
    /// EWI) is reported.</summary>
    public static TdUnpivotTypeUnificationLocalContext UnresolvedNorvevex()
        => new(TdUnpivotTypeAction.EmitUnresolvedNorvevex, 0, ImmutableList<string>.Empty, null,
            ImmutableDictionary<string, string>.Empty);
}
