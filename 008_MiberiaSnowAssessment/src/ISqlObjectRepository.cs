using System.Collections.Generic;
using Miberia.Snow.Assessment.Store;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Provides access to all SqlObjectItems collected during assessment.
/// </summary>
public interface ISqlObjectRepository
{
    /// <summary>
    /// Objects may be added more than once; EnumerateDistinct yields each once.
    /// </summary>
    void Add(SqlObjectItem item);
    IEnumerable<SqlObjectItem> EnumerateDistinct();

    /// <summary>
    /// Returns source files that appear to submit identical object definitions more than once.
    /// </summary>
    IEnumerable<DuplicateObjectRow> QueryDuplicateSubmissions();

    /// <summary>
    /// Returns file paths shared by different source-code types.
    /// </summary>
    IEnumerable<SharedFilePathRow> QuerySharedFilePaths();
    /// <summary>
    /// Removes every collected object.
    /// </summary>
    void Clear();
}
