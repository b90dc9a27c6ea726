/*
 * Recommendation sentences kept as string constants so each text is written once and stays
 * identical wherever it is used.
 */
namespace Miberia.Snow.SSISInventory.ConnectionRepointing;

public static class RecommendationMessages
{
    public const string OleDbPendingAction = "Refresh the connection in the SSIS UI and review access mode.";
    public const string ConnectionManagerPendingAction = "Update the credential information in the SSIS UI.";
    public const string ComponentNotSupported = "Replace component with a Snowflake compatible alternative.";
    
    /// <summary>
    /// Each text is a complete sentence ending with a period.
    /// </summary>
    public const string ReviewParameterBindingTypes = "Review parameter binding types.";
}
