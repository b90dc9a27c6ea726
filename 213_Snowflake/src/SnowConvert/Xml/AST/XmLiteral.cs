/*
 * Represents a literal as a compound node with one atom child, an XmLiteralValue, and writes that
 * child's unquoted text to XML. Public construction goes through internal constructors that reject
 * a null value before chaining to protected ones. The serializer and the error-node factory call
 * the protected constructors directly. Because Value is readonly, Copy, Replace and the Builder
 * never change a node; each produces a new one through XmEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Xml.AST
{
    /// <summary>
    /// AST node to represent Xml literal.
    /// </summary>
    public class XmLiteral : XmCompound
    {
        /// <summary>
        /// The literal value.
        /// </summary>
        public readonly XmLiteralValue Value;

        public const string NodeName = "Literal";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723398815902L;

        #region Visitable overrides
        /// <summary>
        /// AsString drops one pair of enclosing double quotes, so a Text of "abc" with its quotes
        /// is written as abc. A lone quote character is written unchanged, because the check needs
        /// at least two characters.
        /// </summary>
        public override void WriteTo(System.Xml.XmlWriter writer)
        {
            writer.WriteString(Value.AsString());
        }

        #endregion

        #region Constructors
        /// <summary>
        /// A constructor initializer cannot hold statements, so MemberValidation runs inside the
        /// argument expression. It either throws or returns true, so the null branch is never taken
        /// and value reaches the protected constructor unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal XmLiteral(XmLiteralValue value) : this(MemberValidation(value) ? value : null, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(XmLiteralValue value)
        {
            string missing = value is null ? "Value" : null;
            if (missing != null)
                throw new ArgumentNullException(missing, "XmLiteral must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler parameter only gives this unchecked constructor a signature distinct
        /// from the internal one; the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected XmLiteral(XmLiteralValue value, int __filler) : base(0)
        {
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal XmLiteral(XmLiteralValue value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value) ? value : null)
        { }

        [ExcludeFromCodeCoverage]
        protected XmLiteral(ref LocationInfo locationInfo, XmLiteralValue value) : base(ref locationInfo, false)
        {
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected XmLiteral(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal XmLiteral(Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Error-node constructor: it passes true as isError and leaves Value null, and the
        /// factory's location-based CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal XmLiteral(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected XmLiteral(PlainAtom node) : base(node)
        { }
        #endregion

        #region Node structure
        [ExcludeFromCodeCoverage]
        protected override int AstType
        { get { return XmConstants.Literal; } }

        /// <summary>
        /// Slot 0 is the only child, matching SlotCount of 1, and any other index throws. The cast
        /// makes the child be filled as an atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill((Atom)Value);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        { get { return 1; } }

        /// <summary>
        /// The factory is created on first access and reused by later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<XmLiteral, Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null value keeps the current Value, so Copy() gives an equal literal while Copy(v)
        /// swaps in v. The new node is then passed to TrackCopy with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public XmLiteral Copy(XmLiteralValue value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = XmEmit.Instance.CreateLiteral(value is null ? Value : value);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node around whatever the replacer context returns for the child, and leaves
        /// this node as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return XmEmit.Instance.CreateLiteral(ctx.Apply<XmLiteralValue>(Value));
        }
        #endregion

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<XmLiteral, Builder>
        {
            protected override XmLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new XmLiteral(ref location);
            }

            protected override XmLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new XmLiteral(text);
            }

            public override Builder CreateBuilder(XmLiteral node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<XmLiteral>
        {
            public override long Key
            { get { return uniqueKey; } }

            /// <summary>
            /// Writes only the Value child. CreateObject reads it back in the same order and passes
            /// it to the unchecked constructor.
            /// </summary>
            protected override void WriteChildren(XmLiteral node, SerializerContext ctx)
            {
                ctx.Write<XmLiteralValue>(node.Value);
            }

            protected override XmLiteral CreateObject(SerializerContext ctx)
            {
                return new XmLiteral((XmLiteralValue)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<XmLiteral>
        {
            private XmLiteralValue value;

            /// <summary>
            /// A builder seeded from a node starts with that node's value, while a fresh builder
            /// starts with null.
            /// </summary>
            public Builder(XmLiteral origin = null) : base(origin)
            {
                if (origin is not null)
                    value = origin.Value;
            }

            public override int TypeId
            { get { return XmConstants.Literal; } }

            public XmLiteralValue Value
            {
                get { return value; }
                // Null is rejected only when there is no origin. With an origin, null means
                // keeping the origin's value, because BuildImpl passes it to Copy, which treats
                // null that way.
                set
                {
                    if (Origin is null && value is null)
                        throw new ArgumentNullException("value", "Value value can't be null.");
                    this.value = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the result is a copy that carries the builder's tracker token.
            /// Without one, the node is emitted from the value, and any ArgumentNullException
            /// raised there is translated by GetMissingMemberException.
            /// </summary>
            protected override XmLiteral BuildImpl()
            {
                if (Origin is not null)
                    return Origin.Copy(value, CopyTrackerToken);
                try
                {
                    return XmEmit.Instance.Literal(value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
