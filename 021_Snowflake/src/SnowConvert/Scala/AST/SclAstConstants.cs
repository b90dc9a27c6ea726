/*
 * Gathers Scala punctuation, keyword spellings and fixed names as compile-time constants, so
 * callers share one spelling.
 */
using System;

namespace Snowflake.SnowConvert.Scala.AST
{
    public static class SclAstConstants
    {
        public const string Comma = ",";
        /// <summary>
        /// This is the char form of Comma, for calls that take a char rather than a string.
        /// </summary>
        public const char CommaChar = ',';
        public const string Dot = ".";
        public const string LeftBracket = "[";
        public const string LeftBrace = "{";
        public const string RightArrow = "=>";
        public const string LambdaName = "lambda";
        public const string RightBracket = "]";
        public const string RightBrace = "}";
        public const string Super = "super";
        public const string Sharp = "#";
        public const string This = "this";
        public const string Tuple = "Tuple";
        public const string Type = "type";
        public const string Underscore = "_";
        /// <summary>
        /// Built by constant concatenation, so its value is "_Seq*" at compile time.
        /// </summary>
        public const string UnderscoreSeq = Underscore + "Seq*";
    }
}
