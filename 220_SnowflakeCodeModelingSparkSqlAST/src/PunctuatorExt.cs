using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    /// <summary>
    /// Defines methods that rely on the strongly-typed representation
    /// of the declared punctuators,
    /// applicable to the <see cref="Punctuator"/> type.
    /// </summary>
    public static class PunctuatorExt
    {
        /// <summary>
        /// A list of the declared punctuators, as String literals.
        /// </summary>
        static readonly string[] Values;

        #region Initialization
        static PunctuatorExt()
        {
            // ToText and GetText index this array by the enum's integer value; the kinds start at
            // 27, so each text is placed at its member's value.
            Values = new string[29];
            Values[(int)Punctuator.DoubleLBraces] = "{{";
            Values[(int)Punctuator.DoubleRBraces] = "}}";
            // This runs at type initialization, so a count mismatch makes every use of this class
            // fail.
            if (Values.Length != 29)
                throw new System.InvalidOperationException("Punctuator enumeration is out of sync.");
        }
        #endregion

        /// <summary>
        /// Gets a String representation of the specified Punctuator.
        /// </summary>
        public static string ToText(this Punctuator keyword)
        {
            // This returns null for a null entry, whereas GetText throws.
            return Values[(int)keyword];
        }

        public static string GetText(Punctuator kw)
        {
            var text = Values[(int)kw];
            if (text == null)
            {
                throw new InvalidOperationException("Missing Operator");
            }
            return text;
        }
    } // class PunctuatorExt
}
