using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;

/// <summary>
/// One step of a folded body, in source order: a write of a variable, a guarded write, a guard
/// that returns under a condition, or the final return. A typed declaration is carried as a write
/// of its initialiser, or of nothing when it has none.
/// </summary>
public record TSqlScalarUdfFoldStep
{
    /// <summary>
    /// Which of the other members apply depends on this kind; unused members stay at their
    /// defaults.
    /// </summary>
    public TSqlScalarUdfFoldStepKind Kind { get; init; }
    /// <summary>The written variable, for a write or a guarded write.</summary>
    public string Variable { get; init; } = string.Empty;

    /// <summary>
    /// The written variable's name reference, for a guarded write.
    /// </summary>
    public ISqlName? Target { get; init; }

    /// <summary>The value: a write assigns it, a guarded write writes it under the condition, a guard or return yields it.</summary>
    public SqlExpr? Value { get; init; }

    /// <summary>
    /// A guarded write's condition, or a guard's test.
    /// </summary>
    public SqlExpr? Condition { get; init; }

    /// <summary>
    /// The value a guarded write's else arm assigns to the same variable; null when there is
    /// no else.
    /// </summary>
    public SqlExpr? ElseValue { get; init; }
}

/// <summary>
/// Step kinds as read from a body; a Return is always the last step of a read list.
/// </summary>
public enum TSqlScalarUdfFoldStepKind
{
    Write,
    Guard,
    GuardedWrite,
    Return,
}
