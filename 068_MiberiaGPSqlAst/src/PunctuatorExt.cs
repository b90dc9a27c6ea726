/*
 * Maps a Punctuator value to text by its position in Values, a table whose length is checked
 * against 0 at type initialization.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
    public static class PunctuatorExt
    {
        private static readonly string[] Values;
        static PunctuatorExt()
        {
            Values = new string[]
            {
            };
            if (Values.Length != 0)
                throw new InvalidOperationException("Punctuator enumeration is out of sync.");
        }

        public static string ToText(this Punctuator keyword)
        {
            return Values[(int)keyword];
        }
        public static string GetText(Punctuator kw)
        {
            var op = Values[(int)kw];
            // GetText throws InvalidOperationException on a null slot, where ToText would return
            // null.
            if (op == null) throw new InvalidOperationException("Missing Operator");
            return op;
        }

    }

}
