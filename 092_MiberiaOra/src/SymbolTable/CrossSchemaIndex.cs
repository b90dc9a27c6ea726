using System.Collections.Concurrent;
using System.Collections.Generic;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable
{
    /// <summary>
    /// Shared index for cross-schema synonym resolution.
    /// </summary>
    internal sealed class CrossSchemaIndex
    {
        /// <summary>
        /// Volatile so a thread that sees Built as true also sees the completed index without
        /// taking BuildGate.
        /// </summary>
        private volatile bool built;

        public bool Built
        {
            get => built;
            set => built = value;
        }

        /// <summary>
        /// Ordinal comparison: keys that differ only in case are kept separate.
        /// </summary>
        public ConcurrentDictionary<string, ISqlSynonymSymbol> Memo { get; } = new ConcurrentDictionary<string, ISqlSynonymSymbol>(System.StringComparer.Ordinal);

        /// <summary>
        /// Lock object that serialises the one-time build of the index.
        /// </summary>
        public object BuildGate { get; } = new object();

        /// <summary>FQN of every "real" (non-synonym) object symbol across the parsed model.</summary>
        public HashSet<string> AllRealObjectFqns { get; set; } = new HashSet<string>(System.StringComparer.Ordinal);

        /// <summary>ObjectName → list of real FQNs sharing that bare name (across all schemas).</summary>
        public Dictionary<string, HashSet<string>> RealFqnsByName { get; set; } = new Dictionary<string, HashSet<string>>(System.StringComparer.Ordinal);

        /// <summary>ObjectName → list of synonyms whose FromName matches that bare name.</summary>
        public Dictionary<string, List<ISqlSynonymSymbol>> SynonymsByName { get; set; } = new Dictionary<string, List<ISqlSynonymSymbol>>(System.StringComparer.Ordinal);
    }
}
