namespace Snowflake.Chatbot.enums
{
    /// <summary>
    /// Enumeration representing the response status types for ChatBot utility operations.
    /// Indicates whether chatbot operations completed successfully or encountered errors.
    /// </summary>
    public enum ResponseStatus
    {
        /// <summary>
        /// Operation completed successfully.
        /// </summary>
        Success,
        
        /// <summary>
        /// Operation failed.
        /// </summary>
        Error
    }
}
