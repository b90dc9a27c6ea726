/*
 * Reports a scope validation that always passes, with an empty JSON object.
 */
using Miberia.Common.Contracts.CodeProcessor;

namespace Snowflake.GenericScanner.Assessment;

public class ScopeValidationResult : IScopeValidationResult
{
    public string GetScopeValidationResultsAsJson()
    {
        return "{}";
    }

    public bool AllValidationsPassed => true;
}
