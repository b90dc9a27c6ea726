/*
 * Exposes only those detailed conversion entries that carry additional details.
 */
using System.Collections.Generic;

namespace Miberia.Assessment.AssessmentMode.Interfaces;

public interface IDetailedEntriesWithAdditionalDetails
{
	IEnumerable<IDetailedConversionEntry> DetailedConversionEntriesWithAdditionalDetails { get; }
}
