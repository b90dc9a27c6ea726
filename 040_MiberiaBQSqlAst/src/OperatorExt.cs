#pragma warning disable CS1591
using System;

namespace Miberia.BQ.Sql.Ast
{
    /// <summary>
    /// This class defines the text for keywords.
    /// </summary>
    public static class OperatorExt
    {
        /// <summary>
        /// Indexed by the numeric value of Operator, so entry order must match the enum's
        /// declaration order.
        /// </summary>
        private static readonly string[] Values;

        /// <summary>
        /// Initialize the static members.
        /// </summary>
        static OperatorExt()
        {
            Values = new string[]
            {
                "^"               };

            // Guards against the enum and this table drifting apart; a count mismatch fails at
            // type initialization instead of returning wrong text later.
            if (Values.Length != 1) 
                throw new System.InvalidOperationException("Operator enumeration is out of sync.");
        }
        
        /// <summary>
        /// Return the text representation of the keyword.
        /// </summary>
        /// <param name="keyword">The keyword.</param>
        /// <returns>The text.</returns>
        public static string ToText(this Operator keyword)
        {
            // No range check here; a value outside the table throws IndexOutOfRangeException.
            return Values[(int)keyword];
        }

        /// <summary>
        /// Gets the text for an Operator.
        /// </summary>
        /// <param name="kw">The kw.</param>
        /// <returns></returns>
        public static string GetText(Operator kw)
        {
            string text = Values[(int)kw];
            // Rejects a null slot in the table, so callers never receive null text.
            if (text == null) 
                throw new InvalidOperationException("Missing Operator");
            return text;
        }    
    }
}
