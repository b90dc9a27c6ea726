using Snowflake.SmaDataSource.models;

namespace Snowflake.Chatbot.helpers;

/// <summary>
/// Response Helpers
/// </summary>
public static class ResponseHelper
{
    /// <summary>
    /// Create response
    /// </summary>
    /// <param name="status">Response status</param>
    /// <param name="message">Response message</param>
    /// <param name="data">Optionally, Response data</param>
    /// <returns>Response</returns>
    public static IpcResponse CreateResponse(string status, string message, Dictionary<string, object>[]? data = null)
    {
        // Builds a plain response; Data stays null unless a value is given.
        return new IpcResponse()
        {
            Status = status,
            Message = message,
            Data = data
        };
    }
}
