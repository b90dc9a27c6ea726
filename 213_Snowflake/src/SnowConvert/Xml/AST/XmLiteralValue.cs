using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Xml.AST
{
    /// <summary>
    /// Represents an Xm literal value.
    /// </summary>
    public class XmLiteralValue : XmAtom, IUnfixedAtom, IAtomWithKind<LiteralKind>
    {
        #region Fields
        /// <summary>
        /// Stored as ushort; SetKind truncates larger values, so kinds must fit in 0 to 65535.
        /// </summary>
        private ushort kind;
        /// <summary>
        /// Serialization key for this atom type; it must stay stable for persisted data.
        /// </summary>
        private const long uniqueKey = 639276723398851011L;
        /// <summary>
        /// Obtained once per type at type initialization and returned by NodeIndex for every
        /// instance.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes values with defaults.
        /// </summary>
        public XmLiteralValue() : base() { }
        /// <overloads>
        /// Creates a new atom.
        /// </overloads>
        /// <summary>
        /// Creates a new atom with <paramref name="text"/>.
        /// </summary>
        /// <param name="text">The atom's text.</param>
        /// <param name="kind">The atom's kind.</param>
        /// <param name="md">The atom's metadata.</param>
        public XmLiteralValue(string text, int kind, ref AtomMetadata md) :
            base(text, kind, ref md)
        { }
        /// <summary>
        /// Constructs a new synthetized atom.
        /// </summary>
        /// <param name="kind">The atom kind.</param>
        /// <param name="md">The atom's metadata.</param>
        public XmLiteralValue(int kind, ref EmitMetadata md) :
            base(kind, ref md)
        { }
        /// <summary>
        /// Constructs a new synthetized atom.
        /// </summary>
        /// <param name="text">Text representation.</param>
        /// <param name="kind">The atom kind.</param>
        /// <param name="md">The atom's metadata.</param>
        public XmLiteralValue(string text, int kind, ref EmitMetadata md) :
            base(text, kind, ref md)
        { }
        #endregion

        #region Flags
        /// <summary>
        /// Marks this atom as a leaf token in addition to the inherited flags.
        /// </summary>
        protected override Flag Flags
        { get { return base.Flags | Flag.SimpleNode; } }
        #endregion
        /// <summary>
        /// Strips exactly one pair of surrounding double quotes: "\"ab\"" gives "ab", while a lone
        /// "\"" is kept unchanged because the length must be at least 2.
        /// </summary>
        public string AsString()
        {
            // A null Text would throw here on Length.
            var str = Text;
            // Check for a literal string which begins and ends with double-quotes.
            if (str.Length >= 2 && str[0] == '\"' && str[str.Length - 1] == '\"')
                return str.Substring(1, str.Length - 2);

            return str;
        }

        #region Atom overrides
        [ExcludeFromCodeCoverage]
        protected override int AstType
        { get { return XmConstants.LiteralValue; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        { get { return nodeIndex; } }

        [ExcludeFromCodeCoverage]
        public LiteralKind Kind
        { get { return (LiteralKind)kind; } }

        [ExcludeFromCodeCoverage]
        protected override int IntKind
        { get { return kind; } }

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            return null;
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            var literal = other as XmLiteralValue;
            return literal is not null && literal.kind == kind && literal.Text == Text;
        }
        #endregion

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<XmLiteralValue>
        {
            protected override XmLiteralValue CreateObject(SerializerContext ctx)
            {
                // Creates an empty atom; the base serializer fills in its state afterwards.
                return new XmLiteralValue();
            }

            public override long Key
            { get { return uniqueKey; } }
        }
    }
}
