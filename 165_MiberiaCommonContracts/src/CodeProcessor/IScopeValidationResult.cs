/*
 * Outcome of a worker's scope validation, as a pass flag and JSON.
 */
namespace Miberia.Common.Contracts.CodeProcessor;

public interface IScopeValidationResult
{
    public string GetScopeValidationResultsAsJson();
    public bool AllValidationsPassed { get; }
}
