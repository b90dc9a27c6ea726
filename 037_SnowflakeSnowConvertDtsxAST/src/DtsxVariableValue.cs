/*
 * Models a DTSX VariableValue element as an immutable syntax-tree node with two optional literal
 * members (DataType, ExpressionType) and two required ones (ValueType, TextContents). ReadFrom
 * builds a node from XML attributes and text, and WriteTo writes it back as a "Value" element.
 * GetSlot, Serializer and Replace all walk the members in the same order: DataType, ValueType,
 * ExpressionType, TextContents. New nodes come from DtsxEmit, from Copy, or from the nested
 * Builder, whose BuildImpl either copies its origin node or emits a fresh one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Dtsx.Tools;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
    /// DtsxVariableValue node.
    /// Corresponds to DTSX: VariableValue
    /// </summary>
    public class DtsxVariableValue : DtsxCompound
    {
        /// <summary>
        /// Optional members are held as Option values, so "absent" is a value of its own rather
        /// than null.
        /// </summary>
        public readonly Option<DtsxLiteral> DataType;
        public readonly DtsxLiteral ValueType;
        public readonly Option<DtsxLiteral> ExpressionType;
        public readonly DtsxLiteral TextContents;

        public const string NodeName = "VariableValue";

        private static NodeFactory factory;
        /// <summary>
        /// Reported as the Key of the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723910355572L;
        /// <summary>
        /// Registers ReadFrom under the VariableValue type id, so generic reading code can build
        /// this node from an element; the element is cast to XElement, so any other object type
        /// fails at the cast.
        /// </summary>
        static DtsxVariableValue()
        {
            AddGetter(DtsxConstants.VariableValue, element => ReadFrom((System.Xml.Linq.XElement)element));
        }
        public static DtsxVariableValue ReadFrom(System.Xml.Linq.XElement element)
        {
            // Attributes are looked up in the Utils.Dts namespace; a missing attribute leaves the
            // local null, because the ?. call skips Let.
            DtsxLiteral dataType = element.Attribute(Utils.Dts + "DataType")?.Let((a) => DtsxEmit.Instance.LiteralString(a.Value));
            // ValueType is never left empty: an element with no ValueType attribute reads as if it
            // had ValueType="String".
            DtsxLiteral valueType = element.Attribute(Utils.Dts + "ValueType")?.Let((a) => DtsxEmit.Instance.LiteralString(a.Value)) ?? DtsxEmit.Instance.LiteralString("String");
            DtsxLiteral expressionType = element.Attribute(Utils.Dts + "ExpressionType")?.Let((a) => DtsxEmit.Instance.LiteralString(a.Value));
            // The element's text becomes TextContents, with empty text used in place of null;
            // DataType and ExpressionType are passed on as null when their attributes were
            // missing.
            return DtsxEmit.Instance.VariableValue(valueType, DtsxEmit.Instance.LiteralString(element.Value ?? string.Empty), dataType, expressionType);
        }

        public override void WriteTo(System.Xml.XmlWriter writer)
        {
            // The element name written here is "Value", not NodeName, and the attributes are
            // written with no namespace.
            writer.WriteStartElement("Value");
            // An optional attribute is written only when its Option holds a value; ValueType is
            // always written.
            DataType.IfSome((dt) => writer.WriteAttributeString("DataType", dt.Value.AsString()));
            writer.WriteAttributeString("ValueType", ValueType.Value.AsString());
            ExpressionType.IfSome((et) => writer.WriteAttributeString("ExpressionType", et.Value.AsString()));
            writer.WriteString(TextContents.Value.AsString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Only the first null is reported: if both members are null, the exception names
        /// ValueType.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(DtsxLiteral valueType, DtsxLiteral textContents)
        {
            string message = null;
            if (valueType == null)
                message = nameof(ValueType);
            else if (textContents == null)
                message = nameof(TextContents);

            if (message != null)
                throw new System.ArgumentNullException(message, $"{nameof(DtsxVariableValue)} must not contain null members.");

            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        // Added: the forms DtsxEmit creates this node with (not in the first commit).
        internal DtsxVariableValue(Option<DtsxLiteral> dataType, DtsxLiteral valueType, Option<DtsxLiteral> expressionType, DtsxLiteral textContents) : this(dataType, valueType, expressionType, textContents, 0) { }
        /// <summary>
        /// Delegates to the location-aware constructor, which puts the location first in its
        /// parameter list.
        /// </summary>
        internal DtsxVariableValue(Option<DtsxLiteral> dataType, DtsxLiteral valueType, Option<DtsxLiteral> expressionType, DtsxLiteral textContents, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, dataType, valueType, expressionType, textContents) { }

        /// <summary>
        /// The trailing int only picks this overload apart from the others; its value is never
        /// read.
        /// </summary>
        protected DtsxVariableValue(Option<DtsxLiteral> dataType, DtsxLiteral valueType, Option<DtsxLiteral> expressionType, DtsxLiteral textContents, int __filler) : base(0)
        {
            this.DataType = dataType;
            this.ValueType = valueType;
            this.ExpressionType = expressionType;
            this.TextContents = textContents;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxVariableValue(ref LocationInfo locationInfo, Option<DtsxLiteral> dataType, DtsxLiteral valueType, Option<DtsxLiteral> expressionType, DtsxLiteral textContents) : base(ref locationInfo, false)
        {
            this.DataType = dataType;
            this.ValueType = valueType;
            this.ExpressionType = expressionType;
            this.TextContents = textContents;
        }

        /// <summary>
        /// This constructor and the ones after it set no members and pass straight to the base
        /// class; NodeFactory uses two of them for error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxVariableValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DtsxVariableValue(Sequence<PlainAtom> text) : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DtsxVariableValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxVariableValue(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.VariableValue;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 3 follow the member order and must agree with SlotCount; any other
            // index throws.
            switch (index)
            {
                case 0:
                    // Optional members fill the slot through Option.Fill, so an empty option is
                    // handled there rather than passed as null.
                    return DataType.Fill(ref slot);
                case 1:
                    return slot.Fill(ValueType);
                case 2:
                    return ExpressionType.Fill(ref slot);
                case 3:
                    return slot.Fill(TextContents);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Created on first access and then cached in the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<DtsxVariableValue, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The nullable Option parameters tell "not given" apart from an empty option, so a caller
        /// can clear DataType by passing an empty option. Reference parameters fall back through
        /// ??, so passing null keeps the current value: Copy(valueType: null) keeps this.ValueType.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DtsxVariableValue Copy(Option<DtsxLiteral>? dataType = default, DtsxLiteral valueType = default, Option<DtsxLiteral>? expressionType = default, DtsxLiteral textContents = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = DtsxEmit.Instance.CreateVariableValue(dataType.HasValue ? dataType.Value : this.DataType, valueType ?? this.ValueType, expressionType.HasValue ? expressionType.Value : this.ExpressionType, textContents ?? this.TextContents);
            // Records the copy against the tracker token source; the new node is returned either
            // way.
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member, optional or not, is run through the replacer context, and a new node is
            // built from the results.
            return DtsxEmit.Instance.CreateVariableValue(ctx.Apply<DtsxLiteral>(this.DataType), ctx.Apply<DtsxLiteral>(this.ValueType), ctx.Apply<DtsxLiteral>(this.ExpressionType), ctx.Apply<DtsxLiteral>(this.TextContents));
        }

        /// <summary>
        /// Error nodes come from either a location or a run of plain atoms; builders always wrap an
        /// existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxVariableValue, Builder>
        {
            protected override DtsxVariableValue CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxVariableValue(ref location);
            }

            protected override DtsxVariableValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxVariableValue(text);
            }
            public override Builder CreateBuilder(DtsxVariableValue node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<DtsxVariableValue>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order fixes the read order in CreateObject; reordering either side alone
            /// would give members to the wrong fields.
            /// </summary>
            protected override void WriteChildren(DtsxVariableValue node, SerializerContext ctx)
            {
                node.DataType.Serialize(ctx);
                ctx.Write(node.ValueType);
                node.ExpressionType.Serialize(ctx);
                ctx.Write(node.TextContents);
            }
            protected override DtsxVariableValue CreateObject(SerializerContext ctx)
            {
                // The trailing default only picks the plain field-setting constructor.
                return new DtsxVariableValue(Option<DtsxLiteral>.Read(ctx), (DtsxLiteral)ctx.Read(), Option<DtsxLiteral>.Read(ctx), (DtsxLiteral)ctx.Read(), default);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<DtsxVariableValue>
        {
            /// <summary>
            /// With an origin, each member is seeded from it; the optional members are set only
            /// when the origin holds a value, so their Member fields stay unset otherwise.
            /// </summary>
            public Builder(DtsxVariableValue origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.DataType.HasValue)
                        this.dataType.Value = origin.DataType.Value;
                    this.valueType.Value = origin.ValueType;
                    if (origin.ExpressionType.HasValue)
                        this.expressionType.Value = origin.ExpressionType.Value;
                    this.textContents.Value = origin.TextContents;
                }
            }
            public override int TypeId => DtsxConstants.VariableValue;

            private Member<DtsxLiteral> dataType;
            /// <summary>
            /// The setter accepts null, which leaves the optional DataType unset.
            /// </summary>
            public DtsxLiteral DataType { get { return this.dataType.Value; } set { this.dataType.SetValue(value, this); } }

            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.dataType);
            }
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.dataType.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetDataTypeSlot()
            {
                return CreateMemberProxy(this, b => ref b.dataType);
            }
            private Member<DtsxLiteral> valueType;
            /// <summary>
            /// Null is rejected here, because ValueType is required on the node.
            /// </summary>
            public DtsxLiteral ValueType { get { return this.valueType.Value; } set { this.valueType.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(ValueType)} value can't be null."), this); } }

            public TBuilder GetValueTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.valueType);
            }
            public void SetValueTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.valueType.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetValueTypeSlot()
            {
                return CreateMemberProxy(this, b => ref b.valueType);
            }
            private Member<DtsxLiteral> expressionType;
            /// <summary>
            /// Like DataType, this optional member accepts null.
            /// </summary>
            public DtsxLiteral ExpressionType { get { return this.expressionType.Value; } set { this.expressionType.SetValue(value, this); } }

            public TBuilder GetExpressionTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.expressionType);
            }
            public void SetExpressionTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.expressionType.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetExpressionTypeSlot()
            {
                return CreateMemberProxy(this, b => ref b.expressionType);
            }
            private Member<DtsxLiteral> textContents;
            /// <summary>
            /// Null is rejected, as with ValueType.
            /// </summary>
            public DtsxLiteral TextContents { get { return this.textContents.Value; } set { this.textContents.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(TextContents)} value can't be null."), this); } }

            public TBuilder GetTextContentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.textContents);
            }
            public void SetTextContentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                this.textContents.SetBuilder(builder, this);
            }
            public MemberProxy<DtsxLiteral> GetTextContentsSlot()
            {
                return CreateMemberProxy(this, b => ref b.textContents);
            }
            /// <summary>
            /// Optional members prefer a nested builder's output over the stored value; ValueType
            /// and TextContents come from GetValue.
            /// </summary>
            protected override DtsxVariableValue BuildImpl()
            {
                // With an origin, the result is a tracked Copy of that node rather than a fresh
                // one, so that node's identity stays linked to the result.
                if (Origin != null)
                    return Origin.Copy(dataType: Option.New(((IBuilder<DtsxLiteral>)this.dataType.Builder)?.Build() ?? this.dataType.Value), valueType: this.valueType.GetValue(), expressionType: Option.New(((IBuilder<DtsxLiteral>)this.expressionType.Builder)?.Build() ?? this.expressionType.Value), textContents: this.textContents.GetValue(), trackerTokenSource: CopyTrackerToken);
                // Without an origin, a required member that was never set comes through as an
                // ArgumentNullException, which is rethrown as the base builder's missing-member
                // exception.
                try
                {
                    return DtsxEmit.Instance.VariableValue(valueType: this.valueType.GetValue(), textContents: this.textContents.GetValue(), dataType: ((IBuilder<DtsxLiteral>)this.dataType.Builder)?.Build() ?? this.dataType.Value, expressionType: ((IBuilder<DtsxLiteral>)this.expressionType.Builder)?.Build() ?? this.expressionType.Value);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

}
