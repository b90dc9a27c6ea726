/*
 * Extends the top-level object report row with manual effort and size effort, and exports a MEF
 * table record converter for it.
 */
using System.ComponentModel.Composition;
using Miberia.Common.Utils.CsvUtils;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment
{
    public class TopLevelObjectEstimationReportItem : TopLevelObjectReportItem
    {
        /// <summary>
        /// Order 19 follows the inherited columns, which end at Size with order 18.
        /// </summary>
        [ReportColumn(header: "Manual Effort", order: 19)]
        public string ManualEffort { get; set; } = string.Empty;
        /// <summary>
        /// Unlike ManualEffort, this has no ReportColumn attribute.
        /// </summary>
        public string SizeEffort { get; set; } = string.Empty;

        /// <summary>
        /// The first nineteen arguments pass straight to TopLevelObjectReportItem in the same
        /// order; only the last two are stored here.
        /// </summary>
        public TopLevelObjectEstimationReportItem(
            string partitionKey,
            string fileType,
            string objectName,
            string highLevelObject,
            string objectDb,
            string fileName,
            string lineNumber,
            string linesOfCode,
            string ewisNumber,
            string highestEwiSeverity,
            string udfsUsed,
            string ewis,
            string characterCount,
            string conversionStatus,
            string CharacterConversionPercentage,
            string locConversionPercentage,
            string deploymentOrder,
            string codeUnitId,
            string size,
            string manualEffort,
            string sizeEffort) 
            : base(partitionKey,
                fileType,
                objectName,
                highLevelObject,
                objectDb,
                fileName,
                lineNumber,
                linesOfCode,
                ewisNumber,
                highestEwiSeverity,
                udfsUsed,
                ewis,
                characterCount,
                conversionStatus,
                CharacterConversionPercentage,
                locConversionPercentage,
                deploymentOrder,
                codeUnitId,
                size)
        {
            ManualEffort = manualEffort;
            SizeEffort = sizeEffort;
        }

        /// <summary>
        /// Leaves both effort values and every inherited column empty.
        /// </summary>
        public TopLevelObjectEstimationReportItem()
        {
        }
    }

    /// <summary>
    /// Exported so that a MEF lookup for a record converter for this row type finds it; all
    /// behaviour comes from SnowTableRecordConverter.
    /// </summary>
    [Export(typeof(ITableRecordConverter<TopLevelObjectEstimationReportItem>))]
    public class TopLevelObjectEstimationReportItemConverter : SnowTableRecordConverter<TopLevelObjectEstimationReportItem>
    {
    }
}
