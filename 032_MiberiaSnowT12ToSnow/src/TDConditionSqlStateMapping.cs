using System;
using System.Collections.Frozen;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Maps the SQLSTATE of a Teradata source condition to the SQLSTATE used when the condition
/// is re-signaled in Snowflake Scripting.
/// </summary>
public static class TdConditionSqlStateMapping
{
    /// <summary>SQLSTATE of the no-rows condition (NOT FOUND).</summary>
    private const string EmptyCursorSqlState = "02000";

    /// <summary>
    /// Source condition SQLSTATE to the target Snowflake SQLSTATE.
    /// </summary>
    private static readonly FrozenDictionary<string, string> MappableStates =
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["22012"] = "22012",
            ["22003"] = "22003",
        }.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Target Snowflake SQLSTATE for a registered source condition SQLSTATE, or null when
    /// no mapping is registered.
    /// </summary>
    public static string GetTargetState(string sourceState)
    {
        string state = Normalize(sourceState);
        if (state is null)
            return null;

        // Only the SQLSTATEs registered here map, each to itself. Any other state gives null, so
        // the caller emits no re-signal.
        return MappableStates.TryGetValue(state, out string targetState) ? targetState : null;
    }

    /// <summary>
    /// Dispatch state the generated handler gets for a source condition: the mapped state
    /// when one is registered, 02000 for the no-rows state, else null.
    /// </summary>
    public static string GetHandlerDispatchState(string sourceState)
    {
        string signalState = GetTargetState(sourceState);
        if (signalState is not null)
            return signalState;

        // Checked after the mapping, so a registered state always wins over the no-rows fallback.
        return IsEmptyCursorDispatch(Normalize(sourceState)) ? EmptyCursorSqlState : null;
    }

    /// <summary>True when the dispatch state is the no-rows state 02000.</summary>
    public static bool IsEmptyCursorDispatch(string targetState)
    {
        return targetState is not null
            && targetState.Equals(EmptyCursorSqlState, StringComparison.OrdinalIgnoreCase);
    }

    private static string Normalize(string sourceState)
    {
        // Surrounding whitespace and single quotes are removed, so " '22012' " is looked up as
        // 22012.
        return String.IsNullOrWhiteSpace(sourceState) ? null : sourceState.Trim().Trim('\'');
    }
}
