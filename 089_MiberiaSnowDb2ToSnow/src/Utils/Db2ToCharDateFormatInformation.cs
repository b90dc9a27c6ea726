/*
 * Adjusts the base TO_CHAR format information for Db2. RR maps directly to YY, and NNNNNN is
 * recorded as an unsupported format element.
 */
namespace Miberia.Snow.Db2ToSnow.Utils;

using Miberia.Snow.Common.Utils.FormatTransformer;

public class Db2ToCharDateFormatInformation : AnsiToCharFormatTransformationInformationProvider
{
    public Db2ToCharDateFormatInformation()
    {
        UpdateDirectFormatMappings();
        UpdateUnsupportedFormats();
    }

    private void UpdateUnsupportedFormats()
    {
        UnsupportedFormatElements.Add("NNNNNN");
    }

    private void UpdateDirectFormatMappings()
    {
        DirectFormatMappings["RR"] = "YY";
    }
}
