/*
 * Works out which parameter-set keys, written as Set.Field, a DataStage job refers to.
 * FindCandidates scans the text of the job's records into raw candidates and also collects the set
 * names that the job's ROOT record declares. Resolve then filters those candidates against the
 * known sets and returns them distinct and sorted. The public overloads differ only in how sets
 * are supplied: a bare name accepts any field, while a definition accepts only the fields it
 * declares. FindCandidates and ResolveKeys can also be called separately, so candidates found once
 * can be resolved later against other sets.
 */
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

/// Finds which parameter-set keys a job actually uses.
public static class DsxParameterSetUsageScanner
{
    public static IReadOnlyList<string> FindUsedKeys(
        DsxJob job,
        IEnumerable<string> knownSetNames)
    {
        // With only names there is no definition, so each name maps to null, which Resolve treats
        // as accepting any field after the dot; a repeated name just overwrites the same entry.
        Dictionary<string, DsxParameterSet?> sets = new(StringComparer.Ordinal);
        foreach (string name in knownSetNames)
        {
            sets[name] = null;
        }

        return FindUsedKeys(job, sets);
    }

    public static IReadOnlyList<string> FindUsedKeys(
        DsxJob job,
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets)
    {
        // Resolve adds the job's referenced set names to the dictionary it receives, so each
        // caller builds a new one instead of passing in shared state.
        Dictionary<string, DsxParameterSet?> sets = new(StringComparer.Ordinal);
        foreach ((string name, DsxParameterSet definition) in parameterSets)
        {
            sets[name] = definition;
        }

        return FindUsedKeys(job, sets);
    }

    private static IReadOnlyList<string> FindUsedKeys(
        DsxJob job,
        Dictionary<string, DsxParameterSet?> sets)
    {
        return Resolve(FindCandidates(job), sets);
    }

    public static DsxJobParameterSetCandidateSet FindCandidates(DsxJob job)
    {
        // Tokens between '#' marks that contain a dot are kept as they are and are later reported
        // without any check against set definitions.
        HashSet<string> tokenKeys = new(StringComparer.Ordinal);
        // Bare Name.Field text found outside '#' marks; each is reported only if the part before
        // the dot names a supplied or referenced set.
        HashSet<string> dottedReferences = new(StringComparer.Ordinal);

        // A parameter-set's own content is its field catalog, so scanning it
        // would resurface every declared property instead of just the used ones.
        IEnumerable<DsxRecord> records = job.Content.OfType<DsxRecord>()
            .Where(static record => record.Property("OLEType") != "CParameterSet");

        foreach (DsxRecord record in records)
        {
            foreach (string text in EnumerateTexts(record))
            {
                CollectCandidates(text, tokenKeys, dottedReferences);
            }
        }

        // Set names the job declares as parameters; Resolve adds them with no definition, so the
        // fields of a set the caller did not supply are still counted.
        HashSet<string> referencedSetNames = FindReferencedSetNames(job).ToHashSet(StringComparer.Ordinal);

        return new DsxJobParameterSetCandidateSet(tokenKeys, dottedReferences, referencedSetNames);
    }

    public static IReadOnlyList<string> ResolveKeys(
        DsxJobParameterSetCandidateSet candidates,
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets)
    {
        Dictionary<string, DsxParameterSet?> sets = new(StringComparer.Ordinal);
        foreach ((string name, DsxParameterSet definition) in parameterSets)
        {
            sets[name] = definition;
        }

        return Resolve(candidates, sets);
    }

    private static IReadOnlyList<string> Resolve(
        DsxJobParameterSetCandidateSet candidates,
        Dictionary<string, DsxParameterSet?> sets)
    {
        // TryAdd keeps any definition already supplied, so a set named both by the caller and by
        // the job is still checked against its declared fields.
        foreach (string name in candidates.ReferencedSetNames)
        {
            sets.TryAdd(name, null);
        }

        HashSet<string> usedKeys = new(candidates.TokenKeys, StringComparer.Ordinal);

        foreach (string dotted in candidates.DottedReferences)
        {
            // The regex always puts one dot between two identifiers, so dot is at least 1 and both
            // slices are non-empty; for example "Conn.User" is kept if Conn has no definition or
            // declares User.
            int dot = dotted.IndexOf('.');
            if (sets.TryGetValue(dotted[..dot], out DsxParameterSet? definition)
                && (definition is null || definition.DeclaresField(dotted[(dot + 1)..])))
            {
                usedKeys.Add(dotted);
            }
        }

        // The ordinal sort makes the output order independent of hash-set order.
        return usedKeys.OrderBy(static key => key, StringComparer.Ordinal).ToList();
    }

    public static Dictionary<string, IReadOnlyList<string>> FindUsedKeysByJob(
        IEnumerable<DsxJob> jobs,
        IEnumerable<string> knownSetNames)
    {
        // The names are materialised once so they are not re-enumerated for every job.
        List<string> setNames = knownSetNames.ToList();
        return FindUsedKeysByJob(jobs, job => FindUsedKeys(job, setNames));
    }

    public static Dictionary<string, IReadOnlyList<string>> FindUsedKeysByJob(
        IEnumerable<DsxJob> jobs,
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets)
    {
        return FindUsedKeysByJob(jobs, job => FindUsedKeys(job, parameterSets));
    }

    private static Dictionary<string, IReadOnlyList<string>> FindUsedKeysByJob(
        IEnumerable<DsxJob> jobs,
        Func<DsxJob, IReadOnlyList<string>> findKeys)
    {
        Dictionary<string, IReadOnlyList<string>> results = new(StringComparer.Ordinal);

        foreach (DsxJob job in jobs)
        {
            // Jobs are keyed by their Identifier property; a job without one is skipped, and when
            // identifiers repeat only the first job is scanned.
            string? identifier = job.Property("Identifier");
            if (identifier is not null && !results.ContainsKey(identifier))
            {
                results[identifier] = findKeys(job);
            }
        }

        return results;
    }

    private static IEnumerable<string> FindReferencedSetNames(DsxJob job)
    {
        // Only the first record whose Identifier is ROOT is read; without one, the job declares no
        // sets.
        DsxRecord? root = job.Content
            .OfType<DsxRecord>()
            .FirstOrDefault(static candidate => candidate.Property("Identifier") == "ROOT");

        if (root is null)
        {
            return [];
        }

        // Keeps the Name of each CParameters entry whose ParamType is the string "13"; entries
        // without a Name are dropped.
        return root.Section("Parameters", "CParameters")
            .Where(static parameter => parameter.Property("ParamType") == "13")
            .Select(static parameter => parameter.Property("Name"))
            .OfType<string>();
    }

    private static void CollectCandidates(
        string text,
        HashSet<string> tokenKeys,
        HashSet<string> dottedReferences)
    {
        // These cheap checks let texts without '#' or '.' skip the token scanner and the regex.
        if (text.Contains('#'))
        {
            foreach (string token in DsxJobParameterTokenScanner.ExtractTokenNames(text))
            {
                if (token.Contains('.'))
                {
                    tokenKeys.Add(token);
                }
            }
        }

        if (!text.Contains('.'))
        {
            return;
        }

        // For example, "t.col = a.b.c" yields "t.col" and "a.b" but not "b.c", because b follows a
        // dot.
        foreach (Match match in DottedReferenceRegex.Matches(text))
        {
            dottedReferences.Add(match.Value);
        }
    }

    private static IEnumerable<string> EnumerateTexts(DsxRecord record)
    {
        // Reads the record's own properties and those of its direct sub-records; properties with
        // no text are dropped.
        return record.Properties
            .Concat(record.SubRecords.SelectMany(static subRecord => subRecord.Properties))
            .Select(PropertyText)
            .OfType<string>();
    }

    private static string? PropertyText(DsxProperty property)
    {
        // A plain value takes precedence; otherwise the content of the terminator block is used,
        // and a property with neither yields null.
        if (property.Value.HasValue)
        {
            return property.Value.Value.Text;
        }

        if (property.TerminatorBlock.HasValue && property.TerminatorBlock.Value.Content.HasValue)
        {
            return property.TerminatorBlock.Value.Content.Value.Text;
        }

        return null;
    }

    /// <summary>
    /// The lookbehind rejects a match that starts after a word character, a dot or '#', so
    /// "#Set.Key#" tokens and the tails of longer dotted chains are not matched here.
    /// </summary>
    private static readonly Regex DottedReferenceRegex = new(
        @"(?<![\w.#])([A-Za-z_]\w*)\.([A-Za-z_]\w*)",
        RegexOptions.Compiled);
}
