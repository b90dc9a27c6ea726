using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Text;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

[Export(typeof(IDsxProjectParameterSetRegistry))]
public class DsxProjectParameterSetRegistry : IDsxProjectParameterSetRegistry
{
    private readonly System.Threading.Lock syncRoot = new();
    /// <summary>
    /// Keyed by source identity, so registering the same source again replaces its earlier sets
    /// instead of adding copies.
    /// </summary>
    private readonly Dictionary<string, IReadOnlyDictionary<string, DsxParameterSet>> setsBySource = new(StringComparer.Ordinal);
    private readonly Dictionary<string, IReadOnlyDictionary<string, DsxJobParameterSetCandidateSet>> jobCandidatesBySource = new(StringComparer.Ordinal);
    /// <summary>
    /// Control characters separate fields and records in signatures, so ordinary keys and values
    /// are unlikely to run together into one ambiguous string.
    /// </summary>
    private const char FieldSeparator = '\u001F';
    private const char RecordSeparator = '\u001E';

    public void Register(
        string sourceIdentity,
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets)
    {
        // Copy so a later change to the caller's dictionary cannot leak in.
        Dictionary<string, DsxParameterSet> copy = new(parameterSets, StringComparer.Ordinal);

        using (syncRoot.EnterScope())
        {
            setsBySource[sourceIdentity] = copy;
        }
    }

    public void RegisterJobCandidates(
        string sourceIdentity,
        IReadOnlyDictionary<string, DsxJobParameterSetCandidateSet> candidatesByJobName)
    {
        // Copied like the sets in Register, so later changes by the caller do not affect the
        // registry.
        Dictionary<string, DsxJobParameterSetCandidateSet> copy = new(candidatesByJobName, StringComparer.Ordinal);

        using (syncRoot.EnterScope())
        {
            jobCandidatesBySource[sourceIdentity] = copy;
        }
    }

    public void Clear()
    {
        using (syncRoot.EnterScope())
        {
            setsBySource.Clear();
            jobCandidatesBySource.Clear();
        }
    }

    public IReadOnlyDictionary<string, DsxParameterSet> GetMerged()
    {
        using (syncRoot.EnterScope())
        {
            // Merged under the lock so a concurrent Register cannot change the dictionaries during
            // enumeration.
            return Merge(GroupByName(setsBySource.Values));
        }
    }

    /// Merges the registry with a source file that is not (yet) registered, so the
    /// sets it declares do not depend on the order in which files are converted.
    public DsxMergedParameterSetSnapshot GetMergedWith(
        string sourceIdentity,
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets)
    {
        using (syncRoot.EnterScope())
        {
            // Any registered copy of this source is replaced by the parameterSets passed in, so a
            // stale registration cannot compete with the current contents.
            Dictionary<string, List<DsxParameterSet>> candidates = GroupByName(
                setsBySource
                    .Where(pair => !string.Equals(pair.Key, sourceIdentity, StringComparison.Ordinal))
                    .Select(pair => pair.Value)
                    .Append(parameterSets));

            Dictionary<string, DsxParameterSet> mergedSets = Merge(candidates);

            return new DsxMergedParameterSetSnapshot(
                mergedSets,
                FindConflicts(candidates),
                CollectJobKeysExcept(sourceIdentity, mergedSets));
        }
    }

    private Dictionary<string, IReadOnlyList<string>> CollectJobKeysExcept(
        string sourceIdentity,
        IReadOnlyDictionary<string, DsxParameterSet> mergedSets)
    {
        Dictionary<string, IReadOnlyList<string>> jobKeys = new(StringComparer.Ordinal);

        // Sources are visited in ordinal order so that, when two files have a job with the same
        // name, the same file always wins.
        foreach ((string registeredSource, IReadOnlyDictionary<string, DsxJobParameterSetCandidateSet> jobs) in jobCandidatesBySource.OrderBy(static pair => pair.Key, StringComparer.Ordinal))
        {
            if (string.Equals(registeredSource, sourceIdentity, StringComparison.Ordinal))
            {
                // The file in hand is left out, so its own estimate is discarded.
                continue;
            }

            foreach ((string job, DsxJobParameterSetCandidateSet candidates) in jobs)
            {
                if (!jobKeys.ContainsKey(job))
                {
                    // Keys from other files are resolved against the merged sets that include the
                    // current file, not against the sets they were registered with.
                    jobKeys[job] = DsxParameterSetUsageScanner.ResolveKeys(candidates, mergedSets);
                }
            }
        }

        return jobKeys;
    }

    private static Dictionary<string, List<DsxParameterSet>> GroupByName(IEnumerable<IReadOnlyDictionary<string, DsxParameterSet>> files)
    {
        Dictionary<string, List<DsxParameterSet>> copiesByName = new(StringComparer.Ordinal);

        foreach (IReadOnlyDictionary<string, DsxParameterSet> file in files)
        {
            foreach ((string name, DsxParameterSet parameterSet) in file)
            {
                if (!copiesByName.TryGetValue(name, out List<DsxParameterSet>? copies))
                {
                    copies = [];
                    copiesByName[name] = copies;
                }

                copies.Add(parameterSet);
            }
        }

        return copiesByName;
    }

    private static Dictionary<string, DsxParameterSet> Merge(Dictionary<string, List<DsxParameterSet>> copiesByName)
    {
        Dictionary<string, DsxParameterSet> merged = new(StringComparer.Ordinal);

        foreach ((string name, List<DsxParameterSet> copies) in copiesByName)
        {
            // The starting copy depends on file order, but IsPreferred gives a total order, so the
            // winner does not unless two copies are equal in both timestamp and signature.
            DsxParameterSet preferred = copies[0];

            foreach (DsxParameterSet candidate in copies.Skip(1))
            {
                if (IsPreferred(candidate, preferred))
                {
                    preferred = candidate;
                }
            }

            merged[name] = preferred;
        }

        return merged;
    }

    /// A set is ambiguous when its copies do not all carry the same values,
    /// which happens when two files are exports of versions that have moved on
    /// independently.  Such a set is still merged — dropping it would hide real
    /// field usage and report keys as unused — but it is reported as
    /// nondeterministic rather than quietly auto-merged.
    private static HashSet<string> FindConflicts(Dictionary<string, List<DsxParameterSet>> copiesByName)
    {
        HashSet<string> conflicts = new(StringComparer.Ordinal);

        foreach ((string name, List<DsxParameterSet> copies) in copiesByName)
        {
            // A set seen in only one file cannot conflict.
            if (copies.Count < 2)
            {
                continue;
            }

            string first = BuildSignature(copies[0]);
            if (copies.Skip(1).Any(copy => !string.Equals(BuildSignature(copy), first, StringComparison.Ordinal)))
            {
                conflicts.Add(name);
            }
        }

        return conflicts;
    }

    /// The copy with the newest Modified timestamp wins, so the merge does not
    /// depend on the order in which the files were converted.
    private static bool IsPreferred(DsxParameterSet candidate, DsxParameterSet current)
    {
        // Ordinal comparison matches chronological order only for fixed-width timestamps; a null
        // Modified sorts before any value.
        int byModified = string.CompareOrdinal(candidate.Modified, current.Modified);
        if (byModified != 0)
        {
            return byModified > 0;
        }

        // Missing or identical timestamps: fall back to a deterministic
        // comparison of values.
        return string.CompareOrdinal(BuildSignature(candidate), BuildSignature(current)) > 0;
    }

    private static string BuildSignature(DsxParameterSet parameterSet)
    {
        StringBuilder builder = new();

        AppendValues(builder, parameterSet.FieldDefaults);

        foreach (DsxValueFile valueFile in parameterSet.ValueFiles)
        {
            // Value file names are included so that moving values between files changes the
            // signature; the files are taken in their stored order, not sorted.
            builder.Append(RecordSeparator).Append(valueFile.Name);
            AppendValues(builder, valueFile.Values);
        }

        return builder.ToString();
    }

    private static void AppendValues(StringBuilder builder, IReadOnlyDictionary<string, string> values)
    {
        // Keys are sorted so that dictionary order does not change the signature.
        foreach ((string key, string value) in values.OrderBy(static pair => pair.Key, StringComparer.Ordinal))
        {
            builder.Append(FieldSeparator)
                .Append(key)
                .Append('=')
                .Append(value);
        }
    }
}
