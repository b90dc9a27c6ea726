using System;

namespace Miberia.Snow.T12ToSnow.Procedure.SnowScript
{
  /// <summary>
  /// How a CONTINUE handler body is converted under the target dialect.
  /// </summary>
  public enum ContinueHandlerCoverageKind
  {
    /// <summary>
    /// The body is converted unchanged; no guard is needed.
    /// </summary>
    Inert = 0,
    Guard = 1,
    /// <summary>Recurse into every statement of a loop body.</summary>
    RecurseLoopBody = 2,
    /// <summary>Recurse into all branch bodies and the optional else statement.</summary>
    RecurseBranches = 3,
    /// <summary>Recurse into every statement of the block being analysed.</summary>
    RecurseBlock = 4,
    /// <summary>
    /// The statement is outside what the handler conversion covers.
    /// </summary>
    NotCovered = 5,
  }

  /// <summary>
  /// Facts gathered about a statement covered by a CONTINUE handler.
  /// </summary>
  [Flags]
  public enum TdContinueHandlerFacts
  {
    /// <summary>
    /// Set members are powers of two so several facts can be combined in one value.
    /// </summary>
    None = 0,
    EvaluatesNothingThatCanRaise = 1,
    HoldsStatements = 2,
    ContainsDeferredCursor = 4,
    Accounted = 8,
    /// <summary>
    /// The statement must be wrapped so the handler can resume after it raises.
    /// </summary>
    NeedsWrap = 16,
  }
}
