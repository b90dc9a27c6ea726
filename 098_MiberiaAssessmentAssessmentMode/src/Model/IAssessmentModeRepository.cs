/*
 * Storage contract for conversion entries. Entries are added together with their enclosing scope
 * ids, and RollbackScope takes a single scope id. Additional details are updated by entry id, and
 * rows can be read back in full or only those with additional details.
 */
using System.Collections.Generic;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Storage;

namespace Miberia.Assessment.AssessmentMode.Model;

public interface IAssessmentModeRepository
{
	void Clear();

	void AddConversionEntry(NodeConversionEntry entry, IReadOnlyList<string> scopeIds);

	IEnumerable<NodeConversionEntry> EnumerateConversionEntries();

	void AddDetailedConversionEntry(IDetailedConversionEntry entry, IReadOnlyList<string> scopeIds);

	void UpdateAdditionalDetails(int entryId, AdditionalDetails additionalDetails);

	IEnumerable<DetailedConversionEntryRow> EnumerateDetailedEntries();

	IEnumerable<DetailedConversionEntryRow> EnumerateDetailedEntriesWithAdditionalDetails();

	IEnumerable<IReadOnlyDictionary<string, string>> EnumeratePersistedAdditionalDetails();

	void RollbackScope(string scopeId);
}
