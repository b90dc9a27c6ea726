/*
 * Exposes the aggregate issue items this calculator produces.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;
public interface IIssueAggregateEstimationCalculator
{
    IEnumerable<AggregateIssueItem> Issues { get; }
}
