using System.Collections.Generic;

namespace Miberia.Snow.PowerBIRepointing
{
    /// <summary>
    /// Reference to a foreign source database, together with the text used to find it.
    /// </summary>
    public record ForeignDatabaseReference(string SourceDbName, string SearchText);

    /// <summary>
    /// Result of detecting foreign database references: the promoted primary database name (if any)
    /// and every foreign reference found.
    /// </summary>
    public record ForeignDatabaseDetectionResult(
        string? PromotedPrimaryDbName,
        IReadOnlyList<ForeignDatabaseReference> ForeignReferences)
    {
        /// <summary>
        /// Shared instance for when nothing was found: no promoted name and an empty reference
        /// list.
        /// </summary>
        public static ForeignDatabaseDetectionResult Empty { get; } =
            new(PromotedPrimaryDbName: null, ForeignReferences: System.Array.Empty<ForeignDatabaseReference>());

        /// <summary>
        /// True when a primary name was promoted or at least one foreign reference was recorded.
        /// </summary>
        public bool HasAnyEffect => PromotedPrimaryDbName != null || ForeignReferences.Count > 0;
    }
}
