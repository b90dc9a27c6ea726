namespace Miberia.Snow.T12ToSnow.Lineage
{
  /// <summary>
  /// How the script operand of a run was resolved.
  /// </summary>
  public enum TdsRunResolutionKind
  {
    Resolved,
    /// <summary>
    /// The script file named by the run operand was not found.
    /// </summary>
    MissingFile,
    SkipClause,
    LogonNotRequired,
    UnresolvableVariable,
    Empty,
    Checkpoint,
  }
}
