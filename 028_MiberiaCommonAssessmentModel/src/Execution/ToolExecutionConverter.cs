/*
 * Converts tool execution records to ten-field rows and back. StringArrayToObject rebuilds the
 * tool identity from fields 1 to 3 and an ExecutionStatus from field 5. It restores both
 * timestamps from raw tick counts. Unreadable result names and a missing system name get fallback
 * values instead of failing the row, while a bad id or bad ticks still throw.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using System.Reflection;
using Miberia.Common.Utils;
using Miberia.Common.Contracts.Controller;

namespace Miberia.Common.AssessmentModel.Execution
{
    internal class ToolExecutionConverter : ITableRecordConverter<ToolExecution>
    {
        public bool UseHeader { get; set; } = true;

        public string[] ColumnNames { get; set; } = { "ExecutionId", "ToolName","ToolVersion", "AssemblyName", "LogFile", "FinalResult", "ExceptionReport", "StartTime", "EndTime", "SystemName" };

        public string[] ObjectToStringArray(ToolExecution obj)
        {
            // The null-conditional fields become null entries in the row when Status, its
            // exception report or SystemName is absent.
            string[] value =
            {
                obj.ExecutionId.ToString(),
                obj.ToolName,
                obj.ToolVersion,
                obj.AssemblyName,
                obj.LogFile,
                obj.Status?.FinalResult.ToString(),
                obj.Status?.exceptionReport?.ToString(),
                obj.StartTimeStamp.Ticks.ToString(),
                obj.EndTimeStamp.Ticks.ToString(),
                obj.SystemName?.ToString()
            };
            return value;
        }

        public ToolExecution StringArrayToObject(string[] value)
        {
            FinalResult finalResult;
            // Any parse failure, including an empty or unknown result name, falls back to
            // FinalResult.Unknown, so a damaged status field does not stop the row from loading.
            try
            {
                finalResult = (FinalResult)Enum.Parse(typeof(FinalResult), value[5]);
            }
            catch (Exception)
            {
                finalResult = FinalResult.Unknown;
            }
            // The rebuilt status carries only the final result, taken from field 5.
            ExecutionStatus executionStatus = new(finalResult);
            var id = Guid.Parse(value[0]);
            ToolExecution toolExecutionInfo = new(new (){
                Name = value[1],
                Version = value[2],
                AssemblyName = value[3] }, 
                id)
            {
                // Timestamps are stored as tick counts, so the value round-trips exactly, but new
                // DateTime(long) always gives DateTimeKind.Unspecified.
                LogFile = value[4],
                Status = executionStatus,
                StartTimeStamp = new DateTime(long.Parse(value[7])),
                EndTimeStamp = new DateTime(long.Parse(value[8])),
                SystemName = value.Length > 9 ? value[9] : "The System Name was not provided."
            };
            return toolExecutionInfo;
        }
    }
}
