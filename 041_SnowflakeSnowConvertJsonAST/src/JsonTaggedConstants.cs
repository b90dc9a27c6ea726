/*
 * Mirrors every public id in JsonConstants under the same name, each combined with an extent mask.
 * Because the mask is 0, every tagged value equals its untagged counterpart; for example, Members
 * is (0 + 0) | 10 = 10.
 */
namespace Snowflake.SnowConvert.Json.AST {

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public class JsonTaggedConstants {
        /// <summary>
        /// Added to 0 and or-ed into each id below; with a value of 0 it sets no bits, so no tagged
        /// id differs from its JsonConstants value.
        /// </summary>
        private const int ExtentMask = 0;
        /// <summary>
        /// Reads the static readonly fields of JsonConstants, so these values are computed when
        /// this class is initialized rather than fixed at compile time.
        /// </summary>
        public static readonly int Array = ((ExtentMask + 0) | JsonConstants.Array);
        public static readonly int Elements = ((ExtentMask + 0) | JsonConstants.Elements);
        public static readonly int FalseElement = ((ExtentMask + 0) | JsonConstants.FalseElement);
        public static readonly int NullElement = ((ExtentMask + 0) | JsonConstants.NullElement);
        public static readonly int NumberElement = ((ExtentMask + 0) | JsonConstants.NumberElement);
        public static readonly int Object = ((ExtentMask + 0) | JsonConstants.Object);
        public static readonly int StringElement = ((ExtentMask + 0) | JsonConstants.StringElement);
        public static readonly int TrueElement = ((ExtentMask + 0) | JsonConstants.TrueElement);
        public static readonly int Document = ((ExtentMask + 0) | JsonConstants.Document);
        public static readonly int Member = ((ExtentMask + 0) | JsonConstants.Member);
        public static readonly int Members = ((ExtentMask + 0) | JsonConstants.Members);
        public static readonly int Comma = ((ExtentMask + 0) | JsonConstants.Comma);
        public static readonly int Keyword = ((ExtentMask + 0) | JsonConstants.Keyword);
        public static readonly int Literal = ((ExtentMask + 0) | JsonConstants.Literal);
        public static readonly int Number = ((ExtentMask + 0) | JsonConstants.Number);
        public static readonly int Punctuator = ((ExtentMask + 0) | JsonConstants.Punctuator);
        public static readonly int String = ((ExtentMask + 0) | JsonConstants.String);
        public static readonly int Atom = ((ExtentMask + 0) | JsonConstants.Atom);
        public static readonly int Element = ((ExtentMask + 0) | JsonConstants.Element);
        /// <summary>
        /// Compound, 19, is the last tagged id; the internal boundary constants of JsonConstants
        /// have no tagged copy.
        /// </summary>
        public static readonly int Compound = ((ExtentMask + 0) | JsonConstants.Compound);
    }
}
