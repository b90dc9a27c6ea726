/*
 * Decides, from the lineage references of one extracted SQL file, which database a query's primary
 * source should be and which other databases it also reads. DetectForeignDatabases collects the
 * distinct referenced schema names in order and compares them with the trimmed, quote-stripped
 * primary name. ResolveSearchText then maps each foreign name through the renaming data, checking
 * schema renames before database renames.
 */
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Replacers.Renaming;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.PowerBIRepointing;

public static class PbiForeignDatabaseDetector
{
    public static ForeignDatabaseDetectionResult DetectForeignDatabases(IReadOnlyList<Reference> referencesForFile, string primarySourceDbName, RenamingDataObject renamingData)
    {
        // A null primary becomes an empty string, which matches no candidate because blank
        // candidates are skipped.
        string normalizedPrimary = PbiDatabaseNameSanitizer.RemoveOuterQuotes(primarySourceDbName?.Trim() ?? string.Empty);

        List<string> orderedCandidates = new List<string>();
        HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (Reference reference in referencesForFile)
        {
            string candidate = reference.ReferencedElementSchema;
            // Blank names and the literal "N/A" are dropped, and only the first spelling of each
            // name, ignoring case, is kept, in reference order.
            if (!string.IsNullOrWhiteSpace(candidate) && !(candidate == "N/A") && seen.Add(candidate))
            {
                orderedCandidates.Add(candidate);
            }
        }

        // Primary referenced: for example, primary proj1 with candidates proj2, proj1 and proj3
        // keeps proj1 and reports proj2 and proj3 as foreign; if proj1 is the only candidate, the
        // result is Empty.
        if (orderedCandidates.Any((string candidate) => candidate.Equals(normalizedPrimary, StringComparison.OrdinalIgnoreCase)))
        {
            IEnumerable<string> foreignCandidates = orderedCandidates.Where((string candidate) => !candidate.Equals(normalizedPrimary, StringComparison.OrdinalIgnoreCase));
            if (!foreignCandidates.Any())
            {
                return ForeignDatabaseDetectionResult.Empty;
            }

            return new ForeignDatabaseDetectionResult(null, foreignCandidates.Select((string candidate) => new ForeignDatabaseReference(candidate, ResolveSearchText(candidate, renamingData))).ToList());
        }

        if (orderedCandidates.Count == 0)
        {
            return ForeignDatabaseDetectionResult.Empty;
        }

        // Primary not referenced: for example, candidates proj2 and proj3 promote proj2 to primary
        // and report proj3 as foreign.
        string promotedPrimaryDbName = orderedCandidates[0];
        List<string> foreignCandidatesAfterFirst = orderedCandidates.Skip(1).ToList();

        return new ForeignDatabaseDetectionResult(promotedPrimaryDbName, foreignCandidatesAfterFirst.Select((string candidate) => new ForeignDatabaseReference(candidate, ResolveSearchText(candidate, renamingData))).ToList());
    }

    private static string ResolveSearchText(string candidate, RenamingDataObject renamingData)
    {
        if (renamingData == null)
        {
            return candidate;
        }
        if (TryGetRenamedValue(renamingData.Schemas, candidate, out var value))
        {
            return value;
        }
        if (TryGetRenamedValue(renamingData.Databases, candidate, out var value2))
        {
            return value2;
        }
        return candidate;
    }

    private static bool TryGetRenamedValue(Dictionary<string, string> dict, string key, out string value)
    {
        // Keys match regardless of case; a null dictionary, an absent key and an empty mapped
        // value all count as no rename, so the candidate itself is used.
        value = dict?.FirstOrDefault((KeyValuePair<string, string> kvp) => kvp.Key.Equals(key, StringComparison.OrdinalIgnoreCase)).Value ?? string.Empty;
        return !string.IsNullOrEmpty(value);
    }
}
