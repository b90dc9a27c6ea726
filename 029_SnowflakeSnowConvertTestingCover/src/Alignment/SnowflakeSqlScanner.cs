using System;
using System.Collections.Generic;
using System.Threading;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Script.Ast;
using Miberia.SnowFlake.Script.Parser;
using ParsersCoco = Zenletia.Parsers.Coco;
using ToolsSearch = Zenletia.Common.Tools.Search;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Coverage.Models;
using Snowflake.SnowConvert.Testing.Coverage.Walkers.Converted;

namespace Snowflake.SnowConvert.Testing.Coverage.Alignment
{
    /// <summary>
    /// The statements one piece of Snowflake SQL contains, found by walking the parse tree rather than
    /// reading the text.
    /// </summary>
    /// <remarks>
    /// Statement boundaries come from the nodes the walk matches, never from the source text: a leaf's
    /// text is the slice of source its node spans. Once a node is taken as a statement its children are
    /// skipped, so nesting is neither lost nor read twice.
    ///
    /// <para>
    /// <see cref="LeafKindMap.Map"/> takes the grammar's own declared kind, not the node's class.
    /// Selects, set operations and <c>WITH</c> statements are skipped where they sit inside a scope
    /// condition, as reported by <see cref="ScopeConditions"/>.
    /// </para>
    /// </remarks>
    internal static class SnowflakeSqlScanner
    {
        /// <summary>
        /// The statements a piece of Snowflake SQL contains, in document order.
        /// </summary>
        /// <remarks>
        /// A quoted procedure body is normalized first when it can be; otherwise the text is scanned as it stands.
        /// </remarks>
        public static List<ScannedStatement> Scan(string sqlText, IScaiLogger logger = null)
        {
            var parsedText = QuotedSqlProcedureBodyNormalizer.TryCreate(sqlText)?.Text ?? sqlText;
            return ScanParsed(parsedText, logger);
        }

        internal static List<ScannedStatement> ScanParsed(string parsedText, IScaiLogger logger = null)
        {
            var results = new List<ScannedStatement>();

            SfsSource ast;
            try
            {
                // Parsed directly with the Snowflake script parser, under a fixed source name.
                ast = new SfsParser(null, false)
                    .Parse("scan.sql", new ParsersCoco.Buffers.StringBuffer(parsedText), CancellationToken.None);
            }
            catch (Exception ex)
            {
                // A parse that throws is logged and treated as holding no statements.
                logger?.Error("Failed to parse Snowflake SQL while scanning; treating as no statements", ex);
                // An empty list here cannot be told apart from text that holds no statements.
                return results;
            }

            // No root: there is nothing to scan.
            if (ast?.Root is null)
            {
                return results;
            }

            var locator = ast.GetLocatorToken();

            // A leaf's extent is its node's location in the tree, not a fresh search over the text,
            // which would match the same text where it occurs twice.
            var spec = RSpec<ReplaceState>.New<ICompound, SearchState>(
                    (compound, state) =>
                    {
                        // The kind comes from the node's own declared element kind; `null` is a kind
                        // with no leaf.
                        if (LeafKindMap.KindOf(compound) is { } declared && LeafKindMap.Map(declared) is { } kind)
                        {
                            // The node's own span is also the node its target is read from.
                            Emit(kind, compound, compound, state);
                        }
                    })
                + RSpec<ReplaceState>.New<SqlWithCte, SearchState>(
                    (cte, state) =>
                    {
                        // A leaf is the statement the `WITH` prefix belongs to, spanning the prefix too.
                        var kind = LeafKindMap.ClassifyWithCte(cte);
                        // Text is taken from the WITH node so the prefix is included, while the
                        // target comes from the statement it introduces; when there is no such
                        // statement, the CTE itself is used.
                        EmitRoutineStatement(kind, cte, (ICompound)cte.Statement ?? cte, state);
                    })
                + RSpec<ReplaceState>.New<SqlSelect, SearchState>(
                    (node, state) => EmitRoutineStatement("DQL_SELECT", node, node, state))
                // A set operation is metered as one leaf.
                + RSpec<ReplaceState>.New<SqlSetOperation, SearchState>(
                    (node, state) => EmitRoutineStatement("DQL_SELECT", node, node, state))
                + RSpec<ReplaceState>.New<SqlCall, SearchState>(
                    (node, state) => Emit("DQL_SELECT", node, node, state));

            // The whole file is walked as one, with parent links kept so a node's scope can be asked of
            // the node itself.
            var state = new SearchState();
            // Parent tracking must be turned on before the walk, because ScopeConditions inspects
            // a node's ancestors through this state.
            state.EnableParentTracking();
            var searcher = new Searcher<SearchState>
            {
                Spec = spec
            };

            searcher.Execute(ast.Root, Zenletia.Common.Visitor.Traversal.PreOrder, state);
            return results;

            void Emit(string kind, ICompound spanNode, ICompound targetNode, SearchState state)
            {
                var location = default(FullLocation);
                // A node without a location produces no leaf, but its children are still skipped
                // below.
                if (Walkers.NodeExtent.Of(spanNode, locator, ref location))
                {
                    var text = SliceSource(parsedText, location.Offset1, location.Offset2).Trim();
                    if (!string.IsNullOrWhiteSpace(text))
                    {
                        // Text that is blank after trimming is dropped, so a node spanning only
                        // whitespace never becomes a leaf.
                        results.Add(new ScannedStatement(kind, text, targetNode, spanNode));
                    }
                }

                // The statement's children are never statements of their own, so there is nothing to
                // look for inside it.
                state.Visitor.SkipChildren();
            }

            // `Emit`, unless the node sits inside a scope condition, in which case it and its children
            // are skipped.
            void EmitRoutineStatement(string kind, ICompound spanNode, ICompound targetNode, SearchState state)
            {
                if (ScopeConditions.IsInScopeCondition(spanNode, state))
                {
                    // Skipping the children keeps a select nested in a condition from being
                    // emitted by its inner nodes as well.
                    state.Visitor.SkipChildren();
                    return;
                }

                Emit(kind, spanNode, targetNode, state);
            }
        }

        /// <summary>
        /// Slices a piece of source between two offsets, clamped to the text; an empty or inverted range
        /// gives an empty string.
        /// </summary>
        private static string SliceSource(string sourceText, int offset1, int offset2)
        {
            // Offsets are clamped because a node's location may fall outside the parsed text; for
            // a length of 10, the range (-2, 15) is sliced as [0..10].
            var start = Math.Max(0, offset1);
            var end = Math.Min(sourceText.Length, offset2);
            return end <= start ? string.Empty : sourceText[start..end];
        }

        /// <summary>
        /// One leaf found by <see cref="SnowflakeSqlScanner"/>: its <see cref="Kind"/>, the source text it
        /// spans, and the nodes that produced it.
        /// </summary>
        /// <param name="Kind">The leaf's kind, as classified when it was found.</param>
        /// <param name="Text">The trimmed source text spanned by <paramref name="SpanNode"/>.</param>
        /// <param name="Node">The node the leaf is read from, such as the statement a <c>WITH</c> prefix belongs to.</param>
        /// <param name="SpanNode">The node whose location bounds the leaf's text.</param>
        public readonly record struct ScannedStatement(string Kind, string Text, ICompound Node, ICompound SpanNode);
    }
}
