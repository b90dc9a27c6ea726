/*
 * Holds the fixed texts for connection, query and transaction responses, plus the key names used
 * for their status and message fields.
 */
namespace Snowflake.DataSource.constants;

public static class ResponseMessageConstants
{
    public const string ConnectionSuccess = @"Connected successfully!";
    public const string ConnectionError = @"Failed to connect.";
    /// <summary>
    /// Status and Message are field names, not text shown to users.
    /// </summary>
    public const string Status = @"status";
    public const string Message = @"message";
    public const string ConnectionAlreadyOpen = @"Connection already open.";
    /// <summary>
    /// Texts with {0} are format strings whose placeholder takes the error detail or the
    /// unsupported database type.
    /// </summary>
    public const string SfConnectionErrorWithDetails = @"Failed to connect to Snowflake: {0}";
    public const string ConnectionErrorDatabaseType = @"Database type {0} is not supported";
    public const string InvalidCredentials = @"Invalid Credentials";
    public const string ConnectionNotOpen = @"Connection is not open.";
    public const string QuerySuccess = @"Query executed successfully.";
    public const string NoActiveConnection = @"No active connection found.";
    public const string InvalidClosedConnection = @"Invalid or closed connection.";
    public const string InvalidTransaction = @"Invalid Transaction";
}
