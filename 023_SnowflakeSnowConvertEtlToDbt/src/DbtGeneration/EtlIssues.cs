// Written from its caller (no file of the first commit holds it): ReusableMacroTranslationProcessor's issue name, the
// 012 IssueName entry of the same meaning.
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

public static class EtlIssues
{
    public const IssueName ReusableTransformationUsedMultipleTimes = IssueName.InformaticaPcReusableTransformationDuplicated;
}
