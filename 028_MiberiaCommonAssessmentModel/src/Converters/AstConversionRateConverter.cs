/*
 * Converts AST conversion-rate records to six-field table rows and back by position, so
 * ColumnNames, ObjectToStringArray and StringArrayToObject must keep the same order and change
 * together. The first four fields are required when reading and throw on bad text. The two
 * accumulated fields are optional and read back as null when blank or unreadable.
 */
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Converters
{
    internal class AstConversionRateConverter : ITableRecordConverter<AstConversionRateEntry>
    {
        public bool UseHeader { get; set; } = true;

        public string[] ColumnNames { get; set; } = { "NodeType", "ConversionResult", "Ocurrences", "CharCount", "AccumulatedConversionResult", "AccumulatedCharCount"};

        public string[] ObjectToStringArray(AstConversionRateEntry obj)
        {
            string[] value =
            {
                obj.NodeType,
                obj.ConversionResult.ToString(),
                obj.Occurrences.ToString(),
                obj.CharCount.ToString(),
                obj.AccumulatedConversionResult.ToString() ?? string.Empty,
                obj.AccumulatedCharCount.ToString() ?? string.Empty
            };
            return value;
        }

        public AstConversionRateEntry StringArrayToObject(string[] value)
        {
            var nodeType = value[0];
            // Enum.Parse throws on any name outside ConversionResult, so a bad second field
            // rejects the whole row instead of becoming null like fields five and six.
            var conversionResult = (ConversionResult)Enum.Parse(typeof(ConversionResult), value[1]);
            var ocurrences = Convert.ToInt32(value[2]);
            var charCount = Convert.ToInt32(value[3]);
            var accumulatedResult = TryParseToNullableEnum(value[4]);
            int? accCharCount = TryParseToNullableInt(value[5]);

            return new(nodeType, conversionResult, ocurrences, charCount, accumulatedResult, accCharCount);
        }

        /// <summary>
        /// Used for the optional last column, where a blank field is normal: "" or "abc" gives
        /// null, while "42" gives 42.
        /// </summary>
        private static int? TryParseToNullableInt(string value)
        {
            bool parseSuccessfull = int.TryParse(value, out var result);
            return parseSuccessfull ? result : null;
        }

        /// <summary>
        /// Enum.TryParse also accepts a numeric string such as "1", even when that number is not a
        /// defined member, so only blank or unknown names become null.
        /// </summary>
        private static ConversionResult? TryParseToNullableEnum(string value)
        {
            bool parseSuccessfull = Enum.TryParse(value, out ConversionResult result);
            return parseSuccessfull ? result : null;
        }
    }
}
