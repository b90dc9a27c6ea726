using Miberia.AnsiSql.AST.Enums;
using System;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    /// <summary>
    /// Text table for Operator values, indexed by the enum value.
    /// </summary>
    public static class OperatorExt
    {
        private static readonly string[] Values;
        static OperatorExt()
        {
            // The kinds start at 76, so each text is placed at its member's value.
            Values = new string[82];
            Values[(int)Operator.DOUBLEEQUAL] = "==";
            Values[(int)Operator.IS] = "IS";
            Values[(int)Operator.PERC] = "%";
            Values[(int)Operator.RLIKE] = "RLIKE";
            Values[(int)Operator.TRIPLEEQUAL] = "===";
            Values[(int)Operator.IntegerDivision] = "DIV";

            // The length must be one past the highest Operator value (LAST), or type initialization
            // throws.
            if (Values.Length != 82)
                throw new InvalidOperationException("Operator enumeration is out of sync.");
        }
        /// <summary>
        /// Unchecked lookup: it may return null and throws for values out of range.
        /// </summary>
        public static string ToText(this Operator keyword)
        {
            return Values[(int)keyword];
        }

        /// <summary>
        /// Checked variant: a null entry throws instead of returning null.
        /// </summary>
        public static string GetText(Operator kw)
        {
            var text = Values[(int)kw];
            if (text == null)
                throw new InvalidOperationException("Missing Operator");

            return text;
        }
    }
}
