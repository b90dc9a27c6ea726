/*
 * Maps element properties to three-field rows holding element id, property name and value, so
 * several rows can share one element id. Every field is kept as text with no parsing.
 */
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Converters
{
    internal class ElementPropertyCsvConverter : ITableRecordConverter<ElementPropertyEntry>
    {
        public bool UseHeader { get; set; } = true;

        public string[] ColumnNames { get; set; } = { "ElementId", "Name", "Value" };

        public string[] ObjectToStringArray(ElementPropertyEntry obj)
        {
            string[] value =
            {
                obj.ElementId,
                obj.Name,
                obj.Value
            };
            return value;
        }

        /// <summary>
        /// Indexes 0 to 2 must be present; a shorter row throws IndexOutOfRangeException before any
        /// entry is created.
        /// </summary>
        public ElementPropertyEntry StringArrayToObject(string[] value)
        {
            var elementId = value[0];
            var name = value[1];
            var propValue = value[2];

            return new ElementPropertyEntry(elementId, name, propValue);
        }
    }
}
