/*
 * Maps a custom property to a two-field Name,Value row and back, with the name at index 0 and the
 * value at index 1.
 */
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Converters
{
    internal class CustomPropertyCsvConverter : ITableRecordConverter<CustomProperty>
    {
        public bool UseHeader { get; set; } = true;

        public string[] ColumnNames { get; set; } = { "Name", "Value"};

        public string[] ObjectToStringArray(CustomProperty obj)
        {
            string[] value =
            {
                obj.Name,
                obj.Value
            };
            return value;
        }

        public CustomProperty StringArrayToObject(string[] value)
        {
            // A row with fewer than two fields throws IndexOutOfRangeException, and any extra
            // fields are ignored.
            return new(value[0], value[1]);
        }
    }
}
