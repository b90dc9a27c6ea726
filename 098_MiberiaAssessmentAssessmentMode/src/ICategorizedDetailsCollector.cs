/*
 * Contract that builds, for a summary item, a map from conversion result to a caller-chosen entry
 * type.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.Common.Contracts.AssessmentModel.Enums;

namespace Miberia.Assessment.AssessmentMode;

public interface ICategorizedDetailsCollector<TSummaryEntry>
{
	Dictionary<ConversionResult, TSummaryEntry> GetDetails(Summary.Item item);
}
