/*
 * Loads the optional enrichment JSON from the project's waves artifacts, checks every edge and
 * returns either all edges or one failure. A missing file counts as success with no edges. Invalid
 * JSON, a null file and any validation problem all fail with code ASM0049. `Validate` collects
 * every problem instead of stopping at the first, and `Invalid` joins them into one message capped
 * at a fixed count, so a single bad edge rejects the whole file.
 */
using System.Text.Json;
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Graph
{
    /// <summary>
    /// Reads the optional file of extra dependency edges for the wave graph
    /// and rejects it whole when any edge is invalid.
    /// </summary>
    internal static class WaveGraphEnrichmentReader
    {
        public const int MaxEdges = 5000;
        public const int MaxRelationTypes = 5;
        public const int MaxRelationTypeLength = 40;
        public const int MaxEvidenceLength = 240;
        /// <summary>
        /// Caps the listed problems. With 25 problems, 20 are shown followed by "; and 5 more".
        /// </summary>
        private const int ReportedProblems = 20;

        /// <summary>
        /// The edges of the project's enrichment file, or none when the file
        /// does not exist.
        /// </summary>
        public static Result<IReadOnlyList<WaveGraphEnrichmentEdge>> Read(IFileSystemService fileSystem, string projectRoot, IReadOnlyList<CodeUnit> units)
        {
            var path = WavesArtifactPaths.GraphEnrichment(projectRoot);
            if (!fileSystem.FileExists(path))
            {
                return Result<IReadOnlyList<WaveGraphEnrichmentEdge>>.Success(Array.Empty<WaveGraphEnrichmentEdge>());
            }

            WaveGraphEnrichmentFile? file;
            try
            {
                // Only `JsonException` is turned into a failure; any other exception from reading
                // the file propagates to the caller.
                file = WavesJson.Read<WaveGraphEnrichmentFile>(fileSystem, path);
            }
            catch (JsonException ex)
            {
                return Invalid(path, ["not valid JSON: " + ex.Message]);
            }

            var problems = Validate(file, units);
            // The null check keeps the later access to `Edges` away from a null file, even though
            // `Validate` already reports that case.
            if (file == null || problems.Count > 0)
            {
                return Invalid(path, file != null ? problems : ["the file is empty"]);
            }

            // A file whose edges are null succeeds with an empty list.
            return Result<IReadOnlyList<WaveGraphEnrichmentEdge>>.Success(file.Edges ?? Array.Empty<WaveGraphEnrichmentEdge>());
        }

        private static List<string> Validate(WaveGraphEnrichmentFile? file, IReadOnlyList<CodeUnit> units)
        {
            if (file == null)
            {
                return ["the file is empty"];
            }

            var problems = new List<string>();
            if (file.SchemaVersion != 1)
            {
                problems.Add("schemaVersion must be 1");
            }

            var edges = file.Edges ?? Array.Empty<WaveGraphEnrichmentEdge>();
            if (edges.Count > MaxEdges)
            {
                problems.Add($"edges: at most {MaxEdges} are allowed");
            }

            // `OfType<string>` drops units with null ids. The comparison is ordinal, so an edge id
            // must match its unit id exactly, case included.
            var ids = new HashSet<string>(units.Select(unit => unit.Id).OfType<string>(), StringComparer.Ordinal);
            for (var i = 0; i < edges.Count; i++)
            {
                var edge = edges[i];
                var at = $"edges[{i}]";

                // Each end is checked separately, so an edge with two unknown ids adds two
                // problems.
                if (string.IsNullOrWhiteSpace(edge.FromId) || !ids.Contains(edge.FromId))
                {
                    problems.Add(at + ".fromId '" + edge.FromId + "' is not a code unit id");
                }

                if (string.IsNullOrWhiteSpace(edge.ToId) || !ids.Contains(edge.ToId))
                {
                    problems.Add(at + ".toId '" + edge.ToId + "' is not a code unit id");
                }

                // A null `FromId` is skipped here because it has already been reported above.
                if (edge.FromId != null && edge.FromId == edge.ToId)
                {
                    problems.Add(at + ": a unit cannot depend on itself");
                }

                var relationTypes = edge.RelationTypes ?? Array.Empty<string>();
                // For example, no types or six types fail, and so does ["reads", " "], because one
                // value is blank.
                if (relationTypes.Count is 0 or > MaxRelationTypes
                    || relationTypes.Any(type => string.IsNullOrWhiteSpace(type) || type.Length > MaxRelationTypeLength))
                {
                    problems.Add($"{at}.relationTypes: 1-{MaxRelationTypes} non-empty values of at most {MaxRelationTypeLength} characters");
                }

                // Evidence made only of whitespace is rejected in the same way as empty evidence.
                if (string.IsNullOrWhiteSpace(edge.Evidence) || edge.Evidence.Length > MaxEvidenceLength)
                {
                    problems.Add($"{at}.evidence: 1-{MaxEvidenceLength} characters stating where the dependency was found");
                }
            }

            return problems;
        }

        private static Result<IReadOnlyList<WaveGraphEnrichmentEdge>> Invalid(string path, IReadOnlyList<string> problems)
        {
            var shown = problems.Take(ReportedProblems).ToList();
            var more = problems.Count > shown.Count ? $"; and {problems.Count - shown.Count} more" : string.Empty;
            return Result<IReadOnlyList<WaveGraphEnrichmentEdge>>.Failure("ASM0049", path + ": " + string.Join("; ", shown) + more);
        }
    }
}
