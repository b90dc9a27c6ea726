namespace Snowflake.SnowConvert.Assessment.Services.Waves.Candidates;

/// <summary>
/// Partitions pipeline seeds into groups with one disjoint set. Two kinds of pairs are merged: seeds whose core
/// ids are similar enough, and etl-tier seeds of the same name family with overlapping schemas. No group grows
/// beyond <see cref="MaxSeedsPerGroup"/>.
/// </summary>
internal static class SeedGrouper
{
    /// <summary>
    /// Similarity two seeds' core id sets must reach to be merged.
    /// </summary>
    public const double OverlapThreshold = 0.5;

    /// <summary>Largest number of seeds a group may hold.</summary>
    public const int MaxSeedsPerGroup = 25;

    /// <summary>Tolerance for floating-point error in <see cref="AtLeast" />.</summary>
    private const double Epsilon = 1e-09;

    /// <summary>
    /// Partitions <paramref name="seeds" /> into groups. A group is marked as a family when a family pair was
    /// merged into it and it holds more than one seed.
    /// </summary>
    public static IReadOnlyList<SeedGroup> Group(IReadOnlyList<CandidateSeed> seeds)
    {
        int[] parent = Enumerable.Range(0, seeds.Count).ToArray();
        int[] size = Enumerable.Repeat(1, seeds.Count).ToArray();
        bool[] family = new bool[seeds.Count];

        int Find(int i)
        {
            while (parent[i] != i)
            {
                // Path halving: each step points the node at its grandparent, shortening later
                // lookups.
                parent[i] = parent[parent[i]];
                i = parent[i];
            }

            return i;
        }

        bool Union(int a, int b)
        {
            int ra = Find(a), rb = Find(b);
            // Refuses merges past MaxSeedsPerGroup, so a pair can stay apart even when it
            // qualifies; later pairs may still join either group.
            if (ra == rb || size[ra] + size[rb] > MaxSeedsPerGroup)
            {
                return false;
            }

            parent[rb] = ra;
            size[ra] += size[rb];
            // The merged root inherits the family mark of either side.
            family[ra] |= family[rb];

            return true;
        }

        HashSet<long> overlapping = OverlappingPairs(seeds);

        // Pairs are merged in packed order. A family pair marks its group as a family only when it actually
        // merged; a merge that would exceed MaxSeedsPerGroup is skipped.
        foreach (long pair in overlapping.Concat(FamilyPairs(seeds).Where(pair => !overlapping.Contains(pair))).Order())
        {
            (int i, int j) = Unpack(pair);
            // Overlap pairs never set the family flag, even when the pair also qualifies as a
            // family pair.
            if (overlapping.Contains(pair))
            {
                Union(i, j);
            }
            else if (Union(i, j))
            {
                // Only a family pair that actually merged marks the group; a refused merge leaves
                // it unmarked.
                family[Find(i)] = true;
            }
        }

        // One group per disjoint-set root; a lone seed is never marked as a family.
        return Enumerable.Range(0, seeds.Count)
            .GroupBy(Find)
            .Select(group => new SeedGroup(group.Select(index => seeds[index]).ToList(), family[group.Key] && group.Count() > 1))
            .ToList();
    }

    /// <summary>
    /// Finds the seed pairs whose core id sets reach <see cref="OverlapThreshold"/> Jaccard similarity, using
    /// ids ranked by frequency and prefix filtering. Returns the pairs packed by <see cref="Pack" />.
    /// </summary>
    private static HashSet<long> OverlappingPairs(IReadOnlyList<CandidateSeed> seeds)
    {
        Dictionary<string, int> frequency = new(StringComparer.Ordinal);
        foreach (string id in seeds.SelectMany(seed => seed.Core))
        {
            frequency[id] = frequency.GetValueOrDefault(id) + 1;
        }

        // Rarest ids rank first so prefixes hold rare tokens and candidate bins stay small; ties
        // break by ordinal name to keep ranks deterministic.
        Dictionary<string, int> rank = frequency.OrderBy(entry => entry.Value)
                .ThenBy(entry => entry.Key, StringComparer.Ordinal)
                .Select((entry, position) => (entry.Key, position))
                .ToDictionary(entry => entry.Key, entry => entry.position, StringComparer.Ordinal);

        int[][] tokens = seeds.Select(seed => seed.Core.Select(id => rank[id]).Order().ToArray())
            .ToArray();

        double t = OverlapThreshold;
        Dictionary<int, List<int>> index = new();
        HashSet<long> pairs = new();
        HashSet<int> candidates = new();
        // Seeds go in by ascending size so every indexed seed is no larger than the one probing;
        // seeds with no core ids are never paired.
        foreach (int x in Enumerable.Range(0, seeds.Count)
                .Where(i => tokens[i].Length != 0)
                .OrderBy(i => tokens[i].Length)
                .ThenBy(i => i))
        {
            int n = tokens[x].Length;
            // Smaller indexed sets below ceil(t*n) ids cannot reach similarity t with this one, so
            // they are dropped; n = 10 needs at least 5.
            int minSize = AtLeast(t * n);
            candidates.Clear();
            // Probe prefix: a pair reaching Jaccard t must share a token among the first n -
            // ceil(t*n) + 1 rarest ids; with n = 10 and t = 0.5 that is 6 tokens.
            for (int i = 0; i < n - AtLeast(t * n) + 1; i++)
            {
                if (index.TryGetValue(tokens[x][i], out List<int>? bin))
                {
                    candidates.UnionWith(bin.Where(y => tokens[y].Length >= minSize));
                }
            }

            // Candidates are only prefix hits; the exact Jaccard check confirms each one before
            // the pair is kept.
            foreach (int y in
                     candidates.Where(y => Overlap(seeds[x].Core, seeds[y].Core) >= t))
            {
                pairs.Add(Pack(Math.Min(x, y), Math.Max(x, y)));
            }

            // Index prefix is shorter because only larger-or-equal sets probe later; the bound
            // uses overlap 2t/(1+t)*n, so n = 10 at t = 0.5 indexes 10 - 7 + 1 = 4 tokens.
            for (int i = 0; i < n - AtLeast(((2d * t) / (1d + t)) * n) + 1; i++)
            {
                if (!index.TryGetValue(tokens[x][i], out List<int>? bin))
                {
                    index[tokens[x][i]] = bin = [];
                }

                bin.Add(x);
            }
        }

        return pairs;
    }

    /// <summary>
    /// Pairs of etl-tier seeds whose sink names share their first two words, belong to the same name family and
    /// whose schemas overlap.
    /// </summary>
    private static IEnumerable<long> FamilyPairs(IReadOnlyList<CandidateSeed> seeds)
    {
        Dictionary<string, List<int>> buckets = new(StringComparer.Ordinal);
        IReadOnlyList<string>[] words = new IReadOnlyList<string>[seeds.Count];
        for (int index = 0; index < seeds.Count; index++)
        {
            // Non-etl seeds keep a null words entry; they are never bucketed, so it is never read.
            if (seeds[index].Sink.Tier != "etl")
            {
                continue;
            }

            words[index] = CandidateNames.Words(CandidateNames.BareName(seeds[index].Sink.Object.Name));
            if (words[index].Count < 2)
            {
                continue;
            }

            // Unit separator keeps word pairs from colliding, such as "ab"+"c" and "a"+"bc".
            string key = words[index][0] + '\u001F' + words[index][1];
            if (!buckets.TryGetValue(key, out List<int>? bucket))
            {
                buckets[key] = bucket = [];
            }

            bucket.Add(index);
        }

        foreach (List<int> bucket in buckets.Values)
        {
            for (int a = 0; a < bucket.Count; a++)
            {
                for (int b = a + 1; b < bucket.Count; b++)
                {
                    (int i, int j) = (bucket[a], bucket[b]);
                    if (CandidateNames.SameFamily(words[i], words[j])
                        && seeds[i].Schemas.Overlaps(seeds[j].Schemas))
                    {
                        // Packed with i < j because bucket indices are added in ascending order.
                        yield return Pack(i, j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Epsilon stops products such as 0.5 * 10 computed slightly above 5 from rounding up to 6.
    /// </summary>
    private static int AtLeast(double value) => (int)Math.Ceiling(value - Epsilon);

    /// <summary>
    /// Low half is cast to uint so a set sign bit cannot spill into the high half; ordering packed
    /// keys orders by i, then j.
    /// </summary>
    private static long Pack(int i, int j) => ((long)i << 32) | (uint)j;

    /// <summary>Splits a <see cref="Pack" /> key back into its two seed indices.</summary>
    private static (int I, int J) Unpack(long pair)
        => ((int)(pair >> 32), (int)(pair & uint.MaxValue));

    /// <summary>
    /// Jaccard similarity of two id sets: intersection size over union size, zero when either set is empty.
    /// </summary>
    private static double Overlap(IReadOnlySet<string> left, IReadOnlySet<string> right)
    {
        if (left.Count == 0 || right.Count == 0)
        {
            return 0;
        }

        int intersection = left.Count(right.Contains);
        // Union size is |A| + |B| - |A∩B|; sets of 3 and 4 sharing 2 give 2/5 = 0.4.
        return intersection / (double)(left.Count + right.Count - intersection);
    }
}
