// Written from its caller (no file of the first commit holds it): SsisSpecificDbtGenerationContext's issue names, each
// the 012 IssueName entry of the same meaning.
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

public static class SSISMigrationIssues
{
    public const IssueName SSISExpressionNotConverted = IssueName.SSISExpressionCannotBeConverted;
    public const IssueName SSISSQLException = IssueName.SSISExceptionConvertingComponent;
    public const IssueName SSISSQLUnsupportedElement = IssueName.SSISTransformationNotSupported;
    public const IssueName SSISMultipleTargetsForModel = IssueName.MultipleTargetsMergedIntoSingleModel;
}
