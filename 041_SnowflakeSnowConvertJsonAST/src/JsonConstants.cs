/*
 * Assigns each kind of Json AST node a fixed integer id from 0 to 19, which nodes such as
 * JsonMembers report as AstType and builders as TypeId. Every public id is built from a matching
 * internal const. Three internal boundary constants mark where the groups end: Array through
 * Members first, then Comma through String, then the Atom, Element and Compound categories.
 */
namespace Snowflake.SnowConvert.Json.AST {

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public class JsonConstants {
        /// <summary>
        /// Or-ing with 0 leaves the value unchanged, so Array equals _Array. Because it is static
        /// readonly rather than const, code in other assemblies reads it at run time instead of
        /// copying it in when compiled.
        /// </summary>
        public static readonly int Array = (0 | _Array);
        internal const int _Array = 0;
        public static readonly int Elements = (0 | _Elements);
        internal const int _Elements = 1;
        public static readonly int FalseElement = (0 | _FalseElement);
        internal const int _FalseElement = 2;
        public static readonly int NullElement = (0 | _NullElement);
        internal const int _NullElement = 3;
        public static readonly int NumberElement = (0 | _NumberElement);
        internal const int _NumberElement = 4;
        public static readonly int Object = (0 | _Object);
        internal const int _Object = 5;
        public static readonly int StringElement = (0 | _StringElement);
        internal const int _StringElement = 6;
        public static readonly int TrueElement = (0 | _TrueElement);
        internal const int _TrueElement = 7;
        public static readonly int Document = (0 | _Document);
        internal const int _Document = 8;
        public static readonly int Member = (0 | _Member);
        internal const int _Member = 9;
        public static readonly int Members = (0 | _Members);
        internal const int _Members = 10;
        /// <summary>
        /// Equals _Members, the highest id of the first group; the next id, _Comma, starts the
        /// group that ends at _LastLeafValue.
        /// </summary>
        internal const int LastCompoundValue = 10;
        public static readonly int Comma = (0 | _Comma);
        internal const int _Comma = 11;
        public static readonly int Keyword = (0 | _Keyword);
        internal const int _Keyword = 12;
        public static readonly int Literal = (0 | _Literal);
        internal const int _Literal = 13;
        public static readonly int Number = (0 | _Number);
        internal const int _Number = 14;
        public static readonly int Punctuator = (0 | _Punctuator);
        internal const int _Punctuator = 15;
        public static readonly int String = (0 | _String);
        internal const int _String = 16;
        internal const int _LastLeafValue = 16;
        public static readonly int Atom = (0 | _Atom);
        internal const int _Atom = 17;
        public static readonly int Element = (0 | _Element);
        internal const int _Element = 18;
        public static readonly int Compound = (0 | _Compound);
        internal const int _Compound = 19;
        /// <summary>
        /// The Atom, Element and Compound ids follow the leaf group, so 19 is the largest id
        /// defined.
        /// </summary>
        internal const int _LastValue = 19;
    }
}
