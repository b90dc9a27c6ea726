/*
 * Writes Markdig pipe tables back out as markdown text. Write takes each column's width from the
 * span of the matching cell in the first row. It builds the delimiter line once from the column
 * alignments. It then writes every row as pipe-separated cells padded to those widths, and writes
 * the delimiter line after any header row. Two line breaks end the table.
 */
using System.Collections.Generic;
using System.Linq;
using Markdig.Extensions.Tables;
using Markdig.Renderers;
using Markdig.Renderers.Roundtrip;
using Markdig.Renderers.Roundtrip;
using Markdig.Syntax;
using Markdig.Syntax.Inlines;

namespace Miberia.Snow.Assessment.AssessmentMode.MarkdownSerialization
{
    public class TableRenderer : RoundtripObjectRenderer<Table>
    {
        private const int CellMargins = 2;
        private const string Separator = "|";
        private const char Hyphen = '-';
        private const char Colon = ':';
        private const char WhiteSpace = ' ';

        protected override void Write(RoundtripRenderer renderer, Table obj)
        {
            var firstRow = (TableRow) obj[0];
            var cellSizes = GetCellSizes(firstRow);
            var headerLine = GenerateHeaderLine(obj.ColumnDefinitions, firstRow);

            foreach (TableRow row in obj)
            {
                renderer.EnsureLine();
                renderer.Write(Separator);

                for (var i = 0; i < row.Count; i++)
                {
                    WriteCellWithPadding(renderer, row[i], cellSizes[i]);
                    renderer.Write(Separator);
                }

                if (row.IsHeader)
                {
                    renderer.EnsureLine();
                    renderer.Write(headerLine);
                }
            }

            renderer.WriteLine();
            renderer.WriteLine();
        }

        private string GenerateHeaderLine(IList<TableColumnDefinition> columnDefinition, TableRow headerRow)
        {
            var headerLine = Separator;
            for (var i = 0; i < headerRow.Count; i++)
            {
                // Two characters are subtracted because AddAlignToCellLine adds one at each end: a
                // span of 7 gives 5 hyphens, which become ":-----:" for a centred column, so the
                // line keeps the cell's width.
                var paddedCell = new string(Hyphen, headerRow[i].Span.Length - CellMargins);
                paddedCell = AddAlignToCellLine(columnDefinition[i].Alignment, paddedCell);
                headerLine += paddedCell + Separator;
            }

            return headerLine;
        }

        /// <summary>
        /// A null or unrecognised alignment falls to the default case and gets hyphens at both
        /// ends.
        /// </summary>
        private string AddAlignToCellLine(TableColumnAlign? align, string cellLine) =>
            align switch
            {
                TableColumnAlign.Left => Colon + cellLine + Hyphen,
                TableColumnAlign.Right => Hyphen + cellLine + Colon,
                TableColumnAlign.Center => Colon + cellLine + Colon,
                _ => Hyphen + cellLine + Hyphen,
            };

        private IList<int> GetCellSizes(TableRow headerRow)
        {
            var cellSizes = new List<int>();
            foreach (var headerCell in headerRow)
            {
                cellSizes.Add(headerCell.Span.Length);
            }

            return cellSizes;
        }

        /// <summary>
        /// Counts literal text plus the delimiter characters at both sides of each emphasis, so
        /// "**bold**" counts 4 + 2 × 2 = 8.
        /// </summary>
        private int CountUsedCharacters(Block cell) =>
            cell.Descendants<LiteralInline>().Sum(value => value.Content.ToString().Length) +
            cell.Descendants<EmphasisInline>().Sum(value => value.DelimiterCount * 2);

        private void WriteCellWithPadding(RoundtripRenderer renderer, Block cell, int columnLength)
        {
            renderer.Write(WhiteSpace);
            // The extra 1 accounts for the space written before the cell. For example, a 10-wide
            // column holding "abc" uses 4 characters and gets 6 padding spaces, making 10 in all.
            // A cell at or over the width gets no padding, so it widens its row.
            var usedCharacters = CountUsedCharacters(cell) + 1;
            renderer.Write(cell);
            var paddingLength = columnLength - usedCharacters;

            if (paddingLength > 0)
            {
                renderer.Write(new string(WhiteSpace, paddingLength));
            }
        }
    }
}
