// Written from its caller (no file of the first commit holds it): SsisScriptFileWriteTaskTranslator's issue name, the
// 012 IssueName entry of the same meaning.
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public static class SkipIssues
{
    public const IssueName PARSING_ERROR_829 = IssueName.SSISExpressionCannotBeConverted;
}
