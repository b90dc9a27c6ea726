using System;
using System.Globalization;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Builds the exception declaration an emulated condition is raised with: its SQLCODE is
/// derived from the target SQLSTATE and its message names that state.
/// </summary>
public static class TdConditionSqlStateSignalEmulation
{
    /// <summary>
    /// SQLCODE used when the target SQLSTATE is not numeric.
    /// </summary>
    private const int UnmappedSqlStateExceptionCode = -20001;

    /// <summary>
    /// Base of the Snowflake user-exception SQLCODE range.
    /// </summary>
    private const int SnowflakeUserExceptionBase = -20000;

    /// <summary>Modulus applied to the SQLSTATE when deriving the SQLCODE.</summary>
    private const int SnowflakeUserExceptionRange = 1000;

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>Message literal naming the signaled SQLSTATE.</summary>
    public static SqlLiteral FallbackMessage(string targetSqlState)
    {
        // Builds the message from the state exactly as passed, including any quotes it still
        // carries.
        return Sql.Literal("Condition " + targetSqlState + " signaled");
    }

    /// <summary>
    /// SQLCODE for the target SQLSTATE, or the unmapped SQLCODE when the SQLSTATE is not
    /// numeric.
    /// </summary>
    public static int ExceptionCodeForMeasuredSqlState(string targetSqlState)
    {
        // Only single quotes are trimmed; surrounding whitespace makes the parse fail and gives
        // -20001. The remainder keeps the code within -20000..-20999: 22012 % 1000 = 12 gives
        // -20012, and 22003 gives -20003.
        return !Int32.TryParse(targetSqlState.Trim('\''), NumberStyles.Integer,
                CultureInfo.InvariantCulture, out int sqlState)
            ? UnmappedSqlStateExceptionCode
            : SnowflakeUserExceptionBase - (sqlState % SnowflakeUserExceptionRange);
    }

    /// <summary>
    /// EXCEPTION declaration of the condition name carrying the derived SQLCODE and the
    /// message.
    /// </summary>
    public static SfExceptionDeclaration BuildExceptionDeclaration(SqlName conditionName,
        string targetSqlState)
    {
        SqlLiteral message = FallbackMessage(targetSqlState);
        int exceptionCode = ExceptionCodeForMeasuredSqlState(targetSqlState);
        return Sf.ExceptionDeclaration(conditionName,
            Sf.ExceptionData(Sql.Literal(exceptionCode), message));
    }
}
