using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Infrastructure;

/// <summary>
/// The error codes the connection files report, taken from the registered connection errors.
/// </summary>
public static class ErrorCodes
{
    /// <summary>No connections file is known for the database kind.</summary>
    public const string CredentialRetrievalErrorCode = ScErrors.Connection.UnexpectedConnectionError;

    public const string ConnectionNotFound = ScErrors.Connection.SnowflakeConnectionIdNotFound;

    public const string ConnectionDeleteFailed = ScErrors.Connection.FailedToDeleteConnection;

    public const string ConnectionNotFoundForRename = ScErrors.Connection.SnowflakeConnectionIdNotFound;

    public const string RenameTargetConnectionExists = ScErrors.Connection.SnowflakeConnectionNameAlreadyExists;

    public const string ConnectionRenameFailed = ScErrors.Connection.FailedToRenameConnection;
}
