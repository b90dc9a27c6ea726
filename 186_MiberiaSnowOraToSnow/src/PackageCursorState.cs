/*
 * Tracks package cursor names and their formal parameter lists case-insensitively, plus per-name
 * for-loop and fetch counters. ResetCounters replaces only the two counter dictionaries.
 */
using System;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow
{
    public class PackageCursorState
    {
        public HashSet<string> Keys { get; set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, IReadOnlyList<string>> FormalParameters { get; set; } = new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Both counter dictionaries use the default comparer, so unlike Keys their names are
        /// case-sensitive.
        /// </summary>
        public Dictionary<string, int> ForLoopCounter { get; set; } = new Dictionary<string, int>();
        public Dictionary<string, int> FetchCounter { get; set; } = new Dictionary<string, int>();

        public void ResetCounters()
        {
            // New instances are swapped in, so a reference to the old dictionary keeps its old
            // counts.
            ForLoopCounter = new Dictionary<string, int>();
            FetchCounter = new Dictionary<string, int>();
        }
    }
}
