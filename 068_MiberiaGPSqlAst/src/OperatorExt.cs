/*
 * Maps an Operator value to text by indexing Values with the value's integer; the table's length
 * is checked when the type initializes.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
    public static class OperatorExt
    {
        private static readonly string[] Values;
        static OperatorExt()
        {
            Values = new string[]
            {
            };
            if (Values.Length != 0)
                throw new InvalidOperationException("Operator enumeration is out of sync.");
        }

        public static string ToText(this Operator keyword)
        {
            return Values[(int)keyword];
        }
        public static string GetText(Operator kw)
        {
            var op = Values[(int)kw];
            // Unlike ToText, a null slot raises InvalidOperationException instead of returning
            // null.
            if (op == null) throw new InvalidOperationException("Missing Operator");
            return op;
        }

    }

}
