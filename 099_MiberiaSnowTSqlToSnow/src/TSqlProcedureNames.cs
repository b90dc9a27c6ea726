/*
 * Names of system procedures as T-SQL spells them, mixed case included.
 */
namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Well-known system procedure names used by migration rules.
    /// </summary>
    public static class TSqlProcedureNames
    {
        public const string SpExecuteSql = "sp_executesql";

        /// <summary>
        /// The sp_OA procedures keep their mixed casing, so an ordinal comparison against lowercase
        /// sp_oacreate would not match.
        /// </summary>
        public const string SpOACreate = "sp_OACreate";

        public const string SpOADestroy = "sp_OADestroy";

        public const string SpOAGetErrorInfo = "sp_OAGetErrorInfo";

        public const string SpOAGetProperty = "sp_OAGetProperty";

        public const string SpOAMethod = "sp_OAMethod";

        public const string SpOASetProperty = "sp_OASetProperty";

        public const string SpOAStop = "sp_OAStop";

        public const string SpRename = "sp_rename";
    }
}
