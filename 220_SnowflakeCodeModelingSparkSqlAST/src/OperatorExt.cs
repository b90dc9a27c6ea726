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
            Values = new string[] {
                "DIV",
            };

            // The length must equal the Operator member count, or type initialization throws.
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
