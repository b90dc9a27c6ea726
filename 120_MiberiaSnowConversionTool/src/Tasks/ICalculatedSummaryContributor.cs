using System.Collections.Generic;
using Miberia.Common.Utils.LoggerUtils;

namespace Miberia.Snow.ConversionTool.Tasks;

/// <summary>
/// Optional contract for tasks that merge computed values into a summary dictionary.
/// </summary>
internal interface ICalculatedSummaryContributor
{
    /// <summary>
    /// Adds computed keys to the caller's mutable summary; the logger may be null.
    /// </summary>
    void TryMergeIntoSummary(Dictionary<string, string> summary, ILogger? logger = null);
}
