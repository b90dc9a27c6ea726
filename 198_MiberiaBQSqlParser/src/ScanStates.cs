// The scanner modes the BigQuery scanner tests (ScanState.HasFlag(ScanStates.Bigquery) in Scanner.cs)
// are not in the first commit. The framework scanner keeps its mode as an int on a state stack
// (ScanState, PushState/PopState); these are the BigQuery bits of it and the flag test on it. Written
// from Scanner.cs, which enters the BigQuery mode when it is created.
using System;

namespace Miberia.BQ.Sql.Parser
{
    /// <summary>Bits of the scanner state (Zenletia.Common.Tools.Parser.Scanner.ScanState) that BigQuery uses.</summary>
    [Flags]
    public enum ScanStates
    {
        None = 0,

        /// <summary>BigQuery lexical rules apply: triple-quoted, raw and byte literals, '#' comments, backslash escapes, numeric name parts.</summary>
        Bigquery = 1 << 28,
    }

    internal static class ScanStateExtensions
    {
        /// <summary>Whether the scanner state <paramref name="state"/> has the bits of <paramref name="flag"/>.</summary>
        public static bool HasFlag(this int state, ScanStates flag) => (state & (int)flag) == (int)flag;
    }
}
