#pragma warning disable CS1591
using System;

namespace Miberia.BQ.Sql.Ast
{
    /// <summary>
    /// This class defines the text for keywords.
    /// </summary>
    public static class PunctuatorExt
    {
        /// <summary>
        /// Indexed by the numeric value of Punctuator, so entry order must match the enum's
        /// declaration order.
        /// </summary>
        private static readonly string[] Values;

        /// <summary>
        /// Initialize the static members.
        /// </summary>
        static PunctuatorExt()
        {
            Values = new string[]
            {
             
            };

            // The table is empty and the count check expects zero, so any lookup below throws
            // IndexOutOfRangeException.
            if (Values.Length != 0) 
                throw new System.InvalidOperationException("Punctuator enumeration is out of sync.");
        }
        
        /// <summary>
        /// Return the text representation of the keyword.
        /// </summary>
        /// <param name="keyword">The keyword.</param>
        /// <returns>The text.</returns>
        public static string ToText(this Punctuator keyword)
        {
            return Values[(int)keyword];
        }

        /// <summary>
        /// Gets the text for a Punctuator.
        /// </summary>
        /// <param name="kw">The kw.</param>
        /// <returns></returns>
        public static string GetText(Punctuator kw)
        {
            // With an empty table this throws IndexOutOfRangeException before the null check is
            // reached.
            string text = Values[(int)kw];
            if (text == null) 
                throw new InvalidOperationException("Missing Operator");
            return text;
        }    
    }
}
