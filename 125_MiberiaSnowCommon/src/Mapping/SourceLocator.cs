/*
 * Maps AST nodes to positions in the original source text, translating offsets from the parsed
 * text through an optional map when the two texts differ. Offset, Span and Slice each look up the
 * node's location through NodeExtent and convert its offsets with OriginalOffset. They fall back
 * to 0, default or null when the node has no location or its offsets fall outside the text.
 */
using Zenletia.Common.AST;
using System;
using System.Collections.Generic;
using TextSpan = (int Line, int Column);
using Snowflake.SnowConvert.Testing.Coverage.Walkers;

namespace Miberia.Snow.Common.Mapping
{
    public sealed class SourceLocator
    {
        private string source;
        private AstLocatorToken locator;
        private IReadOnlyList<int>? originalOffsets;
        private readonly string parsedSource;

        public SourceLocator(
            string source,
            AstLocatorToken locator,
            string? parsedText = null,
            IReadOnlyList<int>? originalOffsets = null)
        {
            this.source = source;
            this.locator = locator;
            this.originalOffsets = originalOffsets;
            // Without separate parsed text, the bounds check in Span runs against the original
            // source.
            parsedSource = parsedText ?? this.source;
        }

        public int Offset(ICompound node)
        {
            FullLocation loc = default;
            return NodeExtent.Of(node, locator, ref loc) ? OriginalOffset(loc.Offset1) : 0;
        }

        public NodeSpan Span(ICompound node)
        {
            FullLocation loc = default;
            if (!NodeExtent.Of(node, locator, ref loc)) return default;
            // The span is built from the raw source slice so that the start and
            // end coordinates are measured against the same text.
            if (loc.Offset1 < 0 || loc.Offset1 > parsedSource.Length) return default;

            var startOffset = OriginalOffset(loc.Offset1);
            var endOffset = OriginalOffset(loc.Offset2);
            if (startOffset < 0 || endOffset < startOffset) return default;

            // Clamping the end to the source length gives a shorter span for a node running past
            // the text, rather than an out-of-range slice.
            endOffset = Math.Min(endOffset, source.Length);
            var sliceLength = endOffset - startOffset;
            var slice = source.AsSpan(startOffset, sliceLength);
            var newlines = 0;
            var lastNewlinePos = -1;
            // Counting the newlines and the index of the last one inside the slice gives the end
            // line and column without rescanning from the start of the text.
            for (int i = 0; i < slice.Length; i++)
            {
                if (slice[i] == '\n')
                {
                    newlines++;
                    lastNewlinePos = i;
                }
            }

            var (startLine, startColumn) = StartPosition(loc, startOffset);
            return new NodeSpan(
                startOffset,
                   startLine,
                   startColumn,
                   startLine + newlines,
                   EndColumn(startColumn, sliceLength, newlines, lastNewlinePos),
                   SpanText(startOffset, endOffset));
        }

        /// <summary>
        /// Slices the trimmed original-source text belonging to the node, using
        /// its start and end offsets, or null when there is none.
        /// </summary>
        public string? Slice(ICompound? node)
        {
            FullLocation loc = default;
            if (node is null || !NodeExtent.Of(node, locator, ref loc)) return null;

            var startOffset = OriginalOffset(loc.Offset1);
            var endOffset = OriginalOffset(loc.Offset2);
            if (startOffset < 0 || endOffset <= startOffset || endOffset > source.Length) return null;

            var slice = source.Substring(startOffset, endOffset - startOffset).Trim();
            return string.IsNullOrWhiteSpace(slice) ? null : slice;
        }

        private TextSpan StartPosition(FullLocation loc, int start)
        {
            // With an offset map, the parser's line and column refer to the parsed text, so the
            // start is recomputed by scanning the original source up to the mapped offset.
            return originalOffsets is null
                ? (loc.Line, loc.Column)
                : SourcePosition.AtOffset(source, start);
        }

        private int EndColumn(int startColumn, int sliceLength, int newlines, int lastNewlinePos)
        {
            // On a single line the end column is the start plus the length, e.g. start column 5
            // with 3 characters gives 8. Otherwise it is the slice length minus the last newline
            // index, e.g. length 10 with the last newline at 6 gives 4, just past the last
            // character counting from 1.
            return newlines == 0 ? startColumn + sliceLength : sliceLength - lastNewlinePos;
        }

        private string? SpanText(int start, int end)
        {
            return end > start ? source[start..end].Trim() : null;
        }

        private int OriginalOffset(int parsedOffset)
        {
            // Without an offset map, parsed offsets are original offsets.
            if (originalOffsets is null) return parsedOffset;

            // Offsets past the end of the map have no original position.
            if (parsedOffset < 0) return -1;
            // An offset at or past the map's count has no entry and yields -1, which the callers
            // treat as no location.
            return parsedOffset >= originalOffsets.Count ? -1 : originalOffsets[parsedOffset];
        }
    }
}
