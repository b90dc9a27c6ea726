/*
 * Turns the outcome of a relation or connection rewrite into a status and a report row.
 * BuildReportEntry first checks the context's parent element, then picks a status: either the
 * fixed stored-procedure one or the one ProcessReportStatus derives from the change flags. It
 * stores that status on the context and hands it to a TblReportEntryBuilder, whose built item is
 * added to the context's repointing calculator. The builder keeps its defaults for anything not
 * set and derives the pending-work flag from the description text.
 */
using System.IO;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Snowflake.SnowConvert.Xml.AST;

namespace Snowflake.SnowConvert.SeldavexRepointing
{
    public class RepointingReportService
    {
        public void BuildReportEntry(
            SeldavexRepointContext ctx,
            bool hasContent,
            bool contentChanged,
            bool attributesChanged,
            bool containsSql,
            string currentConnectionName,
            string currentConnectorName,
            bool isStoredProcRelation = false)
        {
            // Only a parent named "relation" or carrying the connection-string name gets an entry;
            // for any other parent, including a null or non-element one, neither the context
            // status nor the calculator is touched.
            if (ctx.Parent is not XmElement element
                || (element.Name.Text != "relation" && element.Name.Text != TblNameConstants.ConnectionStringName))
            {
                return;
            }

            // The stored-procedure flag wins over every change flag, so such a relation is
            // reported Unsupported even when its attributes were rewritten.
            var reportStatus = isStoredProcRelation
                    ? new TblRepointingReportStatus(EtlAndBiRepointStatus.Unsupported, "Seldavex SQL Server stored procedures have no Snowflake equivalent. The stored-proc relation was not converted. Review the data source manually.", containsSql, currentConnectorName)
                    : ProcessReportStatus(hasContent, contentChanged, attributesChanged, containsSql, currentConnectorName);

            ctx.RepointingReportStatus = reportStatus;

            // Only the file-name part of the source path is kept, so a source at
            // "dir/sub/book.xml" is reported as "book.xml".
            string inputFileName = Path.GetFileName(ctx.CurrentItem.Source.GetItemName());

            TblReportEntryBuilder reportEntryBuilder = CreateReportEntryBuilder(inputFileName);
            reportEntryBuilder.ContainsSql = reportStatus.containsSql;
            reportEntryBuilder.CurrentConnectionName = currentConnectionName;
            reportEntryBuilder.Status = reportStatus.status;
            reportEntryBuilder.PendingWorkDescription = reportStatus.pendingWork;
            reportEntryBuilder.ConnectionSubtype = reportStatus.currentConnectorName;

            ctx.repointingCalculator.Add(reportEntryBuilder.Build());
        }

        public TblRepointingReportStatus ProcessReportStatus(bool hasContent, bool xmlElementContentStatus, bool xmlElementAttributeStatus, bool containsSql, string currentConnectorName)
        {
            // When there is content, the content outcome decides alone: changed gives Repointed,
            // unchanged gives Unsupported whatever the attributes did. Without content, an
            // attribute change gives Repointed and no change gives Unmodified. For example (false,
            // false, true) matches the second pattern of the first arm and yields Repointed with
            // an empty pending-work text.
            var (etlRepointStatus, pendingWork) = (hasContent, xmlElementContentStatus, xmlElementAttributeStatus) switch
            {
                (true, true, _) or (false, _, true) => (EtlAndBiRepointStatus.Repointed, string.Empty),
                (true, false, _) => (EtlAndBiRepointStatus.Unsupported, "The connection was not repointed. Pattern is not supported. Please, double-check the information manually."),
                _ => (EtlAndBiRepointStatus.Unmodified, "This connection is not applicable for repointing or has been excluded for other reasons.")
            };

            return new TblRepointingReportStatus(etlRepointStatus, pendingWork, containsSql, currentConnectorName);
        }

        private TblReportEntryBuilder CreateReportEntryBuilder(string inputFileName)
        {
            return new TblReportEntryBuilder { CurrentFileName = inputFileName };
        }
    }

    public class TblReportEntryBuilder
    {
        private const string TblTechnologyName = "Seldavex";
        private const string ConnectionTypeName = "Connection";

        public TblReportEntryBuilder()
        {
            ContainsSql = false;
            ConnectionSubtype = string.Empty;
            CurrentFileName = string.Empty;
            PendingWorkDescription = string.Empty;
            CurrentConnectionName = string.Empty;
            Status = EtlAndBiRepointStatus.Unmodified;
        }

        internal string CurrentFileName { get; set; }

        internal string CurrentConnectionName { get; set; }

        internal bool ContainsSql { get; set; }

        internal string PendingWorkDescription { get; set; }

        internal string ConnectionSubtype { get; set; }

        internal EtlAndBiRepointStatus Status { get; set; }

        /// <summary>
        /// PendingWork is true exactly when the description holds non-whitespace text, so a
        /// Repointed status with its empty description reports no pending work.
        /// </summary>
        public EtlAndBiRepointingReportItem Build()
        {
            return new EtlAndBiRepointingReportItem
            {
                Technology = TblTechnologyName,
                Type = ConnectionTypeName,
                Subtype = ConnectionSubtype,
                ContainsSql = ContainsSql,
                FileName = CurrentFileName,
                PendingWork = !string.IsNullOrWhiteSpace(this.PendingWorkDescription),
                FullName = CurrentConnectionName,
                PendingWorkDescription = PendingWorkDescription,
                Status = Status,
            };
        }
    }
}
