/*
 * Represents a run of XML character data as a node holding one XmLiteral child, which in turn
 * holds the XmLiteralValue atom. ReadFrom turns the reader's current text node into such a node,
 * and WriteTo emits the unquoted value back through an XmlWriter. Construction, copying,
 * replacement and serialization follow the XmLiteral pattern. The differences are that Copy also
 * copies the child literal, and the Builder can hold either a built literal or a nested literal
 * builder.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Xml.AST
{
    /// <summary>
    /// AST node to represent Xml text.
    /// </summary>
    public class XmText : XmNode
    {
        /// <summary>
        /// The Text value.
        /// </summary>
        public readonly XmLiteral Value;

        public new const string NodeName = "Text";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723398818192L;

        #region Cognitive/Data-flow
        /// <summary>
        /// Creates a new node.
        /// </summary>
        /// <param name="reader">Reading context.</param>
        /// <returns>A new node instance.</returns>
        public static XmText ReadFrom(System.Xml.XmlReader reader)
        {
             // The value must be taken before Read advances the reader, since reader.Value then
             // describes the next node. Because of the Read, the caller continues from the node
             // after this text.
             var val =  XmEmit.Instance.LiteralFromString(reader.Value);
             reader.Read();
             return new XmText(val);
        }
        #endregion

        #region Visitable overrides
        public override void WriteTo(System.Xml.XmlWriter writer)
        {
            // Goes from the child literal to its atom and writes the text with one pair of
            // enclosing double quotes removed. XmlWriter.WriteString escapes characters such as <
            // and &.
            writer.WriteString(Value.Value.AsString());
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Validation runs inside the initializer and either throws ArgumentNullException naming
        /// Value or returns true, so a non-null literal passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal XmText(XmLiteral value) : this(MemberValidation(value) ? value : null, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(XmLiteral value)
        {
            string missing = value is null ? "Value" : null;
            if (missing != null)
                throw new ArgumentNullException(missing, "XmText must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor that differs from the internal one only by the unused __filler;
        /// the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected XmText(XmLiteral value, int __filler) : base(0)
        {
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal XmText(XmLiteral value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value) ? value : null)
        { }

        [ExcludeFromCodeCoverage]
        protected XmText(ref LocationInfo locationInfo, XmLiteral value) : base(ref locationInfo, false)
        {
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected XmText(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal XmText(Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Error node for a location: isError is true and Value stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal XmText(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected XmText(PlainAtom node) : base(node)
        { }
        #endregion

        #region Node structure
        [ExcludeFromCodeCoverage]
        protected override int AstType
        { get { return XmConstants.Text; } }

        /// <summary>
        /// Slot 0 is the literal child, filled as a compound. SlotCount is 1, and other indexes
        /// throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill((ICompound)Value);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<XmText, Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        public XmText Copy(XmLiteralValue value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The value argument goes down to the child literal's Copy, so null keeps the current
            // text. The same token source is used for the inner and outer copies.
            var copy = XmEmit.Instance.CreateText(Value.Copy(value, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new text node around whatever the context returns for the child literal.
            return XmEmit.Instance.CreateText(ctx.Apply<XmLiteral>(Value));
        }
        #endregion

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<XmText, Builder>
        {
            protected override XmText CreateErrorNode(ref LocationInfo location)
            {
                return new XmText(ref location);
            }

            protected override XmText CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new XmText(text);
            }

            public override Builder CreateBuilder(XmText node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<XmText>
        {
            public override long Key
            { get { return uniqueKey; } }

            protected override void WriteChildren(XmText node, SerializerContext ctx)
            {
                // Serializes only the child literal. CreateObject reads it back and uses the
                // unchecked constructor.
                ctx.Write<XmLiteral>(node.Value);
            }

            protected override XmText CreateObject(SerializerContext ctx)
            {
                return new XmText((XmLiteral)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<XmText>
        {
            /// <summary>
            /// The member holds either a built XmLiteral, set through Value, or a nested builder,
            /// set through SetValueBuilder.
            /// </summary>
            private BaseBuilder.Member<XmLiteral> value;

            public Builder(XmText origin = null) : base(origin)
            {
                if (origin is not null)
                    value.Value = origin.Value;
            }

            public override int TypeId
            { get { return XmConstants.Text; } }

            public XmLiteral Value
            {
                get { return value.Value; }
                set
                {
                    // Null is always rejected here, even for a builder made from an existing node.
                    this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
                }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : XmLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passing the field by ref lets the shared helper store the created builder in
                // this member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<XmLiteral, TNode, TBuilder>(factory, ref value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : XmLiteral
            {
                value.SetBuilder((IAstBuilder<XmLiteral>)builder, this);
            }

            public MemberProxy<XmLiteral> GetValueSlot()
            {
                // The lambda returns the field by reference, so the proxy works on this builder's
                // member directly.
                return BaseBuilder.CreateMemberProxy<Builder, XmLiteral>(this, builder => ref builder.value);
            }

            protected override XmText BuildImpl()
            {
                try
                {
                    // Unlike XmLiteral.Builder, this does not copy an origin: the node is always
                    // emitted from the resolved member. An ArgumentNullException raised there is
                    // translated by GetMissingMemberException.
                    return XmEmit.Instance.Text(value.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
