namespace Miberia.Snow.T12ToSnow.Lineage;

/// <summary>
/// Members used by BTEQ / Script body migration to decide whether
/// to wrap a <c>SqlExecStmt</c> in <c>ONE_TIME_TO_SKIP_(...)</c>.
/// </summary>
public interface IBteqRunChainIndex
{
    /// <summary>
    /// Records <paramref name="callerBasename"/> as a run caller.
    /// </summary>
    void RecordRunCaller(string callerBasename);

    /// <summary>
    /// Returns <c>true</c> when <paramref name="basename"/> has been recorded as a run caller.
    /// </summary>
    bool ContainsRunCaller(string basename);
}
