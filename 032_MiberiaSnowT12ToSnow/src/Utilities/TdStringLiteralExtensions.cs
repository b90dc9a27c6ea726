namespace Miberia.Snow.T12ToSnow.Utilities
{
    /// <summary>
    /// Helpers for emitting T12 string values as Snowflake text literals.
    /// </summary>
    public static class TdStringLiteralExtensions
    {
        /// <summary>
        /// Doubles single quotes and escapes backslashes so the value is safe inside
        /// a Snowflake single-quoted string literal.
        /// </summary>
        public static string EscapeForSnowflakeStringLiteral(this string value) =>
            value.Replace("\\", "\\\\").Replace("'", "''");
    }
}
