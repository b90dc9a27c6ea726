/*
 * Turns issues into two outputs: a single-line source comment and a filled table row for a Word
 * document. Both look up issue data through the injected information service. CreateEwiComment
 * formats the code and description into the comment pattern, then replaces every line break with a
 * space. CreateEwiDocxRow clones a row template and adds an external hyperlink relationship to the
 * issue's documentation URL. It writes each value of the issue into the matching cell, with the
 * first cell holding the hyperlink, and shades the row, giving the level cell its own color.
 */
using DocumentFormat.OpenXml;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Miberia.Snow.Issues
{
    /// <summary>
    /// Concrete implementation of <see cref="IEwiFormatter"/>.
    /// </summary>
    [Export(typeof(IEwiFormatter))]
    public class EwiFormatter : IEwiFormatter
    {
        /// <summary>
        /// The cell at this index is expected to contain a paragraph whose first hyperlink wraps
        /// the run that receives the text.
        /// </summary>
        private const int HyperlinkColumnIndex = 0;
        /// <summary>
        /// For example, code X and description Y produce "** X - Y **".
        /// </summary>
        private const string Comment = "** {0} - {1} **";
        private readonly IEwiInformationService ewiInformationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="EwiFormatter"/> class.
        /// </summary>
        /// <param name="ewiInformationService">The <see cref="EwiInformationService"/>.</param>
        [ImportingConstructor]
        public EwiFormatter(IEwiInformationService ewiInformationService)
        {
            this.ewiInformationService = ewiInformationService;
        }

        /// <inheritdoc />
        public string CreateEwiComment(IssueName issue, params object[] args)
        {
            var ewiCode = ewiInformationService.GetCode(issue);

            var ewiDescription = ewiInformationService.GetDescription(issue, args);

            var comment = string.Format(Comment, ewiCode, ewiDescription);

            // A line break inside the text would end a line comment early, so each one is replaced
            // with a space.
            return RemoveInvalidLineCommentCharacters(comment);
        }

        /// <inheritdoc />
        public TableRow CreateEwiDocxRow(string format, CustomIssueItem issue, WordprocessingDocument docxFile, string rowColor = "fff")
        {
            if (docxFile.MainDocumentPart == null)
            {
                throw new ArgumentNullException(nameof(docxFile), "The EWI hyperlink could not be created.");
            }

            // new Uri throws UriFormatException for an empty or relative URL, so every issue needs
            // an absolute DocumentationUrl. Each call also adds a new relationship to the
            // document.
            var uri = new Uri(issue.DocumentationUrl);
            var url = docxFile.MainDocumentPart.AddHyperlinkRelationship(uri, true);
            var tableRow = new TableRow(format);
            var values = issue.GetAsList();
            var columns = tableRow.Elements<TableCell>();
            var currentColumnIndex = 0;

            TableCell lastTableCellModified = null;

            // With ShowLevel false the item gives 3 values (code, description, instances), so the
            // template must then have exactly 3 cells; with ShowLevel true it must have 4.
            if (values.Count != columns.Count())
            {
                throw new InvalidOperationException("The issue row values count does not match with the current issue values count.");
            }

            foreach (var cell in columns)
            {
                var column = GetColumn(cell, url, currentColumnIndex);
                var text = column.Elements<Text>().FirstOrDefault();
                
                text.Text = values[currentColumnIndex++];
                // Every cell first gets the row color; the level cell is recolored afterwards.
                cell.TableCellProperties.Shading = new Shading { Fill = (StringValue)rowColor };

                lastTableCellModified = cell;
            }

            // The last cell holds the level only when ShowLevel is true, so only then is its
            // shading replaced by the color for that level.
            if (lastTableCellModified?.TableCellProperties != null && issue.ShowLevel)
            {
                var levelColor = ewiInformationService.GetColor(issue.Level);
                lastTableCellModified.TableCellProperties.Shading = new Shading { Fill = (StringValue)levelColor };
            }

            return tableRow;
        }

        private static string RemoveInvalidLineCommentCharacters(string issueMessage)
        {
            // At a CR, the character class does not match, so the CRLF group takes both characters
            // and yields one space rather than two.
            const string invalidCharactersRegexPattern = @"[\u000A\u0085\u2028\u2029]|(\u000D\u000A)|\u000D";
            return Regex.Replace(issueMessage, invalidCharactersRegexPattern, " ");
        }

        private OpenXmlElement GetColumn(TableCell cell, HyperlinkRelationship url, int currentColumnIndex)
        {
            OpenXmlElement column;

            if (currentColumnIndex == HyperlinkColumnIndex)
            {
                column = cell
                    .Elements<Paragraph>()
                    .FirstOrDefault()
                    .Elements<Hyperlink>()
                    .FirstOrDefault();
                var hyperlink = (Hyperlink)column;
                // Pointing the template hyperlink at the newly added relationship makes the first
                // cell link to this issue's documentation.
                hyperlink.Id = url.Id;
                column = column.Elements<Run>().FirstOrDefault();
            }
            else
            {
                column = cell
                    .Elements<Paragraph>()
                    .FirstOrDefault()
                    .Elements<Run>()
                    .FirstOrDefault();
            }

            return column;
        }
    }
}
