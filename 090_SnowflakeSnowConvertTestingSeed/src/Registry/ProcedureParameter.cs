using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Snowflake.SnowConvert.Testing.Seed.Registry;

/// <summary>
/// Custom ISymbol for procedure parameters materialized at scope-build time.
/// Stores pre-resolved type so no TypeFactory on lookup.
/// </summary>
internal class ProcedureParameter : IParameterSymbol
{
    public ProcedureParameter(
        ISymbolKey key,
        string name,
        SqlSymbolType type,
        ParameterModeKind mode,
        int position,
        string? targetName = null,
        string? targetType = null,
        bool isCursor = false,
        bool needsTestCaseValue = true,
        string? sourceTypeName = null)
    {
        Key = key;
        Name = name;
        Type = type;
        Mode = mode;
        Position = position;
        TargetName = targetName;
        TargetType = targetType;
        IsCursor = isCursor;
        NeedsTestCaseValue = needsTestCaseValue;
        SourceTypeName = sourceTypeName;
    }

    public ISymbolKey Key { get; }
    public string Name { get; }
    public SqlSymbolType Type { get; }
    /// <summary>
    /// The explicit implementation returns the same pre-resolved type, so lookup needs no
    /// resolution.
    /// </summary>
    SqlSymbolType ISqlTypeSymbol.Type => Type;
    public ParameterModeKind Mode { get; }
    /// <summary>
    /// Position defines call order and identity in GetTestCaseIndex, so it must be unique within
    /// one unit.
    /// </summary>
    public int Position { get; }
    public string? TargetName { get; }
    /// <summary>
    /// Target name with the SQL <c>@</c> prefix stripped, for the language placeholder
    /// the test case values are supplied under (snowpark passes a bare
    /// <c>lit(...).alias('var')</c>, hence the stripped name).
    /// </summary>
    public string ResolvedTargetName => (TargetName ?? Name).TrimStart('@');
    public string? TargetType { get; }

    /// <summary>
    /// True when the parameter is a cursor variable, i.e. its name carries a cursor
    /// prefix (<c>@c</c>/<c>@cur</c>, case-insensitive). Such a parameter has no scalar
    /// value: it is dropped from <see cref="CodeUnitWithSignatureTest.Parameters"/> at
    /// registration and emitted instead as a cursor (<c>RefCursorType</c>) binding.
    /// </summary>
    public bool IsCursor { get; }

    /// <summary>
    /// True when this parameter is suspected by its name of feeding a temp table.
    /// Cursors are excluded so a cursor never enters the temp-table path.
    /// </summary>
    public bool HasTempTableName => !IsCursor &&
        (Name.Contains("tbl", StringComparison.OrdinalIgnoreCase) ||
         Name.Contains("table", StringComparison.OrdinalIgnoreCase) ||
         Name.Contains("tmp", StringComparison.OrdinalIgnoreCase) ||
         Name.Contains("temp", StringComparison.OrdinalIgnoreCase));

    /// <summary>True for OUT and INOUT parameters (anything other than input-only).</summary>
    public bool IsOutput => Mode is ParameterModeKind.Out or ParameterModeKind.InOut;

    /// <summary>True only for result-only OUT parameters, which carry no provided call value.</summary>
    public bool IsPureOut => Mode is ParameterModeKind.Out;

    /// <summary>
    /// Whether this parameter receives a call value, derived once at registration from
    /// mode + type (all callers share this single source of truth).
    /// </summary>
    public bool NeedsTestCaseValue { get; }

    public string? SourceTypeName { get; }

    /// <summary>
    /// Registered parameters never expose a default value, so every call must supply its own.
    /// </summary>
    SqlExpr? IParameterSymbol.DefaultValue => null;
    public string SymbolTypeName => "parameter";
}
