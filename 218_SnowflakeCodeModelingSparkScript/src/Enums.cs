/*
 * Maps keyword, operator and punctuator enum values to their source text. Keywords and operators
 * are looked up in arrays indexed by the enum's integer value, and a static constructor guards
 * each array's length. Punctuators go through a switch that throws for any value it does not
 * handle.
 */
using System;
using Snowflake.CodeModeling.Spark.Script.AST;

namespace Snowflake.CodeModeling.Spark.Script.AST
{
    public static class KeywordExt
    {
        public static string ToText(this Keyword keyword)
        {
            // The array position must equal the enum's numeric value, so reordering the enum
            // without reordering Values returns the wrong text, and a value past the end throws
            // IndexOutOfRangeException.
            return Values[(int)keyword];
        }
		
        static readonly string[] Values = new string[] { };

        // Check that the array in this file is matching the enum.
        static KeywordExt()
        {
            // An exception thrown here reaches callers as a TypeInitializationException on the
            // first use of KeywordExt, and every later use of the type fails the same way.
            if (Values.Length != 0)
            {
                throw new InvalidOperationException("Keyword enumeration is out of sync.");
            }
        }
    }


    public static class OperatorExt
    {
        public static string ToText(this Operator @operator)
        {
            return Values[(int)@operator];
        }
        static readonly string[] Values;

        // Check that the array in this file is matching the enum.
        static OperatorExt()
        {
            // Entries must follow the Operator enum's numeric order, because ToText indexes this
            // array by the cast value.
            Values = new string[]
            {
            };
            if (Values.Length != 0)
            {
                throw new InvalidOperationException("Operator enumeration is out of sync.");
            }
        }
    }

    public static class PunctuatorExt
    {
        public static string ToText(this Punctuator punctuator)
        {
            // SparksPunctuator's text-only constructor and SetKind both call this, so a punctuator
            // without a case here cannot be built from atom metadata and cannot be given text.
            switch (punctuator)
            {
                case Punctuator.Comma:
                    return ",";

                case Punctuator.Lpar:
                    return "(";

                case Punctuator.Rpar:
                    return ")";

                case Punctuator.Semicolon:
                    return ";";

                case Punctuator.Slash:
                    return "/";

                case Punctuator.Dollar:
                    return "$";

                case Punctuator.Lbrack:
                    return "[";

                case Punctuator.Rbrack:
                    return "]";

                case Punctuator.Apostrophe:
                    return "'";

                // Check that exist a case for each element of the enum 
                // to avoid missing punctuator texts.
                default: throw new InvalidOperationException("Missing case for " + punctuator.ToString() + ".");
            }
        }
    }
}
