/*
 * A scope validation result that always passes and reports an empty JSON object.
 */
using Miberia.Common.Contracts.CodeProcessor;

namespace Snowflake.SnowConvert.SparkSnow.Common;

public class SparkScopeValidationResult : IScopeValidationResult
{
    public bool AllValidationsPassed => true;

    public string GetScopeValidationResultsAsJson() => "{}";
}
