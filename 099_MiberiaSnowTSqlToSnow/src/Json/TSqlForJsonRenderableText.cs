namespace Miberia.Snow.TSqlToSnow.Json
{
    /// <summary>
    /// The set of property spellings a <c>FOR JSON PATH</c> statement can carry into Snowflake's
    /// <c>OBJECT_CONSTRUCT</c> as a single-quoted literal.
    /// </summary>
    public static class TSqlForJsonRenderableText
    {
        private const char FirstPrintableAscii = ' ';
        private const char LastPrintableAscii = '~';
        private const char Solidus = '/';
        private const char Backslash = '\\';

        /// <summary>
        /// True when the path-unwrapped value can be carried literally:
        /// printable ASCII only, no <c>/</c>, no <c>\</c>, and not empty.
        /// </summary>
        public static bool IsRenderable(string value)
            => value.Length > 0 && IsRenderableOrEmpty(value);

        /// <summary>
        /// The same predicate without the emptiness clause.
        /// </summary>
        public static bool IsRenderableOrEmpty(string value)
        {
            foreach (var c in value)
            {
                // The range runs from space to tilde, so tabs, newlines and any non-ASCII
                // character fail, as do the two slash characters.
                if (c < FirstPrintableAscii
                    || c > LastPrintableAscii
                    || c == Solidus
                    || c == Backslash)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
