// Written from its callers (no file of the first commit holds it): InformaticaExpressionTranslator's issue names,
// each the 012 IssueName entry of the same meaning.
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

public static class RuntimeIssues
{
    public const IssueName Ssc689 = IssueName.InformaticaPcToCharUnsupportedFormat;
    public const IssueName Ssc690 = IssueName.InformaticaPcToCharDataTypeNotDeterminable;
    public const IssueName Ssc691 = IssueName.InformaticaPcToCharNonLiteralFormat;
    public const IssueName Ssc707 = IssueName.InformaticaPcAddToDateUnsupportedFormat;
    public const IssueName Ssc708 = IssueName.InformaticaPcAddToDateNonLiteralFormat;
    public const IssueName Ssc709 = IssueName.InformaticaPcGetDatePartNonLiteralFormat;
    public const IssueName Ssc710 = IssueName.InformaticaPcGetDatePartUnsupportedFormat;
}
