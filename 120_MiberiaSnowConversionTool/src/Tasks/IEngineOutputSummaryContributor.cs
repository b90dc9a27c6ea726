using System.Collections.Generic;
using Miberia.Common.Utils.LoggerUtils;

namespace Miberia.Snow.ConversionTool.Tasks;

/// <summary>
/// Optional contract for engine tasks that merge engine output data into a summary dictionary.
/// </summary>
internal interface IEngineOutputSummaryContributor
{
    /// <summary>
    /// Populates additional keys into the supplied summary dictionary.
    /// </summary>
    /// <param name="engineOutputPath">The engine-specific output path.</param>
    /// <param name="summary">The mutable summary dictionary.</param>
    /// <param name="logger">Optional logger for diagnostic messages.</param>
    void TryMergeIntoSummary(
        string engineOutputPath,
        Dictionary<string, string> summary,
        ILogger? logger = null);
}
