/*
 * Converts product session records to rows and back. On the way in, the session id, entry assembly
 * and OS fields are rebuilt into an ExecutionDataEnvironment. The model version and license id are
 * passed to the ProductSession constructor alongside that environment. Rows without the seventh
 * field are accepted.
 */
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Execution
{
    internal class ProductSessionConverter : ITableRecordConverter<ProductSession>
    {
        public bool UseHeader { get; set; } = true;

        public string[] ColumnNames { get; set; } =
        [
            "SessionId",
            "AssessmentModel Version",
            "Entry Assembly Name",
            "Entry Assembly Version",
            "OS",
            "OS Version",
            "License Id"
        ];

        public string[] ObjectToStringArray(ProductSession obj)
        {
            string[] value =
            {
                obj.SessionId.ToString(),
                obj.AssesmentModelVersion,
                obj.EntryAssemblyName,
                obj.EntryAssemblyVersion,
                obj.OS,
                obj.OSVersion,
                obj.LicenseId,
            };
            return value;
        }

        public ProductSession StringArrayToObject(string[] value)
        {
            // Index 1, the model version, is skipped here because it goes to the constructor
            // together with the environment instead.
            ExecutionDataEnvironment environment = new()
            {
                SessionId = Guid.Parse(value[0]),
                EntryAssemblyName = value[2],
                EntryAssemblyVersion = value[3],
                OS = value[4],
                OSVersion = value[5],
            };
            // A six-field row, which has no License Id field, gets an empty license id. A row
            // shorter than six fields has already thrown at index 5 above.
            if (value.Length < 7)
                return new(environment, value[1], "");
            else
                return new(environment, value[1], value[6]);
        }
    }
}
