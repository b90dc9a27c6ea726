/*
 * Adds deployment order, object id and size columns, at orders 16 to 18, after the sixteen shared
 * columns of TopLevelReportItem.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Snow.Assessment
{
    public abstract class TopLevelObjectReportItem:TopLevelReportItem
    {
        [ReportColumn(order: 16)]
        public string DeploymentOrder { get; set; } = string.Empty;
        /// <summary>
        /// The header reads Object Id, although the property is named CodeUnitId.
        /// </summary>
        [ReportColumn(header: "Object Id", order: 17)]
        public string CodeUnitId { get; set; } = string.Empty;
        [ReportColumn(order: 18)]
        public string Size { get; set; } = string.Empty;

        /// <summary>
        /// The first sixteen arguments go to TopLevelReportItem unchanged, and the last three fill
        /// this class's columns. TopLevelObjectEstimationReportItem passes its size argument
        /// through to here.
        /// </summary>
        public TopLevelObjectReportItem(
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
            string characterConversionPercentage,
            string locConversionPercentage,
            string deploymentOrder,
            string codeUnitId,
            string size)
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
                characterConversionPercentage,
                locConversionPercentage)
        {
            Size = size;
            DeploymentOrder = deploymentOrder;
            CodeUnitId = codeUnitId;
        }

        /// <summary>
        /// Leaves every column empty, for rows filled property by property.
        /// </summary>
        public TopLevelObjectReportItem()
        {
        }
    }
}
