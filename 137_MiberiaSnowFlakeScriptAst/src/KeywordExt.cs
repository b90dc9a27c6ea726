/*
 * Turns a Keyword into its text by indexing a fixed array with the enum's integer value, and a
 * static constructor checks the array length before any lookup runs.
 */
#pragma warning disable 1591
namespace Miberia.SnowFlake.Script.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.Visitor;

    public static class KeywordExt
    {
        /// <summary>
        /// The cast (int)keyword indexes this array directly, so index 0 prints as DEFINE.
        /// </summary>
        private static readonly string[] Values =
        {
            // --- preserve order ---
            "DEFINE",
            "LOAD",
            "OFF",
            "OPTIONS",
            "OPTS",
            "PRINT",
            "SET",
            "SOURCE",
            "SPOOL",
            "SYSTEM",
            "VARIABLES",
            "VARS",
        };

        static KeywordExt()
        {
            if (Values.Length != 12)
            {
                throw new System.InvalidOperationException("Keyword enumeration is out of sync.");
            }
        }

        public static string ToText(this Keyword keyword) => Values[(int)keyword];

    }
}
