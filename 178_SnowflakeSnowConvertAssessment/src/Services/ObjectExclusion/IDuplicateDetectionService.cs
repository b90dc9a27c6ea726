using Snowflake.SnowConvert.Assessment.Core.Models;
using Snowflake.SnowConvert.Assessment.Models.ObjectExclusion;

namespace Snowflake.SnowConvert.Assessment.Services.ObjectExclusion;

/// <summary>
/// Interface for duplicate object detection across source files.
/// </summary>
public interface IDuplicateDetectionService
{
    /// <summary>
    /// Detects duplicate objects and returns deduped objects plus duplicate group analytics.
    /// </summary>
    /// <param name="objects">Objects from on-disk scanning.</param>
    /// <returns>
    /// Tuple containing:
    /// <list type="bullet">
    ///   <item><description>Deduped objects with duplicate metadata populated</description></item>
    ///   <item><description>List of duplicate group analytics</description></item>
    /// </list>
    /// </returns>
    /// <remarks>
    /// Detection strategy:
    /// <list type="bullet">
    ///   <item>SSIS: 100% deterministic using Full_Name + Type matching with version stripping</item>
    ///   <item>Views/Tables: Only exact schema.name duplicates (no version patterns)</item>
    /// </list>
    /// </remarks>
    (IReadOnlyList<ExcludableDatabaseObject> Objects, IReadOnlyList<DuplicateGroup> Groups) DetectDuplicates(
        IReadOnlyList<ExcludableDatabaseObject> objects);
}
