/*
 * Looks up a Snowflake error code for a Teradata one in a fixed dictionary whose keys are the Td
 * constants and whose values are the Sf constants. The mapping is many-to-one: TableAlreadyExists
 * and ViewAlreadyExists both yield Sf.AlreadyExists, so a Snowflake code cannot be traced back to
 * a single Teradata code. An unmapped code returns false and leaves snowflakeCode at 0.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Maps Teradata error codes to their Snowflake equivalents.
/// </summary>
internal static class TdsErrorCodeMapping
{
    /// <summary>
    /// Snowflake equivalents of a Teradata error code.
    /// Returns <c>false</c> when the code has no mapping.
    /// </summary>
    public static bool TryGetSnowflakeCode(int teradataCode, [NotNullWhen(true)] out int snowflakeCode)
        => Mapping.TryGetValue(teradataCode, out snowflakeCode);

    /// <summary>
    /// Indexer initializers assign rather than add, so a repeated Teradata key would silently
    /// replace the earlier entry instead of throwing.
    /// </summary>
    private static readonly Dictionary<int, int> Mapping = new()
    {
        [Td.DatabaseNotExist] = Sf.DatabaseNotExist,
        [Td.TableOrViewNotExist] = Sf.ObjectNotExist,
        [Td.TableAlreadyExists] = Sf.AlreadyExists,
        [Td.ViewAlreadyExists] = Sf.AlreadyExists,
        [Td.StoredProcedureNotExist] = Sf.StoredProcedureNotExist,
        [Td.NoAccessToObject] = Sf.NoAccess,
        [Td.NoAccessToDatabase] = Sf.NoAccess,
        [Td.TransactionAborted] = Sf.TransactionAborted,
        [Td.MaxRowLengthExceeded] = Sf.MaxRowLengthExceeded,
        [Td.RequestAborted] = Sf.RequestAborted,
        [Td.SyntaxError] = Sf.SyntaxError,
        [Td.DispatcherTimedOut] = Sf.RequestAborted,
    };

    /// <summary>
    /// Values may repeat here; NoAccess serves both access-denied Teradata codes.
    /// </summary>
    internal static class Sf
    {
        public const int DatabaseNotExist = 2043;
        public const int ObjectNotExist = 2003;
        public const int AlreadyExists = 2002;
        public const int StoredProcedureNotExist = 2141;
        public const int NoAccess = 3001;
        public const int TransactionAborted = 100090;
        public const int MaxRowLengthExceeded = 100076;
        public const int RequestAborted = 604;
        public const int SyntaxError = 1003;
    }

    /// <summary>
    /// DispatcherTimedOut shares its target with RequestAborted, so a timeout surfaces as
    /// Sf.RequestAborted.
    /// </summary>
    internal static class Td
    {
        public const int DatabaseNotExist = 3802;
        public const int TableOrViewNotExist = 3807;
        public const int TableAlreadyExists = 3803;
        public const int ViewAlreadyExists = 3804;
        public const int StoredProcedureNotExist = 5495;
        public const int NoAccessToObject = 3523;
        public const int NoAccessToDatabase = 3524;
        public const int TransactionAborted = 2631;
        public const int MaxRowLengthExceeded = 2805;
        public const int RequestAborted = 2827;
        public const int SyntaxError = 3706;
        public const int DispatcherTimedOut = 3111;
    }
}
