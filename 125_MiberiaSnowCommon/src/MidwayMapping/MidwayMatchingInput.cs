using System.Collections.Generic;

namespace Miberia.Snow.Common.MidwayMapping
{
    /// <summary>
    /// The caller is responsible for collecting <see cref="UserConvertedFiles"/> from disk before invoking the service.
    /// </summary>
    public class MidwayMatchingInput
    {
        public required string ProjectName { get; init; }
        public required string ProjectRoot { get; init; }
        public required IReadOnlyList<MidwayRegistryEntry> RegistryEntries { get; init; }
        /// <summary>
        /// Absolute or project-relative paths; they are normalized against ProjectRoot, so
        /// duplicates after normalization count once.
        /// </summary>
        public required HashSet<string> UserConvertedFiles { get; init; }

        /// <summary>
        /// Optional dictionary mapping normalized file paths to their CanonicalIds,
        /// obtained by parsing the converted files. Used for Sub-Stage B content-identity matching.
        /// Key: normalized relative path (e.g., "SNOWCONVERT/PACKAGE BODY/DBO/MY_PROC.SQL")
        /// Value: CanonicalId from parsing the file (e.g., "DBO.MY_PROC")
        /// </summary>
        public IReadOnlyDictionary<string, string> ParsedIdentities { get; init; }
    }
}
