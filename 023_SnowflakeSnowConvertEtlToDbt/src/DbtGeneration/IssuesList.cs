// Written from its caller (no file of the first commit holds it): SsisExpressionTranslator's issue names, each the
// 012 IssueName entry of the same meaning.
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

public static class IssuesList
{
    public const IssueName AutomationsFunctionMissing = IssueName.SSISExpressionFunctionNotReviewed;
    public const IssueName AutomationsMissingSystemVariable = IssueName.SSISSystemVariableNotSupported;
    public const IssueName CircularReferenceInVariableExpression = IssueName.SSISExpressionCircularVariableReference;
    public const IssueName AutomationsContainMicrosoftVariableCustomExpression = IssueName.SSISExpressionCannotBeConverted;
}
