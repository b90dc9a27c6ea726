using System;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion;
/// The machine's variable store: the held variable values, the @@ROWCOUNT value, the condition
/// the current path runs under, and whether the body has ended.
public sealed class TSqlIfConversionState {
    /// <summary>
    /// Every change builds a new state, so states held by earlier values are never altered.
    /// </summary>
    private TSqlIfConversionState(
        ImmutableDictionary<string, TSqlIfConversionValue> variables,
        TSqlIfConversionValue? rowCount,
        TSqlIfConversionValue? path,
        bool hasEnded) {
        this.variables = variables;
        this.RowCount = rowCount;
        this.Path = path;
        this.HasEnded = hasEnded;
    }

    private readonly ImmutableDictionary<string, TSqlIfConversionValue> variables;

    /// The value @@ROWCOUNT reads, once known.
    public TSqlIfConversionValue? RowCount {
        get;
    }
    /// The condition the rest of the body runs under.
    public TSqlIfConversionValue? Path {
        get;
    }
    public bool HasEnded {
        get;
    }
    /// <summary>
    /// Names are compared case-insensitively, since every store comes from Initial or
    /// CreateVariables.
    /// </summary>
    public IImmutableDictionary<string, TSqlIfConversionValue> Variables => variables;

    public bool TryGetValue(string name, out TSqlIfConversionValue value)
        => variables.TryGetValue(name, out value!);

    public bool Holds(string name) => variables.ContainsKey(name);

    public TSqlIfConversionState With(string name, TSqlIfConversionValue value)
        => new(variables.SetItem(name, value), RowCount, Path, HasEnded);

    public TSqlIfConversionState WithRowCount(TSqlIfConversionValue rowCount)
        => new(variables, rowCount, Path, HasEnded);

    /// Control enters somewhere control was already conditional: the two conditions are joined with And.
    public TSqlIfConversionState Entering(TSqlIfConversionValue condition)
        => new(variables, RowCount, Path is null ? condition : TSqlIfConversionValue.And(Path, condition), HasEnded);

    /// <summary>
    /// A joined state is never ended and always carries a row count and a path.
    /// </summary>
    public static TSqlIfConversionState Joined(
        ImmutableDictionary<string, TSqlIfConversionValue> variables,
        TSqlIfConversionValue rowCount,
        TSqlIfConversionValue path)
        => new(variables, rowCount, path, false);

    /// RETURN: the state after it has ended.
    public TSqlIfConversionState Ended() => new(variables, RowCount, Path, hasEnded: true);

    /// A case-insensitive builder for the variable store.
    public static ImmutableDictionary<string, TSqlIfConversionValue>.Builder CreateVariables()
        => ImmutableDictionary.CreateBuilder<string, TSqlIfConversionValue>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// The starting state: no variables, no row count, no path, not ended.
    /// </summary>
    public static TSqlIfConversionState Initial { get; }
        = new(ImmutableDictionary.Create<string, TSqlIfConversionValue>(StringComparer.OrdinalIgnoreCase), null, null, false);
}
