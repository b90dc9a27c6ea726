/*
 * Wraps a conversion remark so that its docx table row is built entirely by the EWI formatter from
 * the row's issue and the target document. The row colour defaults to "fff" when rowProps or its
 * colour is null.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels
{
    public class EWIsRow : ConversionRemarkRow
    {
        private IEwiFormatter EwiFormatter { get; }
        private WordprocessingDocument DocxFile { get; }

        public EWIsRow(
            CustomIssueItem customIssueItem,
            IEwiFormatter ewiFormatter,
            WordprocessingDocument docxFile) : base(customIssueItem)
        {
            this.EwiFormatter = ewiFormatter;
            this.DocxFile = docxFile;
        }

        public override TableRow GetAsTableRow(string rowFormat, CellProps rowProps, CellProps[] colProps)
        {
            var rowColor = rowProps?.Color ?? "fff";
            return EwiFormatter.CreateEwiDocxRow(rowFormat, CustomIssueItem, DocxFile, rowColor);
        }
    }
}
