// Written from its callers (no file of the first commit holds it): the issue names the SSIS dbt translators
// ask Snowflake.SnowConvert.Constants.Issues for, each the 012 IssueName entry of the nearest meaning.
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.Constants;

public static class Issues
{
    public const IssueName UnknownEtlElement = IssueName.SSISTransformationNotSupported;
    public const IssueName DataconversionDefaultLiteralUsed = IssueName.ErrorTable_ErrorCodeMayDiffer;
    // SingleRowResultBindingProcessor: a result binding that cannot be applied to the task's statement.
    public const IssueName SSC_EWI_SF_0001 = IssueName.SSISResultBindingConfiguredForNonQueryStatement;
}
