/*
 * Collects the field-name lists of the record targets that reach a fetch and reduces them to
 * flags. An empty list counts as an unresolved shape, and the first non-empty list is the
 * reference that every other non-empty list must match.
 */
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Describes the record shapes that reach a <c>FETCH ... INTO record</c> statement.
/// <see cref="OraCursorFetchRecordFlags"/> is the bitflag projection of this profile.
/// </summary>
public sealed class OraCursorFetchRecordProfile
{
    public bool HasCursorShapeTarget { get; set; }

    public List<List<string>> OtherShapeFieldNames { get; } = new();

    public bool HasOtherShapeTarget =>
        OtherShapeFieldNames.Count > 0;

    /// <summary>
    /// Returns the stored list itself, not a copy, or a new empty list when no list has fields.
    /// </summary>
    public List<string> GetFieldNames() =>
        OtherShapeFieldNames.FirstOrDefault(names => names.Count > 0)
        ?? new List<string>();

    public OraCursorFetchRecordFlags GetFlags(bool hasCursorLoop)
    {
        var flags = OraCursorFetchRecordFlags.None;
        if (hasCursorLoop || HasCursorShapeTarget)
        {
            flags |= OraCursorFetchRecordFlags.CursorShape;
        }
        if (hasCursorLoop)
        {
            flags |= OraCursorFetchRecordFlags.CursorLoop;
        }
        // Example: the lists [], [a,b] and [a,c] set Unresolved because of the empty list, and set
        // Conflict if the keys of [a,c] and [a,b] differ.
        if (OtherShapeFieldNames.Exists(names => names.Count == 0))
        {
            flags |= OraCursorFetchRecordFlags.Unresolved;
        }

        var expectedFieldNames = GetFieldNames();
        var hasConflictingShapes =
            OtherShapeFieldNames.Exists(names =>
                names.Count > 0 &&
                !OraRecordsUtils.HaveSameRecordFieldKeys(names, expectedFieldNames));
        if (hasConflictingShapes)
        {
            flags |= OraCursorFetchRecordFlags.Conflict;
        }
        return flags;
    }
}
