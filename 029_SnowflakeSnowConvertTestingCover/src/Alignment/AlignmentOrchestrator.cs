/*
 * Aligns a code unit's coverable source nodes with its converted target code by replacing entries
 * in the caller's list with updated copies. When the registry entry names a coverage analysis
 * revision, stored source-to-target relationships and operations set each node's match keys and
 * confidence. Otherwise the converted file and artifacts directory are resolved under the project
 * root. A parseable mapping file then drives the alignment, and without one, pattern alignment
 * runs over leaves extracted from the converted text. Each failed guard on that path logs a
 * warning and returns, leaving the nodes as they were.
 */
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Coverage.History;
using Snowflake.SnowConvert.Testing.Coverage.Models;
using Snowflake.SnowConvert.Testing.Coverage.Services;
using IOPath = System.IO.Path;

namespace Snowflake.SnowConvert.Testing.Coverage.Alignment;

internal sealed class AlignmentOrchestrator
{
    private readonly System.IO.Abstractions.IFileSystem _fs;
    private readonly ArtifactResolver _artifactResolver;
    private readonly IScaiLogger _logger;

    public AlignmentOrchestrator(
        System.IO.Abstractions.IFileSystem fs,
        ArtifactResolver artifactResolver,
        IScaiLogger logger)
    {
        _fs = fs;
        _artifactResolver = artifactResolver;
        _logger = logger;
    }

    /// <summary>
    /// Works in place on nodes and returns nothing. The analysis path takes precedence, so the
    /// converted file and artifacts are never read for an entry that names an analysis revision.
    /// </summary>
    public async Task AlignAsync(
        List<CoverableNode> nodes,
        ScaiRegistryEntry entry,
        string projectRoot,
        CancellationToken ct)
    {
        // Bounded retention history is the authority; path-based alignment is used only without it.
        if (entry.CoverageAnalysis is { } analysisRevision)
        {
            AlignFromAnalysis(nodes, entry, projectRoot, analysisRevision);
            return;
        }

        if (entry.ConvertedFilePath == null)
            return;

        var convertedPath = IOPath.Combine(projectRoot, entry.ConvertedFilePath);

        // The check runs on the combined result because Path.Combine returns the second argument
        // unchanged when it is rooted, and a relative path with ".." segments can also leave the
        // root.
        if (!PathGuard.IsWithinDirectory(convertedPath, projectRoot))
        {
            _logger.Warning("Converted path escapes the project root; nodes remain unmapped",
                new Dictionary<string, object?>
                {
                    ["code_unit_id"] = entry.Id,
                    ["project_root"] = projectRoot
                });
            return;
        }

        if (!_fs.File.Exists(convertedPath))
        {
            _logger.Warning($"Converted file not found for {entry.Id}: {convertedPath}");
            return;
        }

        if (entry.ArtifactsPath == null)
        {
            _logger.Warning($"No artifacts path for {entry.Id}, nodes remain unmapped");
            return;
        }

        var artifactsDir = IOPath.Combine(projectRoot, entry.ArtifactsPath);

        if (!PathGuard.IsWithinDirectory(artifactsDir, projectRoot))
        {
            _logger.Warning(
                "Artifacts path escapes the project root; nodes remain unmapped",
                new Dictionary<string, object?>
                {
                    ["code_unit_id"] = entry.Id,
                    ["project_root"] = projectRoot
                });
            return;
        }

        if (!_fs.Directory.Exists(artifactsDir))
        {
            _logger.Warning($"Artifacts directory not found for {entry.Id}: {artifactsDir}");
            return;
        }

        var deterministicFile = _artifactResolver.FindDeterministicFile(artifactsDir);

        if (deterministicFile == null)
        {
            _logger.Warning($"No deterministic file for {entry.Id}, nodes remain unmapped");
            return;
        }

        // Read before choosing an aligner because both the mapping-based and pattern-based paths
        // consume the converted text.
        var fixedText = await _fs.File.ReadAllTextAsync(convertedPath, ct);

        var mappingPath = _artifactResolver.FindMappingFile(artifactsDir);

        if (mappingPath != null)
        {
            var mappingText = await _fs.File.ReadAllTextAsync(mappingPath, ct);
            var mapping = MappingFile.Parse(mappingText);

            // A null parse result does not end the method: after the warning, control falls
            // through to pattern alignment.
            if (mapping != null)
            {
                var deterministicText = await _fs.File.ReadAllTextAsync(deterministicFile, ct);
                MappingBasedAligner.Align(nodes, mapping, fixedText, _logger, deterministicText);
                return;
            }

            _logger.Warning($"Malformed mapping file for {entry.Id}, falling back to pattern alignment");
        }

        // Whitespace-only converted text skips extraction, and the pattern aligner still runs with
        // an empty leaf list.
        var producedLeaves = string.IsNullOrWhiteSpace(fixedText)
            ? new List<ConvertedLeaf>()
            : SnowflakeConvertedExtractor.Extract(fixedText, _logger);

        TranspiledPatternAligner.Align(nodes, producedLeaves);
    }

    private void AlignFromAnalysis(
        List<CoverableNode> nodes,
        ScaiRegistryEntry entry,
        string projectRoot,
        string analysisRevision)
    {
        var artifacts = new CoverageArtifactStore(_fs, projectRoot);
        var analysisResult = artifacts.ReadAnalysis(entry.Id, analysisRevision);
        var analysis = analysisResult.Value;
        // The stored final operations are the default and are replaced only when the entry also
        // carries execution bindings.
        IReadOnlyList<CoverageOperation>? operations = analysis?.FinalOperations;
        if (analysis is not null
            && entry.ExecutionBindings is { } execution)
        {
            // Target operations are live truth. A version revision is transport identity,
            // not a substitute for the runtime binding that could have changed text.
            try
            {
                // The final target snapshot is decoded, passed through the runtime binding, and
                // re-parsed. If any step throws one of the listed exceptions, operations become
                // null, so every non-branch node ends Unresolved.
                var finalSnapshot = CoverageArtifactStore.Decode(_fs.File.ReadAllBytes(
                    artifacts.FinalTargetPath(entry.Id, analysis.FinalRevision)));
                var boundText = execution.Bind(finalSnapshot);
                operations = EndpointParser.Parse(boundText, analysis.FinalRevision).Operations;
            }
            catch (Exception ex) when (ex is InvalidDataException or InvalidOperationException or IOException)
            {
                _logger.Warning($"Bound final target for {entry.Id} cannot be parsed; source credit stays unresolved");
                operations = null;
            }
        }
        // The loop below still runs after this warning. If the result carries no analysis,
        // relationships are empty and every non-branch node is marked Unresolved.
        if (!analysisResult.Ok)
        {
            _logger.Warning($"Coverage analysis for {entry.Id} is unavailable ({analysisResult.Error}); source credit stays unresolved");
        }

        // Relationships are keyed by their source line span. Indexing the lookup with a span that
        // has no entries yields an empty sequence rather than throwing.
        var relationshipsBySpan = (analysis?.Relationships ?? Array.Empty<CoverageRelationship>())
            .ToLookup(relationship => (relationship.SourceStart, relationship.SourceEnd));
        // Duplicate operation ids make ToDictionary throw, and ids are compared ordinally.
        var operationsById = operations?.ToDictionary(operation => operation.Id, StringComparer.Ordinal);

        for (var i = 0; i < nodes.Count; i++)
        {
            var node = nodes[i];
            // Branch nodes keep whatever alignment they already had.
            if (NodeType.IsBranch(node.NodeType))
                continue;

            var pairs = RelationshipsOf(relationshipsBySpan, node);
            // A node resolves only through exactly one relationship. With zero or several at its
            // span, for example two span-identical wrappers that lack SourceText, targets stay
            // null. Any target id missing from the dictionary also yields Unresolved.
            var targets = pairs.Count == 1 && operationsById != null
                ? pairs[0].Targets.Select(id => operationsById.GetValueOrDefault(id)).ToList()
                : null;
            if (targets is null || targets.Any(target => target is null))
            {
                nodes[i] = node with { AlignmentConfidence = "Unresolved" };
                continue;
            }

            var pair = pairs[0];
            // A relationship with no targets produces no keys, so the node keeps its existing
            // match keys.
            var keys = targets
                .OfType<CoverageOperation>()
                .Select(operation => operation.MatchKey)
                .ToList();
            // Only "rule_verified" gives High confidence with deterministic_history. Any other
            // status still applies the keys but leaves confidence Unresolved and MatchingMethod
            // null. UnalignedTargets is always copied from the pair.
            var verified = pair.Status == "rule_verified";
            nodes[i] = (keys.Count > 0 ? node.WithMatchKeys(keys) : node) with
            {
                MatchingMethod = verified ? "deterministic_history" : null,
                AlignmentConfidence = verified ? "High" : "Unresolved",
                UnalignedTargets = pair.MissingTargets
            };
        }
    }

    /// <summary>
    /// Keeps relationships whose span equals the node's StartLine and EndLine exactly. Those
    /// carrying SourceText survive only if NamesStatement matches them.
    /// </summary>
    private static List<CoverageRelationship> RelationshipsOf(
        ILookup<(int Start, int End), CoverageRelationship> relationshipsBySpan,
        CoverableNode node)
        => relationshipsBySpan[(node.StartLine, node.EndLine)]
            .Where(relationship => relationship.SourceText is null || NamesStatement(relationship.SourceText, node))
            .ToList();

    // The bridge joins SCAI nodes to the relational stream by source coordinates, which name
    // every statement nested in a multi-statement macro body. The span-identical single-statement
    // wrappers arrive as two opaque nodes; the SCAI node's own text is the disambiguator, and a
    // more capable writer's richer text for the same statement still matches.
    // Without SourceText the assumption this join adds is that every statement at one span
    // produces equivalent normal-form SQL.
    private static bool NamesStatement(string pairText, CoverableNode node)
        => node.SourceText is not null &&
           StatementCode(pairText) == StatementCode(node.SourceText);

    /// <summary>
    /// Trace for "SELECT  1 ;\n": collapsing whitespace gives "SELECT 1 ; ", Trim gives "SELECT 1
    /// ;", TrimEnd(';') gives "SELECT 1 ", and the final TrimEnd gives "SELECT 1". The comparison
    /// is case-sensitive.
    /// </summary>
    private static string StatementCode(string text)
        => Whitespace.Replace(NestedCalls.StripComments(text), " ").Trim().TrimEnd(';').TrimEnd();

    /// <summary>
    /// Compiled once and shared by every StatementCode call.
    /// </summary>
    private static readonly Regex Whitespace = new("\\s+", RegexOptions.Compiled);
}
