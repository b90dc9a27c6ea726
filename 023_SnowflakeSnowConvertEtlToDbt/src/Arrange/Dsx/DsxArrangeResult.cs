using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Arrange.Dsx;

#region Results

/// <summary>
/// Per-directory outcome of the catalogue pass. Backed by a record, so results compare by value.
/// </summary>
/// <remarks>
/// <see cref="UnitsWritten"/> counts written units per <see cref="DsxUnitKind"/>;
/// <see cref="RejectionsByReason"/> counts rejections per <see cref="DsxRejectionReason"/>.
/// </remarks>
public sealed record DsxArrangeResult(
    int FilesScanned,
    int FilesArranged,
    int FilesRejected,
    IReadOnlyDictionary<DsxUnitKind, int> UnitsWritten,
    IReadOnlyDictionary<DsxRejectionReason, int> RejectionsByReason,
    int UnitsNotWritten,
    int NameSubstitutions,
    int RequirementGapsCatalogueAbsent,
    int RequirementGapsNameNotFound);

#endregion
