namespace Snowflake.SnowConvert.SparkCommon.Contracts.Logging;

/// <summary>
/// Manages the scopes and flush the messages in a temporal way.
/// </summary>
public interface ILoggerScopesHandler
{
    /// <summary>
    /// All the logs saved for these scopes
    /// </summary>
    public List<ILoggerScope> Scopes { get; }

    /// <summary>
    /// Initialize a message cache.
    /// </summary>
    public void Open();

    /// <summary>
    /// Ends the useful life of a message cache.
    /// </summary>
    public void Close();

    /// <summary>
    /// Finds all the messaged and returns them then clean the list.
    /// </summary>
    public List<ILoggerMessage> Flush();
}
