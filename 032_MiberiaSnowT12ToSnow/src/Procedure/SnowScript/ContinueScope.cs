using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow.Procedure.SnowScript;

/// <summary>
/// One block's <c>CONTINUE</c> handlers, with the catch-all body kept apart.
/// </summary>
/// <param name="arms">The handler arms.</param>
/// <param name="catchAll">SQLEXCEPTION's body.</param>
public sealed class ContinueScope(
    List<DispatchArm> arms,
    Sequence<ISqlStatement> catchAll)
{
  /// <summary>
  /// One arm per CONTINUE handler other than the catch-all, whose body is held apart in CatchAll.
  /// </summary>
  public List<DispatchArm> Arms { get; } = arms;

  /// <summary>SQLEXCEPTION's body, or <c>null</c> when the block has no catch-all.</summary>
  public Sequence<ISqlStatement> CatchAll { get; } = catchAll;

  /// <summary>True once a guarded sub-block has been recorded for this scope.</summary>
  public bool HasGuardedSubBlock { get; private set; }

  /// <summary>
  /// Setting is one-way; no member clears it.
  /// </summary>
  public void RecordGuardedSubBlock() => HasGuardedSubBlock = true;
}

/// <summary>
/// A <c>CONTINUE</c> arm after extraction: its guard expression plus its body.
/// </summary>
public sealed class DispatchArm(
    SqlExpr guard,
    Sequence<ISqlStatement> body,
    bool stateUnmapped,
    bool isWarningClass,
    bool isLiteralSqlState)
{
  public SqlExpr Guard { get; } = guard;

  public Sequence<ISqlStatement> Body { get; } = body;

  /// <summary>True when the guard's state has no counterpart in the target.</summary>
  public bool StateUnmapped { get; } = stateUnmapped;

  /// <summary>True when the guard tests the warning class.</summary>
  public bool IsWarningClass { get; } = isWarningClass;

  /// <summary>True when the guard compares <c>SQLSTATE</c> with a string literal.</summary>
  public bool IsLiteralSqlState { get; } = isLiteralSqlState;

  /// <summary>A name arm: an arm for a named condition.</summary>
  public DispatchArm(SqlExpr guard, string conditionName, Sequence<ISqlStatement> body)
      : this(guard, body, false, false, false)
  {
    // Name arms always have every state flag false.
    ConditionName = conditionName;
  }

  /// <summary>
  /// The arm's named condition, or <c>null</c> when the arm is not a name arm.
  /// </summary>
  public string ConditionName { get; }

  /// <summary>This arm with another body.</summary>
  public DispatchArm WithBody(Sequence<ISqlStatement> body) => ConditionName != null
      ? new DispatchArm(Guard, ConditionName, body)
      : new DispatchArm(Guard, body, StateUnmapped, IsWarningClass, IsLiteralSqlState);
}
