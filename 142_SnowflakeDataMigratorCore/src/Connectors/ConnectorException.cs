namespace Snowflake.DataMigrator.Core.Connectors;

/// <summary>
/// A connection to a database could not be opened; the driver's error is the inner exception.
/// </summary>
public class ConnectorException : Exception
{
    public ConnectorException(string message)
        : base(message)
    {
    }

    public ConnectorException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
