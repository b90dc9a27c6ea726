using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Search;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.Testing.Coverage.Abstractions;
using Snowflake.SnowConvert.Testing.Coverage.Alignment;
using Snowflake.SnowConvert.Testing.Coverage.Models;
using GenCompound = Zenletia.Common.Tools.SearchState;

namespace Snowflake.SnowConvert.Testing.Coverage.Walkers;

/// <summary>
/// READ pass over one procedure's source: every instrumentation-relevant AST node becomes a
/// <see cref="CoverableNode"/> with exact source spans.
/// </summary>
/// <remarks>
/// All specifications are registered in a single walk, in a fixed precedence order:
/// <list type="number">
/// <item><description>A node whose child declares a scope records a whole-scope leaf named after the
/// scope's kind, with the node's condition as predicate. A referencing element with a mapped leaf kind is
/// recorded with its target table and its subtree is skipped.</description></item>
/// <item><description><c>SqlExecute</c> (<c>DYNAMIC_SQL</c>), <c>SqlSetOperation</c> and <c>SqlSelect</c>
/// (<c>DQL_SELECT</c>) are leaves whose subtrees are skipped, unless they sit in a scope condition.</description></item>
/// <item><description>A <c>SqlWithCte</c> is a whole leaf classified by its statement.</description></item>
/// <item><description>Every remaining call is handed to <c>NestedCalls</c>.</description></item>
/// </list>
/// </remarks>
internal sealed class InventoryWalker : ISourceWalker
{
    private ISourceParser parser;
    private bool emitMatchKeys;
    private readonly ISourceScopeResolver scopes;

    public InventoryWalker(ISourceParser parser, bool emitMatchKeys = false, ISourceScopeResolver? sourceScopes = null)
    {
        this.parser = parser;
        this.emitMatchKeys = emitMatchKeys;
        scopes = sourceScopes ?? new DefaultLocalScopeResolver();
    }

    /// <summary>Walk the whole-file form from the pre-read raw text.</summary>
    public WalkResult Walk(string sourceText, string procedureId)
    {
        ParsedSource parsed = parser.Parse(sourceText, "source.sql");
        WalkerContext context = new(new SourceLocator(sourceText, parsed.Locator, parsed.ParsedText, parsed.OriginalOffsets), procedureId,
            parsed.SyntheticProcedureSpan);
        // A synthesized procedure wrapper becomes the root DDL_PROCEDURE leaf.
        if (parsed.SyntheticProcedureSpan is { } shim)
        {
            // The synthetic wrapper sits at depth 0 with no parent, and Emit later hangs every
            // otherwise parentless leaf under it.
            context.Nodes.Add(CreateNode(context, "DDL_PROCEDURE", shim, parentId: null, depth: 0, predicate: null,
                targets: [], keyNode: null));
        }

        // All specifications in one traversal, in precedence order.
        GenCompound state = new();
        // ResolveParent reads the ancestor chain from this state, so parent tracking must be on
        // before the walk starts.
        state.EnableParentTracking();

        Searcher<GenCompound> searcher = new();
        searcher.Spec = BuildSpec(context);
        // The specs run top-down in one pass, so a spec that skips children keeps later specs from
        // seeing anything in that subtree.
        searcher.Execute<ICompound>(parsed.Root, Traversal.TopDown, state);

        return new WalkResult(context.Nodes.AsReadOnly(), context.NestedCallTargets.AsReadOnly());
    }

    private SpecDef<GenCompound> BuildSpec(WalkerContext ctx)
    {
        return RSpec<ReplaceState>.New<ICompound, GenCompound>((node, state) =>
            {
                // Only the first child that yields a scope is used, so a node declaring scopes for
                // several children records one whole-scope leaf.
                if (FlattenedChildren(node).Select(child => GetDefinedScope(node, child)).FirstOrDefault(s => s.HasValue) is { } scope)
                {
                    Emit(ctx, state, scope.Kind.ToString(), scope.Declaration, PredicateOf(ctx, node), [], node);
                }
                else if (LeafKindMap.KindOf(node) is { } kind && LeafKindMap.Map(kind) is { } transformedKind)
                {
                    // Transformed element: recorded as one leaf with its target table; its children are skipped.
                    string? target = Snowflake.SnowConvert.Testing.Coverage.Alignment.AstTargetExtractor.ExtractTargetTable(node);
                    Emit(ctx, state, transformedKind, node, null, target is null ? [] : [target]);
                    // Skipping the subtree keeps inner selects, calls and nested elements from
                    // becoming separate leaves or nested call targets.
                    state.Visitor.SkipChildren(false);
                }
            })

            // Dynamic SQL.
            + QueryLeaf<SqlExecute>(ctx, "DYNAMIC_SQL")

            // Queries.
            + QueryLeaf<SqlSetOperation>(ctx, "DQL_SELECT")
            + QueryLeaf<SqlSelect>(ctx, "DQL_SELECT")

            // WITH ... CTE: always a whole leaf, classified by its statement.
            + RSpec<ReplaceState>.New<SqlWithCte, GenCompound>((cte, state) =>
            {
                // Children are skipped even when the CTE sits in a scope condition and emits
                // nothing, so its inner queries are never listed.
                state.Visitor.SkipChildren(false);
                if (ScopeConditions.IsInScopeCondition(cte, state))
                {
                    return;
                }

                var childKind = LeafKindMap.ClassifyWithCte(cte);
                ICompound? extractFrom = cte.Statement;
                // A select-classified CTE gets no target table; other kinds take their target from
                // the inner statement, not the WITH wrapper.
                string? target = childKind != "DQL_SELECT" && extractFrom is not null
                    ? Snowflake.SnowConvert.Testing.Coverage.Alignment.AstTargetExtractor.ExtractTargetTable(extractFrom)
                    : null;

                // The CTE itself is the anchor for span and parent, but the match key comes from
                // the inner statement.
                Emit(ctx, state, childKind, cte, null, target is null ? [] : [target], null, extractFrom);
            })

            // Nested call classification: every remaining call.
            + RSpec<ReplaceState>.New<SqlCall, GenCompound>((call, _) =>
            {
                // This spec only sees calls that no earlier spec skipped, so calls inside recorded
                // leaves are not collected here.
                NestedCalls.Add(ctx.NestedCallTargets, call);
            });
    }

    /// <summary>The direct compound children of <paramref name="node"/>.</summary>
    private static IEnumerable<ICompound> FlattenedChildren(ICompound node)
    {
        return node.Children(false).OfType<ICompound>();
    }

    /// <summary>
    /// The scope kind and declaration that <paramref name="node"/> declares for <paramref name="childBelow"/>,
    /// or null when it declares none.
    /// </summary>
    private (CoverageKind Kind, ICompound Declaration)? GetDefinedScope(ICompound node, ICompound childBelow)
    {
        return node is IScopeDefining definingScope
            ? definingScope.GetScope(childBelow)
            : scopes.GetScope(node, childBelow);
    }

    /// <summary>Source text of the condition of <paramref name="node"/>.</summary>
    private static string? PredicateOf(WalkerContext ctx, ICompound node)
    {
        return ctx.Locator.Slice(ScopeConditions.ConditionOf(node));
    }

    private SpecDef<GenCompound> QueryLeaf<T>(WalkerContext ctx, string nodeType)
        where T : class, ICompound, IAst
    {
        return RSpec<ReplaceState>.New<T, GenCompound>((node, state) =>
            {
                if (!ScopeConditions.IsInScopeCondition(node, state))
                {
                    Emit(ctx, state, nodeType, node, null, []);
                }

                // The subtree is skipped even when nothing is emitted, so queries inside a scope
                // condition stay out of the inventory.
                state.Visitor.SkipChildren(false);
            });
    }

    private (string? ParentId, int Depth) ResolveParent(WalkerContext ctx, ICompound? scopeNode, GenCompound state)
    {
        // The innermost matching ancestor gives the parent id; every matching ancestor adds one to the depth.
        var parents = state.GetParents();
        string? parentId = null;
        var depth = 0;
        ICompound? childBelow = scopeNode;
        // Parents are expected innermost first: the first matching ancestor fixes the parent id,
        // and each later match adds to the depth.
        for (var i = 0; i < parents.Count; i++)
        {
            var ancestor = parents[i];
            if (ScopeOf(ctx, ancestor, childBelow) is { } scope)
            {
                // The parent id is rebuilt from the declaration's offset and kind, so it equals
                // the Id that CreateNode gave that scope's leaf.
                parentId ??= NodeIdGenerator.GenerateId(ctx.ProcedureId, scope.Offset, scope.Kind);
                depth++;
            }

            // Each ancestor is asked about the scope it declares for the child on this path, so
            // sibling branches resolve to different scopes.
            childBelow = ancestor;
        }

        return (parentId, depth);
    }

    private (string Kind, int Offset)? ScopeOf(WalkerContext ctx, ICompound ancestor, ICompound? childBelow)
    {
        // On the first ancestor, childBelow can only be null if both the scope node and the anchor
        // are null.
        return GetDefinedScope(ancestor, childBelow!) is { } declared
            ? (declared.Kind.ToString(), ctx.Locator.Offset(declared.Declaration))
            : null;
    }

    private void Emit(WalkerContext ctx, GenCompound state, string nodeType, ICompound anchor, string? predicate, List<string> targets, ICompound? scopeNode = null, ICompound? keyNode = null)
    {
        var span = ctx.Locator.Span(anchor);
        // For a whole-scope leaf, the scope node is the one declaring it, so the leaf's own scope
        // is not counted as its parent.
        var (parentId, depth) = ResolveParent(ctx, scopeNode ?? anchor, state);
        if (ctx.SyntheticProcedureSpan is { } shim)
        {
            // With a synthetic wrapper, every leaf sits one level deeper, and a leaf with no scope
            // ancestor hangs from the wrapper.
            parentId ??= NodeIdGenerator.GenerateId(ctx.ProcedureId, shim.Offset, "DDL_PROCEDURE");
            depth++;
        }
        ctx.Nodes.Add(CreateNode(ctx, nodeType, span, parentId, depth, predicate, targets, keyNode ?? anchor, anchor));
    }

    private CoverableNode CreateNode(WalkerContext ctx, string nodeType, NodeSpan span, string? parentId,
        int depth, string? predicate, List<string> targets, ICompound? keyNode = null, ICompound? anchor = null)
    {
        CoverableNode node = new()
        {
            Id = NodeIdGenerator.GenerateId(ctx.ProcedureId, span.Offset, nodeType),
            NodeType = nodeType,
            ParentId = parentId,
            Depth = depth,
            StartLine = span.StartLine,
            StartColumn = span.StartColumn,
            EndLine = span.EndLine,
            EndColumn = span.EndColumn,
            Predicate = predicate,
            TargetTables = targets,
            SourceText = span.Text,
            TranspiledPattern = null,
            AlignmentConfidence = null,
        // The wrapper leaf passes a null keyNode, so it never gets a match key even when keys are
        // requested.
        MatchKey = keyNode is null
            ? null
            : MatchKeyOf(nodeType, keyNode),
        ParseFailed = anchor is null
            ? null
            : ParseErrors.Within(anchor),
        };
        return node;
    }

    /// <summary>
    /// The coverable leaf's <see cref="CoverableNode.MatchKey"/>: the canonical statement fingerprint
    /// for a non-branch leaf, or <c>null</c> for a branch.
    /// </summary>
    /// <remarks>
    /// Only computed when match keys are requested (<c>emitMatchKeys</c>); otherwise null.
    /// <paramref name="keyNode"/> is the tree node the key is computed from.
    /// </remarks>
    private string? MatchKeyOf(string nodeType, ICompound keyNode)
    {
        return emitMatchKeys && !NodeType.IsBranch(nodeType)
            ? StatementFingerprint.ComputeCanonicalKey(nodeType, keyNode)
            : null;
    }

    /// <summary>Mutable state for a single <see cref="Walk"/> (one procedure).</summary>
    private sealed class WalkerContext(
        SourceLocator locator,
        string procedureId,
        NodeSpan? syntheticProcedureSpan)
    {
        public SourceLocator Locator { get; } = locator;
        public string ProcedureId { get; } = procedureId;
        public NodeSpan? SyntheticProcedureSpan { get; } = syntheticProcedureSpan;
        public List<CoverableNode> Nodes { get; } = [];
        public List<string> NestedCallTargets { get; } = [];
    }
}

/// <summary>
/// Maps AST node locations back to offsets, spans and text of the original source.
/// </summary>
/// <remarks>
/// When the parsed text differs from the original source, <c>originalOffsets</c> maps each parsed offset
/// to its original offset.
/// </remarks>
internal sealed class SourceLocator
{
    private string source;
    private AstLocatorToken locator;
    private IReadOnlyList<int>? originalOffsets;
    private readonly string parsedSource;

    public SourceLocator(string source, AstLocatorToken locator, string? parsedText = null, IReadOnlyList<int>? originalOffsets = null)
    {
        this.source = source;
        this.locator = locator;
        this.originalOffsets = originalOffsets;
        parsedSource = parsedText ?? this.source;
    }

    /// <summary>Original offset of a node. 0 when the node has no location.</summary>
    public int Offset(ICompound node)
    {
        FullLocation location = new();
        return NodeExtent.Of(node, locator, ref location) ? OriginalOffset(location.Offset1) : 0;
    }

    /// <summary>The node's original offset, start and end position and trimmed original text; default when it has no usable location.</summary>
    public NodeSpan Span(ICompound node)
    {
        FullLocation location = new();
        // A start past the end of the parsed text cannot be mapped, so the node gets a default
        // span instead of an out-of-range slice.
        if (!NodeExtent.Of(node, locator, ref location) || location.Offset1 < 0 || location.Offset1 > parsedSource.Length)
        {
            return default;
        }

        var offset = OriginalOffset(location.Offset1);
        var end = OriginalOffset(location.Offset2);
        // OriginalOffset returns -1 beyond the map, so this check rejects unmapped starts and
        // reversed ranges.
        if (offset < 0 || end < offset)
        {
            return default;
        }

        // The end is clamped so the slice stays inside the original text when the mapped end
        // overruns it.
        end = Math.Min(end, source.Length);
        var length = end - offset;
        var slice = source.AsSpan(offset, length);

        var newlines = 0;
        var lastNewline = -1;
        for (var i = 0; i < slice.Length; i++)
        {
            if (slice[i] == '\n')
            {
                newlines++;
                lastNewline = i;
            }
        }

        // With an offset map the start position is taken from the original text, otherwise from the parser's location.
        var (startLine, startColumn) = originalOffsets is not null
            ? SourcePosition.AtOffset(source, offset)
            : (location.Line, location.Column);

        return new NodeSpan(offset, startLine, startColumn,
            startLine + newlines,
            newlines == 0 ? startColumn + slice.Length : slice.Length - lastNewline,
            end > offset ? source[offset..end].Trim() : null);
    }

    /// <summary>The node's trimmed text from the original source. <see langword="null"/> when it has no location or no text.</summary>
    public string? Slice(ICompound? node)
    {
        FullLocation location = new();
        if (node is null || !NodeExtent.Of(node, locator, ref location))
        {
            return null;
        }

        var offset = OriginalOffset(location.Offset1);
        var end = OriginalOffset(location.Offset2);
        // Unlike Span, an empty range or an end beyond the source returns null instead of being
        // clamped.
        if (offset < 0 || end <= offset || end > source.Length)
        {
            return null;
        }

        string text = source[offset..end].Trim();
        return string.IsNullOrWhiteSpace(text) ? null : text;
    }

    private int OriginalOffset(int parsedOffset)
    {
        if (originalOffsets is null)
        {
            return parsedOffset;
        }

        if (parsedOffset < 0)
        {
            // Negative parsed offsets map to the start of the source, while offsets past the map
            // return -1 so callers reject them.
            return 0;
        }

        if (parsedOffset >= originalOffsets.Count)
        {
            return -1;
        }

        return originalOffsets[parsedOffset];
    }
}
