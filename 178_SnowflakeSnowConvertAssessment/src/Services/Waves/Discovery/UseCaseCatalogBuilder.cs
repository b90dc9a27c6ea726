/*
 * Checks a drafted use-case catalog against an anchor scan, then turns an accepted draft into a
 * catalog artifact and a matching state file. Validate returns a list of problem strings, and an
 * empty list means the draft passes. Build expands each use case's group keys into anchor ids and
 * walks the graph from them. It counts how many use cases hold each deployable object, then grades
 * and describes each entry in Entry. Bridge turns each entry into a state draft with capped seeds.
 * Build indexes the scan by group key and anchor id with the dictionary indexer, so it throws on a
 * key or id the scan does not hold; it expects a draft Validate accepts.
 */
using Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;
using Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.Assessment.Services.Waves.UseCases;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Discovery;

internal static class UseCaseCatalogBuilder
{
    /// <summary>
    /// Fixed values written into the artifacts: grades are evidenced or proposal, status is
    /// confirmed or proposed, and confidence is high, medium or low.
    /// </summary>
    private const string Anchor = "anchor";
    private const string Evidenced = "evidenced";
    private const string Proposal = "proposal";
    private const string High = "high";
    private const string Medium = "medium";
    private const string Low = "low";
    private const string Confirmed = "confirmed";
    private const string Proposed = "proposed";

    /// <summary>Evidence lines a use case carries, so the card can show why at a glance.</summary>
    public const int MaxExitEvidence = 3;

    /// <summary>
    /// Entry puts this question first on any use case that has neither an exit detection nor a
    /// report anchor.
    /// </summary>
    public const string ProposalQuestion =
        "Confirm with the customer that this outcome is still used: the drop holds no export, report, schedule or log that shows it.";

    /// <summary>Checks a draft against the anchors it names and the groups it promises to account for.</summary>
    public static IReadOnlyList<string> Validate(UseCaseCatalogDraftFile draft, AnchorScan scan)
    {
        // A null draft stops here with one problem, so none of the other checks run.
        if (draft is null)
        {
            return ["the file is empty"];
        }

        var problems = new List<string>();
        if (draft.SchemaVersion != 1)
        {
            problems.Add("schemaVersion must be 1");
        }

        // Ordinal sets, so a key differing only in case from the scan counts as unknown.
        var groups = scan.Anchors.Select(anchor => anchor.GroupKey).ToHashSet(StringComparer.Ordinal);
        var anchors = scan.Anchors.Select(anchor => anchor.Id).ToHashSet(StringComparer.Ordinal);
        // A missing list is treated as empty and so is reported as needing at least one use case.
        var useCases = draft.UseCases ?? [];
        if (useCases.Count == 0)
        {
            problems.Add("useCases: at least one use case");
        }

        // Collects every group key named by any use case, unknown ones included, so a technical
        // group repeating one can be rejected below.
        var claimed = new HashSet<string>(StringComparer.Ordinal);
        for (var index = 0; index < useCases.Count; index++)
        {
            var where = $"useCases[{index}]";
            var keys = useCases[index].GroupKeys ?? [];
            var named = useCases[index].AnchorIds ?? [];
            if (keys.Count + named.Count == 0)
            {
                problems.Add($"{where}: list groupKeys, anchorIds or both");
            }

            // Each unknown key is reported once per use case: groupKeys ["a","a","x"] with only
            // "a" in the scan gives one problem, for 'x'.
            problems.AddRange(keys
                .Where(key => !groups.Contains(key)).Distinct(StringComparer.Ordinal).Select(key =>
                    $"{where}.groupKeys: '{key}' is not a group in anchors.json"));
            problems.AddRange(named
                .Where(id => !anchors.Contains(id)).Distinct(StringComparer.Ordinal).Select(id =>
                    $"{where}.anchorIds: '{id}' is not an anchor in anchors.json"));
            claimed.UnionWith(keys);

            var origin = useCases[index].Origin;
            // A null origin passes here; Entry later defaults it to anchor.
            if (origin is not null && origin is not (Anchor or "aiAnalysis"))
            {
                problems.Add($"{where}.origin: {Anchor} or aiAnalysis");
            }

            // The contract check receives the same problem list along with the origin, the drafted
            // missing evidence and the location prefix.
            BusinessUseCaseContract.MissingEvidence(
                origin,
                useCases[index].MissingEvidence,
                where,
                problems);
        }

        // Overlap between aiAnalysis use cases and the others is checked once every use case has
        // been read.
        problems.AddRange(Duplicates(useCases, scan.Anchors));

        // A group that is not a use case still has to be a real group, and the sentence that says
        // why it is not a business outcome is the whole point of saying it.
        var drivers = draft.TechnicalGroups ?? [];
        for (var index = 0; index < drivers.Count; index++)
        {
            var where = $"technicalGroups[{index}]";
            var group = drivers[index].GroupKey;
            // The else keeps a null or unknown key from also being reported as claimed.
            if (group is null || !groups.Contains(group))
            {
                problems.Add($"{where}.groupKey: not a group in anchors.json");
            }
            else if (claimed.Contains(group))
            {
                problems.Add($"{where}.groupKey: '{group}' is also in a use case");
            }

            // The reason is required whether or not the key is valid.
            if (string.IsNullOrWhiteSpace(drivers[index].Reason))
            {
                problems.Add($"{where}.reason: say why it is not a business outcome");
            }
        }

        return problems;
    }

    /// <summary>
    /// Reports each aiAnalysis use case that shares anchors with the use cases of any other origin,
    /// counting the shared anchors. aiAnalysis use cases are not compared with one another, since
    /// the cited set leaves them out.
    /// </summary>
    private static IEnumerable<string> Duplicates(
        IReadOnlyList<UseCaseCatalogDraft> useCases,
        IReadOnlyList<UseCaseAnchor> anchors)
    {
        // Unknown group keys expand to nothing through GetValueOrDefault, so validation does not
        // throw on keys already reported above.
        var byGroup = anchors.GroupBy(anchor => anchor.GroupKey, StringComparer.Ordinal)
            .ToDictionary(group => group.Key,
                group => group.Select(anchor => anchor.Id).ToList(),
                StringComparer.Ordinal);

        // Only cited evidence is known at validation time; the lineage walk needs the graph.
        var cited = useCases
            .Where(useCase => useCase.Origin != "aiAnalysis")
            .SelectMany(useCase => (useCase.GroupKeys ?? []).SelectMany(key =>
                byGroup.GetValueOrDefault(key) ?? []).Concat(useCase.AnchorIds ?? [])).ToHashSet(StringComparer.Ordinal);
        for (var index = 0; index < useCases.Count; index++)
        {
            if (useCases[index].Origin != "aiAnalysis")
            {
                continue;
            }

            // Example: an aiAnalysis use case names group g (anchors a1, a2) and anchorId a2, and
            // a lineage use case names a2; after Distinct the count is 1.
            var members = (useCases[index].GroupKeys ?? []).SelectMany(key =>
                    byGroup.GetValueOrDefault(key) ?? []).Concat(useCases[index].AnchorIds ?? [])
                .Distinct(StringComparer.Ordinal).Where(cited.Contains).Count();
            if (members > 0)
            {
                yield return $"useCases[{index}]: a lineage use case already holds {members} of " +
                             $"its landing objects; drop them from this aiAnalysis use case";
            }
        }
    }

    /// <summary>
    /// Turns agreed state back into the graph's answer: each outcome is the groups and anchors it
    /// names and the walk from them, read the same way the bridge will.
    /// </summary>
    public static UseCaseCatalog Build(
        CurGraph graph,
        AnchorScan scan,
        UseCaseCatalogDraftFile draft,
        string generatedAt)
    {
        // ToDictionary throws if the scan lists the same anchor id twice.
        var byId = scan.Anchors.ToDictionary(anchor => anchor.Id, StringComparer.Ordinal);
        var byGroup = scan.Anchors.GroupBy(anchor => anchor.GroupKey, StringComparer.Ordinal)
            .ToDictionary(group => group.Key,
                group => group.Select(anchor => anchor.Id).ToList(),
                StringComparer.Ordinal);
        // Sorting by id, with a null id as empty, makes the output order independent of the
        // draft's order.
        var walks = (draft.UseCases ?? []).OrderBy(useCase => useCase.Id ?? string.Empty, StringComparer.Ordinal)
            .Select(useCase =>
            {
                // The anchors are deduplicated and sorted ordinally, which keeps AnchorIds stable
                // across runs.
                var anchors = (useCase.GroupKeys ?? [])
                    .SelectMany(key => byGroup[key]).Concat(useCase.AnchorIds ?? [])
                    .Distinct(StringComparer.Ordinal).Order(StringComparer.Ordinal).ToList();
                var walked = UseCaseMembership.Walk(graph, anchors);
                return (useCase, anchors, walked, deployable: UseCaseMembership.Deployable(graph, walked));
            })
            .ToList();
        // Maps each deployable object to the number of use cases holding it. An object in two use
        // cases maps to 2, which feeds SharedMemberCount and SharedObjects.
        var holders = walks.SelectMany(entry => entry.deployable)
            .GroupBy(id => id, StringComparer.Ordinal).ToDictionary(group => group.Key, group => group.Count(), StringComparer.Ordinal);
        var useCases = walks.Select(entry => Entry(graph, byId, entry.useCase, entry.anchors, entry.walked,
            entry.deployable, holders)).ToList();
        var drivers = draft.TechnicalGroups ?? [];
        var estateReach = TechnicalReach(graph, scan, drivers);
        // An object counts as covered when any use case's deployable set holds it.
        var estateCovered = holders.Keys.ToHashSet(StringComparer.Ordinal);

        // A group placed anywhere is placed: the named groups, the anchors' groups and the technical
        // ones are one account of the drop, and only what none of them reach is left over.
        var placed = new HashSet<string>(walks.SelectMany(entry => entry.useCase.GroupKeys ?? []), StringComparer.Ordinal);
        placed.UnionWith(drivers.Select(group => group.GroupKey).OfType<string>());
        placed.UnionWith(walks.SelectMany(entry => entry.anchors).Select(id => byId[id].GroupKey));

        // Zip pairs each catalog entry with its own walk, because both lists come from walks in
        // the same order.
        var bridged = useCases.Zip(walks, (useCase, entry) => Bridge(useCase, entry.useCase, byId)).ToList();
        // OversizedAbove restates the 2000-member limit that Bridge applies. Unplaced groups are
        // scan groups that no use case key, anchor or technical group reaches.
        return new UseCaseCatalog(new UseCaseCatalogArtifact
        {
            SchemaVersion = 1,
            GeneratedAt = generatedAt,
            Summary = new UseCaseCatalogSummary
            {
                UseCases = useCases.Count,
                Evidenced = useCases.Count(useCase => useCase.Grade == Evidenced),
                Proposals = useCases.Count(useCase => useCase.Grade == Proposal),
                AiAnalysis = useCases.Count(useCase => useCase.Origin == "aiAnalysis"),
                DeployableObjects = UseCaseMembership.Deployable(graph, graph.Units.Keys).Count,
                CoveredObjects = estateCovered.Count,
                SharedObjects = holders.Count(entry => entry.Value > 1),
                UnplacedGroups = byGroup.Keys.Count(key => !placed.Contains(key)),
                Oversized = bridged.Where(entry => entry.oversized).Select(entry => entry.useCase.Id)
                    .ToList(),
                OversizedAbove = 2000,
            },
            UseCases = useCases,
            TechnicalGroups = drivers,
            Estate = EstateClassifier.Classify(graph, estateCovered, estateReach),
        }, new BusinessUseCasesFile
        {
            SchemaVersion = 1,
            UseCases = bridged.Select(entry => entry.useCase).ToList(),
        });
    }

    /// <summary>What the anchors of the technical groups reach.</summary>
    public static IReadOnlySet<string> TechnicalReach(
        CurGraph graph, AnchorScan scan, IEnumerable<TechnicalGroupDraft> technicalGroups)
    {
        // Technical groups with a null key are dropped by OfType, so they add no anchors to the
        // walk.
        var keys = technicalGroups.Select(group => group.GroupKey).OfType<string>()
            .ToHashSet(StringComparer.Ordinal);
        return UseCaseMembership.Walk(graph, scan.Anchors.Where(anchor => keys.Contains(anchor.GroupKey))
            .Select(anchor => anchor.Id));
    }

    /// <summary>
    /// Builds one catalog entry from the expanded anchors and the walk. An entry is graded
    /// evidenced when its anchors carry any detection or include a report-shaped anchor.
    /// </summary>
    private static CatalogUseCase Entry(
        CurGraph graph,
        IReadOnlyDictionary<string, UseCaseAnchor> byId,
        UseCaseCatalogDraft draft,
        IReadOnlyList<string> anchors,
        IReadOnlySet<string> walked,
        IReadOnlyList<string> members,
        IReadOnlyDictionary<string, int> holders)
    {
        // What an export writes and what a report reads is the evidence.
        var exits = anchors.SelectMany(id => byId[id].Detections).GroupBy(detection => detection.Kind, StringComparer.Ordinal)
            .OrderBy(group => group.Key, StringComparer.Ordinal).Select(group => group
                .OrderBy(detection => detection.Citation, StringComparer.Ordinal)
                .First())
            .ToList();
        var reports = anchors.Where(id => byId[id].Shape == "report").ToList();
        var evidenced = exits.Count > 0 || reports.Count > 0;
        // Up to three exit lines and one report line come first, each clipped to 240 characters.
        // Drafted evidence follows, and after deduplication at most five lines remain.
        var evidence = exits.Take(MaxExitEvidence).Select(exit => Clip($"{exit.Detail} at {exit.Citation}"))
            .Concat(reports.Take(1).Select(id => Clip($"Report {byId[id].Object.Name} reads it")))
            .Concat(draft.Evidence ?? [])
            .Distinct(StringComparer.Ordinal).Take(5).ToList();
        // The proposal question, when present, counts toward the cap of five questions.
        var questions = (evidenced ? [] : new[] { ProposalQuestion })
            .Concat(draft.OpenQuestions ?? [])
            .Distinct(StringComparer.Ordinal).Take(5).ToList();
        // MissingCount counts walked ids the graph lacks or marks missing. Every member is a
        // deployable id, so each has an entry in holders.
        return new CatalogUseCase
        {
            Id = draft.Id ?? string.Empty,
            Name = draft.Name ?? string.Empty,
            Purpose = draft.Purpose ?? string.Empty,
            Grade = evidenced ? Evidenced : Proposal,
            Origin = draft.Origin ?? Anchor,
            MissingEvidence = draft.MissingEvidence ?? [],
            // Kept sorted so the artifact matches a re-generation byte for byte.
            GroupKeys = (draft.GroupKeys ?? []).Order(StringComparer.Ordinal).ToList(),
            AnchorIds = anchors,
            MemberIds = members,
            MissingCount = walked.Count(id => !graph.TryGetUnit(id, out var unit) || WaveUnitFacts.IsMissing(unit)),
            SharedMemberCount = members.Count(id => holders[id] > 1),
            Evidence = evidence,
            OpenQuestions = questions,
        };
    }

    /// <summary>The state entry for one use case, carrying exactly what was said.</summary>
    private static (BusinessUseCaseDraft useCase, bool oversized) Bridge(
        CatalogUseCase useCase,
        UseCaseCatalogDraft draft,
        IReadOnlyDictionary<string, UseCaseAnchor> byId)
    {
        var drafted = (draft.Evidence ?? []).ToHashSet(StringComparer.Ordinal);
        // Counts the evidence lines that were generated rather than drafted. Two or more such
        // lines raise an evidenced use case's confidence to high.
        var extra = useCase.Evidence.Count(item => !drafted.Contains(item));

        // The seeds are what was actually observed, everything else the walk reached is context.
        // Seeds are taken where the evidence is observed - an export or a report, then a write-only
        // target - and ordered by object name; the cap is applied before they are written down and
        // what falls past it becomes a member.
        var seeds = useCase.AnchorIds.OrderBy(id => SeedRank(byId[id].Shape))
            .ThenBy(id => byId[id].Object.Name, StringComparer.OrdinalIgnoreCase)
            .ThenBy(id => id, StringComparer.Ordinal).ToList();
        // Example: 53 anchors give 50 seeds, and the other 3 are merged into the members below.
        var kept = seeds.Take(50).ToList();
        // Except removes any kept seed from the members, so no id is both a seed and a member.
        var members = useCase.MemberIds.Concat(seeds.Skip(50))
            .Except(kept, StringComparer.Ordinal).Distinct(StringComparer.Ordinal)
            .Order(StringComparer.Ordinal).ToList();
        // A use case with more members than the limit is reported as oversized.
        var oversized = members.Count > 2000;
        // A proposal maps to proposed with low confidence. An evidenced entry maps to confirmed,
        // with high confidence when extra is 2 or more and medium otherwise.
        var state = new BusinessUseCaseDraft
        {
            Id = useCase.Id,
            Name = useCase.Name,
            Purpose = useCase.Purpose,
            Status = useCase.Grade == Evidenced ? Confirmed : Proposed,
            Confidence = useCase.Grade == Proposal ? Low
                : extra >= 2 ? High : Medium,
            Origin = useCase.Origin,
            SeedIds = kept,
            MemberIds = members,
            WhyFound = draft.WhyFound,
            HowFound = draft.HowFound,
            EnablesOnSnowflake = draft.EnablesOnSnowflake,
            Evidence = useCase.Evidence,
            OpenQuestions = useCase.OpenQuestions,
            MissingEvidence = useCase.MissingEvidence,
        };
        return (state, oversized);
    }

    /// <summary>
    /// Lower rank sorts first, putting exit jobs and reports ahead of write-only targets and all
    /// other shapes.
    /// </summary>
    private static int SeedRank(string shape) => shape switch
    {
        "exitJob" or "report" => 0,
        "writeOnlyTarget" => 1,
        _ => 2,
    };

    /// <summary>
    /// Text over 240 characters is cut to 239 and an ellipsis is added, giving 240. A 300-character
    /// line becomes 240.
    /// </summary>
    private static string Clip(string text) =>
        text.Length > 240 ? text[..239] + "…" : text;
}
