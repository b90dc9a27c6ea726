using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Xml.AST
{
    /// <summary>
    /// Characterize node types.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class XmConstants
    {
        /// <summary>
        /// Ids are consecutive from 0 in this order; compounds come first, then leaf atoms, then
        /// abstract bases, so inserting one shifts every later id.
        /// </summary>
        internal const int _Attribute = 0;
        internal const int _Cdata = _Attribute + 1;
        internal const int _Comment = _Cdata + 1;
        internal const int _Document = _Comment + 1;
        internal const int _Element = _Document + 1;
        internal const int _Literal = _Element + 1;
        internal const int _Text = _Literal + 1;
        /// <summary>
        /// Ids up to and including this one are compound nodes.
        /// </summary>
        internal const int LastCompoundValue = _Text;
        internal const int _Ident = LastCompoundValue + 1;
        internal const int _LiteralValue = _Ident + 1;
        /// <summary>
        /// Ids after LastCompoundValue up to this one are leaf atoms.
        /// </summary>
        internal const int _LastLeafValue = _LiteralValue;
        internal const int _Atom = _LastLeafValue + 1;
        internal const int _Compound = _Atom + 1;
        internal const int _Node = _Compound + 1;
        internal const int _LastValue = _Node;
        /// <summary>Node type:<see cref="XmAttribute"/></summary>
        public static readonly int Attribute = _Attribute;
        /// <summary>Node type:<see cref="XmCdata"/></summary>
        public static readonly int Cdata = _Cdata;
        /// <summary>Node type:<see cref="XmComment"/></summary>
        public static readonly int Comment = _Comment;
        /// <summary>Node type:<see cref="XmDocument"/></summary>
        public static readonly int Document = _Document;
        /// <summary>Node type:<see cref="XmElement"/></summary>
        public static readonly int Element = _Element;
        /// <summary>Node type:<see cref="XmLiteral"/></summary>
        public static readonly int Literal = _Literal;
        /// <summary>Node type:<see cref="XmText"/></summary>
        public static readonly int Text = _Text;
        /// <summary>Node type:<see cref="XmIdent"/></summary>
        public static readonly int Ident = _Ident;
        /// <summary>Node type:<see cref="XmLiteralValue"/></summary>
        public static readonly int LiteralValue = _LiteralValue;
        /// <summary>Node type:<see cref="XmAtom"/></summary>
        public static readonly int Atom = _Atom;
        /// <summary>Node type:<see cref="XmCompound"/></summary>
        public static readonly int Compound = _Compound;
        /// <summary>Node type:<see cref="XmNode"/></summary>
        public static readonly int Node = _Node;
    }

    /// <summary>
    /// Characterize node types with embedded tags.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class XmTaggedConstants
    {
        /// <summary>
        /// The mask is 0, so each tagged id equals the plain XmConstants id.
        /// </summary>
        private const int ExtentMask = 0;
        /// <summary>Node type:<see cref="XmAttribute"/></summary>
        public static readonly int Attribute = ExtentMask | XmConstants.Attribute;
        /// <summary>Node type:<see cref="XmCdata"/></summary>
        public static readonly int Cdata = ExtentMask | XmConstants.Cdata;
        /// <summary>Node type:<see cref="XmComment"/></summary>
        public static readonly int Comment = ExtentMask | XmConstants.Comment;
        /// <summary>Node type:<see cref="XmDocument"/></summary>
        public static readonly int Document = ExtentMask | XmConstants.Document;
        /// <summary>Node type:<see cref="XmElement"/></summary>
        public static readonly int Element = ExtentMask | XmConstants.Element;
        /// <summary>Node type:<see cref="XmLiteral"/></summary>
        public static readonly int Literal = ExtentMask | XmConstants.Literal;
        /// <summary>Node type:<see cref="XmText"/></summary>
        public static readonly int Text = ExtentMask | XmConstants.Text;
        /// <summary>Node type:<see cref="XmIdent"/></summary>
        public static readonly int Ident = ExtentMask | XmConstants.Ident;
        /// <summary>Node type:<see cref="XmLiteralValue"/></summary>
        public static readonly int LiteralValue = ExtentMask | XmConstants.LiteralValue;
        /// <summary>Node type:<see cref="XmAtom"/></summary>
        public static readonly int Atom = ExtentMask | XmConstants.Atom;
        /// <summary>Node type:<see cref="XmCompound"/></summary>
        public static readonly int Compound = ExtentMask | XmConstants.Compound;
        /// <summary>Node type:<see cref="XmNode"/></summary>
        public static readonly int Node = ExtentMask | XmConstants.Node;
    }
}
