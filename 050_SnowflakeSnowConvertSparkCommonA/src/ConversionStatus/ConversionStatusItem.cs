/*
 * Defines the row type of the main status table. A full constructor sets every field, and a
 * parameterless one fills empty strings, false flags and NotDefined status. Object initializers
 * can then override just the fields they name, which is how the loader's Parse and
 * ConversionStatusData's defaults build items. The init-only properties can't be reassigned after
 * construction.
 */
namespace Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus
{
    using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

    public class ConversionStatusItem
    {
        public ConversionStatusItem(string category, ConversionNamesData conversionNamesData, bool supported, bool automated, MappingStatusKind status, string ewiCode, string comments, bool isScosSupported, bool isScosToolSupported, string scosEwi)
        {
            Category = category;
            ConversionNamesData = conversionNamesData;
            Supported = supported;
            Automated = automated;
            Status = status;
            EWICode = ewiCode;
            Comments = comments;
            IsScosSupported = isScosSupported;
            IsScosToolSupported = isScosToolSupported;
            ScosEwi = scosEwi;
        }

        /// <summary>
        /// These defaults apply before any object initializer runs, so fields that an initializer
        /// leaves out keep these values.
        /// </summary>
        public ConversionStatusItem()
        {
            Category = string.Empty;
            ConversionNamesData = new ConversionNamesData(
                string.Empty,
                 string.Empty,
                 string.Empty
            );
            Supported = false;
            Automated = false;
            Status = MappingStatusKind.NotDefined;
            EWICode = string.Empty;
            Comments = string.Empty;
            IsScosSupported = false;
            IsScosToolSupported = false;
            ScosEwi = string.Empty;
        }

        public string Category { get; init; }

        /// <summary>
        /// SourceFullName from this value is the key that ConversionStatusData stores the item
        /// under.
        /// </summary>
        public ConversionNamesData ConversionNamesData { get; init; }

        public bool Supported { get; init; }

        public bool Automated { get; init; }

        public MappingStatusKind Status { get; init; }

        /// <summary>
        /// In the loader this comes from column 13; in lookup defaults it is the prefix-chosen
        /// code.
        /// </summary>
        public string EWICode { get; init; }

        public string Comments { get; init; }

        public bool IsScosSupported { get; init; }

        public bool IsScosToolSupported { get; init; }

        public string ScosEwi { get; init; }
    }
}
