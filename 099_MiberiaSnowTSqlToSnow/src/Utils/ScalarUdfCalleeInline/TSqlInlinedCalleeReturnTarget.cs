namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfCalleeInline;

/// <summary>
/// The target a RETURN(s) routes into once a callee's body lives in the host's block:
/// the callee's reserved exit.
/// </summary>
public readonly record struct TSqlInlinedCalleeReturnTarget(TSqlInlinedCalleeExit Exit);
