/*
 * Converts execution error records to four-field rows and back. The tool execution id is written
 * as a GUID string and parsed back, and the message, exception type and details stay as text.
 */
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Execution
{
    internal class ExecutionErrorConverter : ITableRecordConverter<ExecutionError>
    {
        public bool UseHeader { get; set; } = true;

        public string[] ColumnNames { get; set; } = ["ToolExecutionId", "Error Message", "ExceptionType", "Details"];

        public string[] ObjectToStringArray(ExecutionError obj)
        {
            string[] value =
            {
                obj.ToolExecutionId.ToString(),
                obj.ErrorMessage,
                obj.ExceptionType,
                obj.Details
            };
            return value;
        }

        public ExecutionError StringArrayToObject(string[] value)
        {
            // Guid.Parse throws FormatException when the first field is not a GUID, so one
            // malformed id stops reading that row.
            return new(Guid.Parse(value[0]),
                value[1],
                value[2],
                value[3]);
        }
    }
}
