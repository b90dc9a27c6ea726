namespace Snowflake.SnowConvert.Jobs.Services.CodeRegistry;

/// <summary>
/// Builds the <c>details</c> bag attached to a failed deployment status result, holding the
/// full error text.
/// </summary>
public static class DeploymentStatusDetails
{
    /// <summary>
    /// Each call returns a new mutable dictionary with the single "error" key, so callers may add
    /// entries without affecting other results.
    /// </summary>
    public static IDictionary<string, object> For(string errorMessage) =>
        new Dictionary<string, object>
        {
            ["error"] = errorMessage,
        };
}
