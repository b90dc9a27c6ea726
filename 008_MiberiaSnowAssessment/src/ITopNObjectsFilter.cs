using System.Collections.Concurrent;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Tracks and filters objects for the Top 20 report
/// Ensures deduplication by target file, regardless of object type
/// </summary>
public interface ITopNObjectsFilter
{
    /// <summary>
    /// Determines if an object should be shown in the Top 20 report
    /// Returns true if the target file hasn't been used by any previous object
    /// </summary>
    bool ShouldShowObject(string objectId, string fileName);

    /// <summary>
    /// Updates the target file name for an already committed object.
    /// This is needed when the target file is generated.
    /// </summary>
    void UpdateTargetFileName(string objectId, string sourceFileName, string targetFileName);
}
