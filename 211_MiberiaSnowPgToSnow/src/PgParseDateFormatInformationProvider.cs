using Miberia.Snow.Common.Utils.FormatTransformer;

namespace Miberia.Snow.PgToSnow;

public class PgParseDateFormatInformationProvider : AnsiToCharFormatTransformationInformationProvider
{
    public PgParseDateFormatInformationProvider(bool mapHourTo24Hour) : base()
    {
        // When set, HH is read as a 24-hour field.
        if (mapHourTo24Hour)
        {
            DirectFormatMappings["HH"] = "HH24";
        }

        // For PG, 'MONTH' should return full month name. For Snowflake, 'MONTH' is considered the same as 'MM', so we need to change it here
        DirectFormatMappings["MONTH"] = "MMMM";
        DirectFormatMappings["MS"] = "FF3";
        DirectFormatMappings["US"] = "FF6";

        // Dropping MONTH from the case-sensitive set lets any casing of MONTH use the mapping
        // above.
        CaseSensitiveFormatElements.Remove("MONTH");
    }
}
