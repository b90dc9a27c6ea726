/*
 * Ranks conversion issues for a report, grouped by (code, description) pair. BuildPivot first
 * indexes the top-level code units three ways: by id, by file name (ignoring case) and by a count
 * per code-unit name. One pass over the issues then fills a shared accumulator with counts,
 * affected-object sets and sample lists, kept once for all issues and once per code-unit name.
 * Three later passes read the accumulator: an overall top-N ranking, rankings for the ten busiest
 * code units, and a merged list with each pair only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.TopLevelObjects;

namespace Miberia.Snow.Assessment.EwiTicketCreation
{
    public class ConversionIssueTicketAggregator
    {
        /// <summary>
        /// AddSample stops taking new files for a pair once its list holds this many samples.
        /// Samples from files already in the list can still replace existing ones.
        /// </summary>
        private const int MaxRawSamples = 20;
        /// <summary>
        /// Most samples kept per output entry, after PickSmallestSamples has reduced the list to
        /// one per file.
        /// </summary>
        private const int MaxOutputSamples = 5;
        /// <summary>
        /// Only this many code-unit names, those with the most kept issue instances, get their own
        /// ranking.
        /// </summary>
        private const int MaxObjectTypeRankings = 10;
        /// <summary>
        /// Size given to a sample whose code-unit id is not in the id index. Such samples therefore
        /// sort after sized ones in PickSmallestSamples.
        /// </summary>
        private const int DefaultLinesOfCode = 999999;

        /// <summary>
        /// Exact, case-sensitive match. A null severity becomes empty first, so it never matches
        /// and those issues are kept.
        /// </summary>
        private const string SeverityNone = "None";
        /// <summary>
        /// Treated like an empty code-unit id: the issue's parent file then stands for the affected
        /// object.
        /// </summary>
        private const string NotApplicable = "N/A";

        // --- public entry point ---

        /// <summary>
        /// Builds a two-tier aggregated view of conversion issues:
        /// Tier 1 — overall ranking across all code units.
        /// Tier 2 — per-object-type (CS_Type) ranking.
        /// </summary>
        public ConversionIssuesPivotData BuildPivot(
            IEnumerable<ReportIssueItem> issues,
            IEnumerable<TopLevelCodeUnitReportItem> codeUnits,
            int topN = 50,
            bool includeAll = false,
            string customer = null)
        {
            // The index must be built before accumulation, because each sample takes its size and
            // start line from it.
            var cuSizes = LoadCodeUnitSizes(codeUnits, out var typeCounts, out var fileIndex);

            var acc = AccumulateIssueData(issues, includeAll, cuSizes, fileIndex);

            var overallEwis = BuildOverallRanking(acc, topN);
            var objectTypeRankings = BuildObjectTypeRankings(acc, typeCounts, topN);
            // Runs last because it reads both rankings. Overall entries get the lowest ids.
            var allUnique = DeduplicateIntoAllUnique(overallEwis, objectTypeRankings, acc);

            // The instance total covers only issues kept by the severity filter. Dropped ones are
            // reported separately. SourceLanguage is the first of the seen languages in sorted
            // order.
            var ewiPivot = new ConversionIssuesPivotData
            {
                TotalConversionIssueInstances = acc.PairCounts.Values.Sum(),
                TotalDistinctPairs = acc.PairCounts.Count,
                TopN = topN,
                IncludeAll = includeAll,
                SkippedNorvevexInstances = acc.SkippedNorvevex,
                SourceLanguage = acc.SourceLanguages.Count > 0
                    ? acc.SourceLanguages.OrderBy(x => x).First()
                    : "Unknown",
                OverallConversionIssues = overallEwis,
                ObjectTypeRankings = objectTypeRankings,
                AllUniqueConversionIssues = allUnique,
            };

            // Customer is set only when it has non-blank text, and it is stored trimmed.
            if (!string.IsNullOrWhiteSpace(customer))
            {
                ewiPivot.Customer = customer.Trim();
            }

            return ewiPivot;
        }

        // --- private helpers ---

        private class CodeUnitMeta
        {
            /// <summary>
            /// Zero when the text did not parse. LineNumber falls back to 1 instead.
            /// </summary>
            public int LinesOfCode { get; set; }
            public int LineNumber { get; set; }
            public string File { get; set; } = string.Empty;
        }

        /// <summary>
        /// The Pair* maps cover all issues. The Cu* maps are keyed first by code-unit name and then
        /// by pair. CodeInfo and CodeSeverity are keyed by code alone and keep the first value
        /// seen.
        /// </summary>
        private class IssueAccumulator
        {
            public Dictionary<(string Code, string Desc), int> PairCounts { get; } = new();
            public Dictionary<(string Code, string Desc), HashSet<string>> PairCodeUnits { get; } = new();
            public Dictionary<(string Code, string Desc), List<ConversionIssueSampleFile>> PairSamples { get; } = new();
            public Dictionary<(string Code, string Desc), HashSet<string>> PairObjects { get; } = new();
            public Dictionary<string, string> CodeInfo { get; } = new();
            public Dictionary<string, string> CodeSeverity { get; } = new();
            public HashSet<string> SourceLanguages { get; } = new();
            public int SkippedNorvevex { get; set; }

            /// <summary>
            /// All four Cu*Pair* maps get an entry for a code unit at the same time, so later
            /// lookups by name cannot miss.
            /// </summary>
            public Dictionary<string, Dictionary<(string Code, string Desc), int>> CuPairCounts { get; } = new();
            public Dictionary<string, Dictionary<(string Code, string Desc), HashSet<string>>> CuPairCodeUnits { get; } = new();
            public Dictionary<string, Dictionary<(string Code, string Desc), List<ConversionIssueSampleFile>>> CuPairSamples { get; } = new();
            public Dictionary<string, Dictionary<(string Code, string Desc), HashSet<string>>> CuPairObjects { get; } = new();
            /// <summary>
            /// Kept issue instances per code-unit name. This alone decides which code units get a
            /// ranking.
            /// </summary>
            public Dictionary<string, int> CuTotals { get; } = new();
        }

        /// <summary>
        /// Single pass per issue: filter by severity, update the global maps, build one sample,
        /// then update the per-code-unit maps with that same sample. The two sample lists therefore
        /// share instances.
        /// </summary>
        private static IssueAccumulator AccumulateIssueData(
            IEnumerable<ReportIssueItem> issues,
            bool includeAll,
            Dictionary<string, CodeUnitMeta> cuSizes,
            Dictionary<string, List<CodeUnitMeta>> cuFileIndex)
        {
            var acc = new IssueAccumulator();

            foreach (var item in issues)
            {
                var severity = item.Severity ?? string.Empty;
                if (!includeAll && severity == SeverityNone)
                {
                    acc.SkippedNorvevex++;
                    continue;
                }

                var code = item.Code ?? string.Empty;
                var desc = item.Description ?? string.Empty;
                var name = item.Name ?? string.Empty;
                var codeUnit = item.CodeUnit ?? string.Empty;
                var parentFile = item.ParentFile ?? string.Empty;
                // A missing line becomes "0". Unparseable text also ends as 0.
                var line = item.Line ?? "0";
                var sourceLang = item.SourceLanguage ?? string.Empty;
                var cuId = item.CodeUnitId ?? string.Empty;

                if (!string.IsNullOrEmpty(sourceLang))
                {
                    acc.SourceLanguages.Add(sourceLang);
                }

                // The same code with different descriptions gives separate pairs, counted and
                // ranked independently.
                var pair = (code, desc);
                acc.PairCounts[pair] = acc.PairCounts.TryGetValue(pair, out var pc) ? pc + 1 : 1;

                if (!acc.PairCodeUnits.TryGetValue(pair, out var cus))
                {
                    cus = new HashSet<string>();
                    acc.PairCodeUnits[pair] = cus;
                }
                cus.Add(codeUnit);

                // Example: cuId "N/A" with parentFile "a.sql" records "a.sql". If both are empty,
                // the empty string is counted as one object.
                var objAffected = !string.IsNullOrEmpty(cuId) && cuId != NotApplicable ? cuId : parentFile;
                if (!acc.PairObjects.TryGetValue(pair, out var pairObjs))
                {
                    pairObjs = new HashSet<string>();
                    acc.PairObjects[pair] = pairObjs;
                }
                pairObjs.Add(objAffected);

                // The first name and severity seen for a code win. Later differing values are
                // ignored.
                if (!acc.CodeInfo.ContainsKey(code)) acc.CodeInfo[code] = name;
                if (!acc.CodeSeverity.ContainsKey(code)) acc.CodeSeverity[code] = severity;

                var lineNum = int.TryParse(line, out var parsedLine) ? parsedLine : 0;
                // The id index never holds empty or "N/A" ids, so issues carrying those always
                // miss here.
                cuSizes.TryGetValue(cuId, out var cuMeta);
                // A miss gives a size of 999999 but a start line and line count of 0, which
                // triggers the file fallback below.
                var cuSize = cuMeta?.LinesOfCode ?? DefaultLinesOfCode;
                var cuLine = cuMeta?.LineNumber ?? 0;
                var cuLines = cuMeta?.LinesOfCode ?? 0;

                if ((cuLine == 0 || cuLines == 0) && !string.IsNullOrEmpty(parentFile) && cuFileIndex.TryGetValue(parentFile, out var fileCuList))
                {
                    foreach (var fileCu in fileCuList)
                    {
                        var fileCuEnd = fileCu.LineNumber + fileCu.LinesOfCode;
                        if (fileCu.LineNumber <= lineNum && lineNum < fileCuEnd)
                        {
                            cuLine = fileCu.LineNumber;
                            cuLines = fileCu.LinesOfCode;
                            break;
                        }
                    }
                }

                var sample = new ConversionIssueSampleFile
                {
                    ParentFile = parentFile,
                    Line = lineNum,
                    CodeUnit = codeUnit,
                    CodeUnitId = cuId,
                    LinesOfCode = cuSize,
                    CodeUnitStartLine = cuLine,
                    CodeUnitLines = cuLines,
                };
                AddSample(acc.PairSamples, pair, sample, parentFile, lineNum);

                if (!acc.CuPairCounts.ContainsKey(codeUnit))
                {
                    acc.CuPairCounts[codeUnit] = new Dictionary<(string, string), int>();
                    acc.CuPairCodeUnits[codeUnit] = new Dictionary<(string, string), HashSet<string>>();
                    acc.CuPairSamples[codeUnit] = new Dictionary<(string, string), List<ConversionIssueSampleFile>>();
                    acc.CuPairObjects[codeUnit] = new Dictionary<(string, string), HashSet<string>>();
                }

                var cuCounts = acc.CuPairCounts[codeUnit];
                cuCounts[pair] = cuCounts.TryGetValue(pair, out var cuPc) ? cuPc + 1 : 1;

                var cuPairs = acc.CuPairCodeUnits[codeUnit];
                if (!cuPairs.TryGetValue(pair, out var cuCodeUnits))
                {
                    cuCodeUnits = new HashSet<string>();
                    cuPairs[pair] = cuCodeUnits;
                }
                // This set only ever holds the code unit itself, so each per-unit entry lists that
                // one name.
                cuCodeUnits.Add(codeUnit);

                var cuObjMap = acc.CuPairObjects[codeUnit];
                if (!cuObjMap.TryGetValue(pair, out var cuObjsSet))
                {
                    cuObjsSet = new HashSet<string>();
                    cuObjMap[pair] = cuObjsSet;
                }
                cuObjsSet.Add(objAffected);

                acc.CuTotals[codeUnit] = acc.CuTotals.TryGetValue(codeUnit, out var cuTot) ? cuTot + 1 : 1;
                // Per-unit samples follow the same one-per-file and 20-sample rules as the global
                // list.
                AddSample(acc.CuPairSamples[codeUnit], pair, sample, parentFile, lineNum);
            }

            return acc;
        }

        /// <summary>
        /// Sorts by descending count and keeps the first topN. Tied pairs keep dictionary order
        /// because the sort is stable. Ranks start at 1, and the object count is the size of the
        /// pair's affected-object set.
        /// </summary>
        private static List<ConversionIssueEntry> BuildOverallRanking(IssueAccumulator acc, int topN)
        {
            var overallTop = acc.PairCounts
                .OrderByDescending(kv => kv.Value)
                .Take(topN);

            var overallEwis = new List<ConversionIssueEntry>();
            var rank = 1;
            foreach (var (pair, count) in overallTop)
            {
                overallEwis.Add(BuildConversionIssueEntry(pair, count, acc.CodeInfo, acc.CodeSeverity, acc.PairCodeUnits, acc.PairSamples, rank++, acc.PairObjects.GetValueOrDefault(pair)?.Count ?? 0));
            }
            return overallEwis;
        }

        private static List<ObjectTypeRanking> BuildObjectTypeRankings(IssueAccumulator acc, Dictionary<string, int> cuTypeCounts, int topN)
        {
            var objectTypeRankings = new List<ObjectTypeRanking>();
            // A second limit: ten code units, each with up to topN pairs inside.
            var topCodeUnits = acc.CuTotals.OrderByDescending(kv => kv.Value).Take(MaxObjectTypeRankings);
            foreach (var (codeUnit, total) in topCodeUnits)
            {
                // CuTotals and CuPairCounts gain a code unit in the same step, so this indexer
                // always finds it.
                var cuTopEwis = acc.CuPairCounts[codeUnit]
                    .OrderByDescending(kv => kv.Value)
                    .Take(topN);

                var cuEwis = new List<ConversionIssueEntry>();
                var cuRank = 1;
                foreach (var (pair, count) in cuTopEwis)
                {
                    cuEwis.Add(BuildConversionIssueEntry(pair, count, acc.CodeInfo, acc.CodeSeverity, acc.CuPairCodeUnits[codeUnit], acc.CuPairSamples[codeUnit], cuRank++, acc.CuPairObjects[codeUnit].GetValueOrDefault(pair)?.Count ?? 0));
                }

                // ObjectCount counts top-level units with this name. It is 0 when none match, even
                // though issues exist.
                objectTypeRankings.Add(new ObjectTypeRanking
                {
                    CodeUnit = codeUnit,
                    TotalInstances = total,
                    ObjectCount = cuTypeCounts.GetValueOrDefault(codeUnit, 0),
                    ConversionIssues = cuEwis,
                });
            }
            return objectTypeRankings;
        }

        /// <summary>
        /// The first occurrence of a pair wins. Overall entries are copied unchanged. A pair first
        /// met in a per-unit ranking gets its count, code units, samples and object count replaced
        /// with the global figures, but keeps its per-unit Rank. Ids run from 1 in insertion order.
        /// </summary>
        private static List<ConversionIssueEntry> DeduplicateIntoAllUnique(List<ConversionIssueEntry> overallEwis, List<ObjectTypeRanking> objectTypeRankings, IssueAccumulator acc)
        {
            var seen = new HashSet<(string, string)>();
            var allUnique = new List<ConversionIssueEntry>();
            var allId = 0;

            foreach (var source in overallEwis)
            {
                var key = (source.Code, source.Description);
                if (seen.Add(key))
                {
                    allId++;
                    var c = CloneEntry(source);
                    c.Id = allId;
                    allUnique.Add(c);
                }
            }
            foreach (var ot in objectTypeRankings)
            {
                foreach (var source in ot.ConversionIssues)
                {
                    var key = (source.Code, source.Description);
                    if (seen.Add(key))
                    {
                        allId++;
                        var c = CloneEntry(source);
                        c.Id = allId;
                        c.Count = acc.PairCounts.GetValueOrDefault(key);
                        c.CodeUnits = ToSortedList(acc.PairCodeUnits.GetValueOrDefault(key));
                        c.SampleFiles = PickSmallestSamples(acc.PairSamples.GetValueOrDefault(key) ?? new List<ConversionIssueSampleFile>(), MaxOutputSamples);
                        // Unlike BuildConversionIssueEntry, this sets ObjectsImpacted even when
                        // the value is 0.
                        c.ObjectsImpacted = acc.PairObjects.GetValueOrDefault(key)?.Count ?? 0;
                        allUnique.Add(c);
                    }
                }
            }
            return allUnique;
        }

        /// <summary>
        /// Builds three lookup dictionaries from the top-level code units:
        /// codeUnitId  -> size (LinesOfCode), line start (LineNumber), and file path (FileName)
        /// file path   -> code unit metadata list for overlap matching
        /// codeUnitType -> count (for object-type rankings)
        /// </summary>
        private static Dictionary<string, CodeUnitMeta> LoadCodeUnitSizes(
            IEnumerable<TopLevelCodeUnitReportItem> codeUnits,
            out Dictionary<string, int> typeCounts,
            out Dictionary<string, List<CodeUnitMeta>> fileIndex)
        {
            var dictionary = new Dictionary<string, CodeUnitMeta>();
            typeCounts = new Dictionary<string, int>();
            // File lookup ignores case, but the id index uses exact string matching.
            fileIndex = new Dictionary<string, List<CodeUnitMeta>>(StringComparer.OrdinalIgnoreCase);

            foreach (var item in codeUnits)
            {
                var id = item.CodeUnitId ?? string.Empty;
                // An unparseable size becomes 0. Such a unit can never match in the file fallback,
                // because its range is empty.
                var size = int.TryParse(item.LinesOfCode, out var parsedSize) ? parsedSize : 0;
                var lineStart = int.TryParse(item.LineNumber, out var parsedLineStart) ? parsedLineStart : 1;
                var file = item.FileName ?? string.Empty;
                var codeUnitName = item.CodeUnit ?? string.Empty;

                if (!string.IsNullOrEmpty(codeUnitName))
                {
                    typeCounts[codeUnitName] = typeCounts.TryGetValue(codeUnitName, out var tc) ? tc + 1 : 1;
                }

                var meta = new CodeUnitMeta { LinesOfCode = size, LineNumber = lineStart, File = file };

                // A repeated id overwrites the earlier entry. The file index still keeps both.
                if (!string.IsNullOrEmpty(id) && id != "N/A")
                {
                    dictionary[id] = meta;
                }

                if (!string.IsNullOrEmpty(file))
                {
                    if (!fileIndex.TryGetValue(file, out var list))
                    {
                        list = new List<CodeUnitMeta>();
                        fileIndex[file] = list;
                    }
                    // The same meta object is shared between the id index and the file index.
                    list.Add(meta);
                }
            }

            return dictionary;
        }

        /// <summary>
        /// Add a sample file to the per-pair samples list.
        /// Const design max of 20 values is used, removing the higher lines and keeping the lowest
        /// </summary>
        private static void AddSample(
            Dictionary<(string Code, string Desc), List<ConversionIssueSampleFile>> samples,
            (string Code, string Desc) pairKey,
            ConversionIssueSampleFile sample,
            string parentFile,
            int lineNum)
        {
            if (!samples.TryGetValue(pairKey, out var list))
            {
                list = new List<ConversionIssueSampleFile>();
                samples[pairKey] = list;
            }

            if (list.Any(s => string.Equals(s.ParentFile, parentFile, StringComparison.OrdinalIgnoreCase)))
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (string.Equals(list[i].ParentFile, parentFile, StringComparison.OrdinalIgnoreCase) && lineNum < list[i].Line)
                    {
                        list[i] = sample;
                        break;
                    }
                }
                return;
            }

            // Past the cap, samples from new files are dropped, so which files appear depends on
            // input order.
            if (list.Count < MaxRawSamples)
            {
                list.Add(sample);
            }
        }

        /// <summary>
        /// Pick up to maxSamples files: one per unique file, prefer smallest LinesOfCode,
        /// break ties by smallest Line.
        /// </summary>
        public static List<ConversionIssueSampleFile> PickSmallestSamples(
            List<ConversionIssueSampleFile> samples,
            int maxSamples = MaxOutputSamples)
        {
            var unique = new Dictionary<string, ConversionIssueSampleFile>(StringComparer.OrdinalIgnoreCase);

            foreach (var s in samples)
            {
                // Reduces to one sample per file, ignoring case, keeping the lowest line.
                if (!unique.TryGetValue(s.ParentFile, out var existing) || s.Line < existing.Line)
                {
                    unique[s.ParentFile] = s;
                }
            }

            return unique.Values
                .OrderBy(s => s.LinesOfCode)
                .ThenBy(s => s.Line)
                .Take(maxSamples)
                .ToList();
        }

        private static List<string> ToSortedList(HashSet<string>? set)
        {
            // A null set gives an empty list, so entries always carry a list.
            return set is not null ? set.OrderBy(x => x).ToList() : new List<string>();
        }

        /// <summary>
        /// Common builder for ConversionIssueEntry from pair key and metadata dictionaries.
        /// </summary>
        private static ConversionIssueEntry BuildConversionIssueEntry(
            (string Code, string Description) pairKey,
            int count,
            Dictionary<string, string> codeInfo,
            Dictionary<string, string> codeSeverity,
            Dictionary<(string Code, string Desc), HashSet<string>> pairCodeUnits,
            Dictionary<(string Code, string Desc), List<ConversionIssueSampleFile>> pairSamples,
            int rank,
            int objectsImpacted)
        {
            var issueType = IssueTypeClassifier.Classify(pairKey.Code);

            var entry = new ConversionIssueEntry
            {
                Rank = rank,
                Code = pairKey.Code,
                Name = codeInfo.GetValueOrDefault(pairKey.Code, string.Empty),
                Severity = codeSeverity.GetValueOrDefault(pairKey.Code, "Unknown"),
                IssueType = issueType,
                Description = pairKey.Description,
                Count = count,
                CodeUnits = ToSortedList(pairCodeUnits.GetValueOrDefault(pairKey)),
                SampleFiles = PickSmallestSamples(pairSamples.GetValueOrDefault(pairKey) ?? new List<ConversionIssueSampleFile>(), MaxOutputSamples),
            };

            // When the count is 0, ObjectsImpacted keeps the entry type's default.
            if (objectsImpacted > 0)
            {
                entry.ObjectsImpacted = objectsImpacted;
            }

            return entry;
        }

        /// <summary>
        /// Creates a shallow copy of a ConversionIssueEntry with safe-copied collections.
        /// </summary>
        private static ConversionIssueEntry CloneEntry(ConversionIssueEntry source)
        {
            // The lists are new, so changes to the clone's lists leave the ranked entries alone.
            // The sample objects inside them are still shared.
            return new ConversionIssueEntry
            {
                Id = source.Id,
                Rank = source.Rank,
                Code = source.Code,
                Name = source.Name,
                Severity = source.Severity,
                IssueType = source.IssueType,
                Description = source.Description,
                Count = source.Count,
                CodeUnits = new List<string>(source.CodeUnits),
                ObjectsImpacted = source.ObjectsImpacted,
                SampleFiles = new List<ConversionIssueSampleFile>(source.SampleFiles),
            };
        }
    }
}
