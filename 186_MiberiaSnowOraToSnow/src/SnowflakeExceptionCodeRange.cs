using System;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// The Oracle -> Snowflake contract for user-defined exception codes.
    /// Snowflake supports the user-defined range -20998..-20001. -20999 and -20000 sit on the Oracle edge
    /// of Oracle's user-defined range and have no Snowflake counterpart.
    /// </summary>
    public static class SnowflakeExceptionCodeRange
    {
        /// <summary>
        /// Both bounds are inclusive: -20998 and -20001 are themselves supported, so the range
        /// holds 998 codes.
        /// </summary>
        private const int LowestSupported = -20998;
        private const int HighestSupported = -20001;
        /// <summary>
        /// The Oracle bounds are used only for boundary detection; codes outside -20999..-20000 are
        /// neither supported nor boundary codes.
        /// </summary>
        private const int OracleLowestUserDefined = -20999;
        private const int OracleHighestUserDefined = -20000;

        /// <summary>
        /// Whether <paramref name="code"/> has a Snowflake EXCEPTION-block counterpart (i.e. is one of the
        /// user-defined codes, -20998..-20001).
        /// </summary>
        public static bool IsSupported(int code) => code >= LowestSupported && code <= HighestSupported;

        /// <summary>Whether <paramref name="code"/> is an Oracle-only boundary code with no Snowflake counterpart.</summary>
        public static bool IsOracleOnlyBoundary(int code) =>
            code == OracleHighestUserDefined || code == OracleLowestUserDefined;

        /// <summary>
        /// The Snowflake code closest to <paramref name="code"/> within the supported range (its clamp to
        /// [-20998, -20001]) — the nearest valid code a customer should move the Oracle declaration to.
        /// </summary>
        public static int NearestSupported(int code) => Math.Clamp(code, LowestSupported, HighestSupported);
    }
}
