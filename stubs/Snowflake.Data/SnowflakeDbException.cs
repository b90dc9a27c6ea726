// Replaces part of the Snowflake.Data package (the Snowflake .NET driver, from this product's maker, so not
// used): the driver's error. The stand-in raises it for a statement PostgreSQL refuses (with PostgreSQL's
// message and SQLSTATE) and for the session statements it answers itself.
using System.Data.Common;

namespace Snowflake.Data.Client;

public class SnowflakeDbException : DbException
{
    /// <summary>Snowflake's error number for "object does not exist or not authorized".</summary>
    internal const int ObjectNotFound = 2003;

    /// <summary>Snowflake's error number for a SQL compilation (syntax) error.</summary>
    internal const int SyntaxError = 1003;

    private readonly int errorCode;

    public SnowflakeDbException(string sqlState, int vendorCode, string errorMessage, string? queryId)
        : base(errorMessage)
    {
        SqlState = sqlState;
        errorCode = vendorCode;
        QueryId = queryId;
    }

    internal SnowflakeDbException(string sqlState, int vendorCode, string errorMessage, Exception innerException)
        : base(errorMessage, innerException)
    {
        SqlState = sqlState;
        errorCode = vendorCode;
    }

    public override string SqlState { get; }

    public override int ErrorCode => errorCode;

    public string? QueryId { get; }
}
