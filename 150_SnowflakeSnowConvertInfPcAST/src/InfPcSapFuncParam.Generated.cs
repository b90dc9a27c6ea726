/*
 * Models one SapFuncParam node of the InfPc syntax tree as eleven literal members. Name, Type and
 * SubType are required, and the other eight are wrapped in Option. ReadFrom turns an XML element's
 * attributes into literals and hands them to the InfPcEmit factory. WriteTo writes the same
 * attributes back and leaves out optional ones that hold no value. The nested Serializer and
 * GetSlot both walk the members in one fixed order. Every member field is readonly, so Copy,
 * Replace and the Builder always produce a new node instead of changing an existing one. The
 * internal constructors reject a null required member, while the protected ones assign without any
 * check.
 */
using System;
using Extensions = Snowflake.SnowConvert.InfPc.Tools.Extensions;
namespace Snowflake.SnowConvert.InfPc.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection.Emit;
    using System.Xml;
    /// <summary>
    /// Each member is a readonly field assigned only in a constructor, so any change means building
    /// a new node. An error node made through NodeFactory assigns no member, so its fields keep
    /// their defaults and Name, Type and SubType are null there.
    /// </summary>
    public class InfPcSapFuncParam : InfPcCompound
    {
        /// <summary>
        /// Required member. The validating constructors throw ArgumentNullException when it is
        /// null, and WriteTo writes its attribute unconditionally.
        /// </summary>
        public readonly InfPcLiteral Name;
        public readonly InfPcLiteral Type;
        /// <summary>
        /// Optional member. When the Option holds no value, WriteTo writes no attribute for it and
        /// GetSlot fills the slot through the Option rather than directly.
        /// </summary>
        public readonly Option<InfPcLiteral> IsReference;
        public readonly InfPcLiteral SubType;
        public readonly Option<InfPcLiteral> Def;
        public readonly Option<InfPcLiteral> DataType;
        public readonly Option<InfPcLiteral> Precision;
        public readonly Option<InfPcLiteral> Scale;
        public readonly Option<InfPcLiteral> IsOptional;
        public readonly Option<InfPcLiteral> DefaultValue;
        public readonly Option<InfPcLiteral> Order;
        /// <summary>
        /// Created on the first read of the Factory property and reused by every later read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Key of the nested Serializer; being a compile-time constant, every
        /// Serializer instance reports the same value.
        /// </summary>
        private const long uniqueKey = 639276723730952646L;
        #region Xml node definition
        /// <summary>
        /// ReadFrom never compares the current element's name with this constant; it reads the
        /// attributes of whatever element the reader is positioned on.
        /// </summary>
        public const string NodeName = "SapFuncParam";
        /// <summary>
        /// Expects the reader on the node's start tag and leaves it past the node. Each attribute
        /// becomes a literal stored under its upper-case name. For example, an element carrying
        /// only NAME, TYPE and SUBTYPE fills those three locals and passes the other eight as null.
        /// Names are matched case-sensitively, so a lower-case "name" falls to the default case and
        /// throws.
        /// </summary>
        public static InfPcSapFuncParam ReadFrom(XmlReader reader)
        {
            // Each local stays null when its attribute is absent, and the factory call at the end
            // receives it unchanged.
            InfPcLiteral Name_Mapped = null;
            InfPcLiteral Type_Mapped = null;
            InfPcLiteral IsReference_Mapped = default;
            InfPcLiteral SubType_Mapped = null;
            InfPcLiteral Def_Mapped = default;
            InfPcLiteral DataType_Mapped = default;
            InfPcLiteral Precision_Mapped = default;
            InfPcLiteral Scale_Mapped = default;
            InfPcLiteral IsOptional_Mapped = default;
            InfPcLiteral DefaultValue_Mapped = default;
            InfPcLiteral Order_Mapped = default;
            // Attributes are visited by index. MoveToAttribute leaves the reader on an attribute
            // node, which is why MoveToElement must follow the loop.
            for (int i = 0; i < reader.AttributeCount; i += 1)
            {
                reader.MoveToAttribute(i);
                // Each value, including PRECISION and SCALE, is turned into a literal from its raw
                // attribute string; nothing is parsed into a number here.
                var value = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch (reader.Name)
                {
                    case "NAME":
                        Name_Mapped = value;
                        break;
                    case "TYPE":
                        Type_Mapped = value;
                        break;
                    case "REFERENCE":
                        IsReference_Mapped = value;
                        break;
                    case "SUBTYPE":
                        SubType_Mapped = value;
                        break;
                    case "DEF":
                        Def_Mapped = value;
                        break;
                    case "DATATYPE":
                        DataType_Mapped = value;
                        break;
                    case "PRECISION":
                        Precision_Mapped = value;
                        break;
                    case "SCALE":
                        Scale_Mapped = value;
                        break;
                    case "OPTIONAL":
                        IsOptional_Mapped = value;
                        break;
                    case "DEFAULT":
                        DefaultValue_Mapped = value;
                        break;
                    case "ORDER":
                        Order_Mapped = value;
                        break;
                    // An unknown attribute aborts the whole read instead of being skipped.
                    // Supporting a new attribute therefore needs a case here and a matching write
                    // in WriteTo.
                    default:
                        throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            // Moves back from the last attribute to its element, so IsEmptyElement and
            // ReadStartElement look at the element itself.
            reader.MoveToElement();
            // A self-closing element has no end tag, so one Read moves past it. The
            // ReadStartElement/ReadEndElement pair below would instead look for an end tag that is
            // not there.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                // The arguments here go Name, Type, SubType, then IsReference. That differs from
                // the constructor and CreateSapFuncParam, where IsReference comes before SubType,
                // so swapped arguments are easy to introduce when editing either call.
                return InfPcEmit.Instance.SapFuncParam(Name_Mapped, Type_Mapped, SubType_Mapped, IsReference_Mapped, Def_Mapped, DataType_Mapped, Precision_Mapped, Scale_Mapped, IsOptional_Mapped, DefaultValue_Mapped, Order_Mapped);
            }
            // For an element with separate start and end tags, the start tag is consumed and the
            // end tag must come next. ReadEndElement skips whitespace and comments but throws
            // XmlException on any child element, so the node accepts no content.
            reader.ReadStartElement();
            reader.ReadEndElement();
            return InfPcEmit.Instance.SapFuncParam(Name_Mapped, Type_Mapped, SubType_Mapped, IsReference_Mapped, Def_Mapped, DataType_Mapped, Precision_Mapped, Scale_Mapped, IsOptional_Mapped, DefaultValue_Mapped, Order_Mapped);
        }
        /// <summary>
        /// Writes the required attributes first and then each optional one only if present. A node
        /// read by ReadFrom and written back keeps the same set of attributes, but their order
        /// follows this method, not the input.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("SAPFUNCPARAM");
            // Name, Type and SubType are dereferenced without a check, so this method needs a node
            // built with all three required members, not an error node.
            writer.WriteAttributeString("NAME", Name.Value.AsString());
            writer.WriteAttributeString("TYPE", Type.Value.AsString());
            writer.WriteAttributeString("SUBTYPE", SubType.Value.AsString());
            // IfSome runs the lambda only when the Option holds a value, so an absent member
            // produces no attribute at all rather than an empty one.
            IsReference.IfSome(value => writer.WriteAttributeString("REFERENCE", value.Value.AsString()));
            Def.IfSome(value => writer.WriteAttributeString("DEF", value.Value.AsString()));
            DataType.IfSome(value => writer.WriteAttributeString("DATATYPE", value.Value.AsString()));
            Precision.IfSome(value => writer.WriteAttributeString("PRECISION", value.Value.AsString()));
            Scale.IfSome(value => writer.WriteAttributeString("SCALE", value.Value.AsString()));
            IsOptional.IfSome(value => writer.WriteAttributeString("OPTIONAL", value.Value.AsString()));
            DefaultValue.IfSome(value => writer.WriteAttributeString("DEFAULT", value.Value.AsString()));
            Order.IfSome(value => writer.WriteAttributeString("ORDER", value.Value.AsString()));
            writer.WriteEndElement();
        }
        #endregion
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes name
        /// through; it exists to run the check before any field is assigned. The trailing 0 selects
        /// the protected overload whose extra int parameter keeps its signature distinct from this
        /// one.
        /// </summary>
        [ExcludeFromCodeCoverage()]//Generated Constructor
        internal InfPcSapFuncParam(InfPcLiteral name, InfPcLiteral type, Option<InfPcLiteral> isReference, InfPcLiteral subType, Option<InfPcLiteral> def, Option<InfPcLiteral> dataType, Option<InfPcLiteral> precision, Option<InfPcLiteral> scale, Option<InfPcLiteral> isOptional, Option<InfPcLiteral> defaultValue, Option<InfPcLiteral> order)
            : this(MemberValidation(name, type, subType) ? name : null, type, isReference, subType, def, dataType, precision, scale, isOptional, defaultValue, order, 0)
        {
        }
        /// <summary>
        /// Checks Name, Type and SubType in that order and reports only the first null one. For
        /// example, if Type and SubType are both null, the exception's parameter name is "Type".
        /// The casts to object make these plain reference comparisons, so an == operator defined on
        /// the literal type plays no part.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(InfPcLiteral name, InfPcLiteral type, InfPcLiteral subType)
        {
            var errorMember = (object)name == null ? "Name"
                : (object)type == null ? "Type"
                : (object)subType == null ? "SubType"
                : null;
            if (errorMember is not null)
            {
                throw new ArgumentNullException(errorMember, "InfPcSapFuncParam must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without validation and passes 0 to the base constructor. Serializer.CreateObject
        /// builds nodes through this overload, so deserialized nodes skip the null check on
        /// required members.
        /// </summary>
        [ExcludeFromCodeCoverage()]//Generated Constructor
        protected InfPcSapFuncParam(InfPcLiteral name, InfPcLiteral type, Option<InfPcLiteral> isReference, InfPcLiteral subType, Option<InfPcLiteral> def, Option<InfPcLiteral> dataType, Option<InfPcLiteral> precision, Option<InfPcLiteral> scale, Option<InfPcLiteral> isOptional, Option<InfPcLiteral> defaultValue, Option<InfPcLiteral> order, int __filler)
            : base(0)
        {
            Name = name;
            Type = type;
            IsReference = isReference;
            SubType = subType;
            Def = def;
            DataType = dataType;
            Precision = precision;
            Scale = scale;
            IsOptional = isOptional;
            DefaultValue = defaultValue;
            Order = order;
        }

        /// <summary>
        /// Runs the same validation as the first internal constructor, then forwards the source
        /// location by ref to the location-carrying protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]//Generated Constructor
        internal InfPcSapFuncParam(InfPcLiteral name, InfPcLiteral type, Option<InfPcLiteral> isReference, InfPcLiteral subType, Option<InfPcLiteral> def, Option<InfPcLiteral> dataType, Option<InfPcLiteral> precision, Option<InfPcLiteral> scale, Option<InfPcLiteral> isOptional, Option<InfPcLiteral> defaultValue, Option<InfPcLiteral> order, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, type, subType) ? name : null, type, isReference, subType, def, dataType, precision, scale, isOptional, defaultValue, order)
        {
        }

        /// <summary>
        /// The location-carrying counterpart of the filler constructor. It performs no validation
        /// and passes false as the second base argument, the flag that the isError constructor
        /// below forwards.
        /// </summary>
        [ExcludeFromCodeCoverage()]//Generated Constructor
        protected InfPcSapFuncParam(ref LocationInfo locationInfo, InfPcLiteral name, InfPcLiteral type, Option<InfPcLiteral> isReference, InfPcLiteral subType, Option<InfPcLiteral> def, Option<InfPcLiteral> dataType, Option<InfPcLiteral> precision, Option<InfPcLiteral> scale, Option<InfPcLiteral> isOptional, Option<InfPcLiteral> defaultValue, Option<InfPcLiteral> order)
            : base(ref locationInfo, false)
        {
            Name = name;
            Type = type;
            IsReference = isReference;
            SubType = subType;
            Def = def;
            DataType = dataType;
            Precision = precision;
            Scale = scale;
            IsOptional = isOptional;
            DefaultValue = defaultValue;
            Order = order;
        }

        /// <summary>
        /// The error-node constructors that follow assign no member field, so every field keeps its
        /// default value.
        /// </summary>
        [ExcludeFromCodeCoverage()]//Generated Constructor
        protected InfPcSapFuncParam(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage()]//Generated Constructor
        protected internal InfPcSapFuncParam(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// NodeFactory.CreateErrorNode(ref location) uses this overload. It passes true as the
        /// error flag, unlike the member-setting location constructor, which passes false.
        /// </summary>
        [ExcludeFromCodeCoverage()]//Generated Constructor
        protected internal InfPcSapFuncParam(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage()]//Generated Constructor
        protected InfPcSapFuncParam(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage()]
        protected override int AstType { get { return InfPcConstants.SapFuncParam; } }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Name);
                case 1: return slot.Fill(Type);
                case 2: return IsReference.Fill(ref slot);
                case 3: return slot.Fill(SubType);
                case 4: return Def.Fill(ref slot);
                case 5: return DataType.Fill(ref slot);
                case 6: return Precision.Fill(ref slot);
                case 7: return Scale.Fill(ref slot);
                case 8: return IsOptional.Fill(ref slot);
                case 9: return DefaultValue.Fill(ref slot);
                case 10: return Order.Fill(ref slot);
                // Any index outside 0 to 10, including a negative one, throws ArgumentException.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount { get { return 11; } }

        [ExcludeFromCodeCoverage()]
        #region Factory infrastructure
        public static Factory<InfPcSapFuncParam, InfPcSapFuncParam.Builder> Factory
        {
            // ??= stores a new factory only while the field is still null; every later read
            // returns the stored instance.
            get { return factory ??= new NodeFactory(); }
        }

        /// <summary>
        /// A null argument means keep the current value: required members fall back through ??, and
        /// optional ones through Nullable.HasValue. To clear an optional member, pass an Option
        /// without a value, because null means keep. A required member can never be set to null
        /// this way. For example, Copy(scale: s) changes only Scale and copies the other ten
        /// members.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public InfPcSapFuncParam Copy(InfPcLiteral name = null, InfPcLiteral type = null, Option<InfPcLiteral>? isReference = default, InfPcLiteral subType = null, Option<InfPcLiteral>? def = default, Option<InfPcLiteral>? dataType = default, Option<InfPcLiteral>? precision = default, Option<InfPcLiteral>? scale = default, Option<InfPcLiteral>? isOptional = default, Option<InfPcLiteral>? defaultValue = default, Option<InfPcLiteral>? order = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // CreateSapFuncParam takes IsReference before SubType, the same order as the
            // constructor. This is unlike the SapFuncParam call used by ReadFrom and BuildImpl.
            var resultNode = InfPcEmit.Instance.CreateSapFuncParam(name ?? this.Name, type ?? this.Type, isReference.HasValue ? isReference.Value : this.IsReference, subType ?? this.SubType, def.HasValue ? def.Value : this.Def, dataType.HasValue ? dataType.Value : this.DataType, precision.HasValue ? precision.Value : this.Precision, scale.HasValue ? scale.Value : this.Scale, isOptional.HasValue ? isOptional.Value : this.IsOptional, defaultValue.HasValue ? defaultValue.Value : this.DefaultValue, order.HasValue ? order.Value : this.Order);
            // The new node is passed to TrackCopy together with the caller's token source. The
            // source is null unless supplied; BuildImpl supplies its CopyTrackerToken here.
            TrackCopy(resultNode, trackerTokenSource);
            return resultNode;
        }
        /// <summary>
        /// Applies the context to all eleven members in constructor order. It always creates a new
        /// node through CreateSapFuncParam, even when the context changes no member.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx) => InfPcEmit.Instance.CreateSapFuncParam(ctx.Apply(Name), ctx.Apply(Type), ctx.Apply(IsReference), ctx.Apply(SubType), ctx.Apply(Def), ctx.Apply(DataType), ctx.Apply(Precision), ctx.Apply(Scale), ctx.Apply(IsOptional), ctx.Apply(DefaultValue), ctx.Apply(Order));
        /// <summary>
        /// Provides the two error-node shapes, one from a source location and one from raw text,
        /// plus a builder seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<InfPcSapFuncParam, InfPcSapFuncParam.Builder>
        {
            protected override InfPcSapFuncParam CreateErrorNode(ref LocationInfo location) => new InfPcSapFuncParam(ref location);

            protected override InfPcSapFuncParam CreateErrorNode(Sequence<PlainAtom> text) => new InfPcSapFuncParam(text);

            public override InfPcSapFuncParam.Builder CreateBuilder(InfPcSapFuncParam node) => new InfPcSapFuncParam.Builder(node);
        }

        /// <summary>
        /// Exported through System.ComponentModel.Composition under the ISerializerDelegate
        /// contract, so a composition container can find it by that type.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfPcSapFuncParam>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must equal CreateObject's read order: Name, Type, IsReference,
            /// SubType, Def, DataType, Precision, Scale, IsOptional, DefaultValue, Order. Moving
            /// one write without moving the matching read would shift every later value into the
            /// wrong member.
            /// </summary>
            protected override void WriteChildren(InfPcSapFuncParam node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.Type);
                node.IsReference.Serialize(ctx);
                ctx.Write(node.SubType);
                node.Def.Serialize(ctx);
                node.DataType.Serialize(ctx);
                node.Precision.Serialize(ctx);
                node.Scale.Serialize(ctx);
                node.IsOptional.Serialize(ctx);
                node.DefaultValue.Serialize(ctx);
                node.Order.Serialize(ctx);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the eleven reads happen in the order
            /// written. The final 0 selects the non-validating constructor. A read value that is
            /// not an InfPcLiteral makes the cast throw InvalidCastException.
            /// </summary>
            protected override InfPcSapFuncParam CreateObject(SerializerContext ctx) =>
                new InfPcSapFuncParam((InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), (InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), 0);
        }
        #endregion

        /// <summary>
        /// The mutable counterpart of the node. Each member has a slot that can hold a value or a
        /// nested builder, and BuildImpl turns the slots into a new immutable node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<InfPcSapFuncParam>
        {
            /// <summary>
            /// One slot per node member, declared in the same order as the node's fields.
            /// </summary>
            private BaseBuilder.Member<InfPcLiteral> Name_Mapped;
            private BaseBuilder.Member<InfPcLiteral> Type_Mapped;
            private BaseBuilder.Member<InfPcLiteral> IsReference_Mapped;
            private BaseBuilder.Member<InfPcLiteral> SubType_Mapped;
            private BaseBuilder.Member<InfPcLiteral> Def_Mapped;
            private BaseBuilder.Member<InfPcLiteral> DataType_Mapped;
            private BaseBuilder.Member<InfPcLiteral> Precision_Mapped;
            private BaseBuilder.Member<InfPcLiteral> Scale_Mapped;
            private BaseBuilder.Member<InfPcLiteral> IsOptional_Mapped;
            private BaseBuilder.Member<InfPcLiteral> DefaultValue_Mapped;
            private BaseBuilder.Member<InfPcLiteral> Order_Mapped;

            /// <summary>
            /// With an origin, the slots start from its members, but an optional member is copied
            /// only when its Option has a value, so an absent member leaves its slot unset. Without
            /// an origin, every slot starts empty.
            /// </summary>
            public Builder(InfPcSapFuncParam origin = null) : base(origin)
            {
                if (origin != null)
                {
                    Name_Mapped.Value = origin.Name;
                    Type_Mapped.Value = origin.Type;
                    if (origin.IsReference.HasValue)
                    {
                        IsReference_Mapped.Value = origin.IsReference.Value;
                    }
                    SubType_Mapped.Value = origin.SubType;
                    if (origin.Def.HasValue)
                    {
                        Def_Mapped.Value = origin.Def.Value;
                    }
                    if (origin.DataType.HasValue)
                    {
                        DataType_Mapped.Value = origin.DataType.Value;
                    }
                    if (origin.Precision.HasValue)
                    {
                        Precision_Mapped.Value = origin.Precision.Value;
                    }
                    if (origin.Scale.HasValue)
                    {
                        Scale_Mapped.Value = origin.Scale.Value;
                    }
                    if (origin.IsOptional.HasValue)
                    {
                        IsOptional_Mapped.Value = origin.IsOptional.Value;
                    }
                    if (origin.DefaultValue.HasValue)
                    {
                        DefaultValue_Mapped.Value = origin.DefaultValue.Value;
                    }
                    if (origin.Order.HasValue)
                    {
                        Order_Mapped.Value = origin.Order.Value;
                    }
                }
            }

            /// <summary>
            /// Must return the same constant as the node's AstType.
            /// </summary>
            public override int TypeId
            {
                get { return InfPcConstants.SapFuncParam; }
            }
            /// <summary>
            /// Name == InfPcSapFuncParam.Name
            /// </summary>
            public InfPcLiteral Name
            {
                get => Name_Mapped.Value;
                // Required members reject null as soon as it is assigned. The optional setters,
                // such as IsReference, accept null.
                set => Name_Mapped.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
            }
            /// <summary>
            /// Name == InfPcSapFuncParam.Name
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Builds a nested builder for the slot through the given factory; the slot is
                // passed by ref so GetBuilder can store the builder in the field itself.
                return GetBuilder(factory, ref Name_Mapped);
            }
            /// <summary>
            /// Name == InfPcSapFuncParam.Name
            /// </summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                // Stores a nested builder in the slot. BuildImpl later obtains the Name value from
                // the slot through GetValue.
                Name_Mapped.SetBuilder(builder, this);
            }
            /// <summary>
            /// Name == InfPcSapFuncParam.Name
            /// </summary>
            public MemberProxy<InfPcLiteral> GetNameSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes this
                // builder's slot in place.
                return CreateMemberProxy(this, static (Builder self) => ref self.Name_Mapped);
            }

            /// <summary>
            /// Type == InfPcSapFuncParam.Type
            /// </summary>
            public InfPcLiteral Type
            {
                get => Type_Mapped.Value;
                set => Type_Mapped.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Type value can't be null."), this);
            }
            /// <summary>
            /// Type == InfPcSapFuncParam.Type
            /// </summary>
            public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref Type_Mapped);
            }
            /// <summary>
            /// Type == InfPcSapFuncParam.Type
            /// </summary>
            public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                Type_Mapped.SetBuilder(builder, this);
            }
            /// <summary>
            /// Type == InfPcSapFuncParam.Type
            /// </summary>
            public MemberProxy<InfPcLiteral> GetTypeSlot()
            {
                return CreateMemberProxy(this, static (Builder self) => ref self.Type_Mapped);
            }

            /// <summary>
            /// IsReference == InfPcSapFuncParam.IsReference
            /// </summary>
            public InfPcLiteral IsReference
            {
                get => IsReference_Mapped.Value;
                // Accepts null, unlike the Name, Type and SubType setters.
                set => IsReference_Mapped.SetValue(value, this);
            }
            /// <summary>
            /// IsReference == InfPcSapFuncParam.IsReference
            /// </summary>
            public TBuilder GetIsReferenceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref IsReference_Mapped);
            }
            /// <summary>
            /// IsReference == InfPcSapFuncParam.IsReference
            /// </summary>
            public void SetIsReferenceBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                IsReference_Mapped.SetBuilder(builder, this);
            }
            /// <summary>
            /// IsReference == InfPcSapFuncParam.IsReference
            /// </summary>
            public MemberProxy<InfPcLiteral> GetIsReferenceSlot()
            {
                return CreateMemberProxy(this, static (Builder self) => ref self.IsReference_Mapped);
            }

            /// <summary>
            /// SubType == InfPcSapFuncParam.SubType
            /// </summary>
            public InfPcLiteral SubType
            {
                get => SubType_Mapped.Value;
                set => SubType_Mapped.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SubType value can't be null."), this);
            }
            /// <summary>
            /// SubType == InfPcSapFuncParam.SubType
            /// </summary>
            public TBuilder GetSubTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref SubType_Mapped);
            }
            /// <summary>
            /// SubType == InfPcSapFuncParam.SubType
            /// </summary>
            public void SetSubTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                SubType_Mapped.SetBuilder(builder, this);
            }
            /// <summary>
            /// SubType == InfPcSapFuncParam.SubType
            /// </summary>
            public MemberProxy<InfPcLiteral> GetSubTypeSlot()
            {
                return CreateMemberProxy(this, static (Builder self) => ref self.SubType_Mapped);
            }

            /// <summary>
            /// Def == InfPcSapFuncParam.Def
            /// </summary>
            public InfPcLiteral Def
            {
                get => Def_Mapped.Value;
                set => Def_Mapped.SetValue(value, this);
            }
            /// <summary>
            /// Def == InfPcSapFuncParam.Def
            /// </summary>
            public TBuilder GetDefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref Def_Mapped);
            }
            /// <summary>
            /// Def == InfPcSapFuncParam.Def
            /// </summary>
            public void SetDefBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                Def_Mapped.SetBuilder(builder, this);
            }
            /// <summary>
            /// Def == InfPcSapFuncParam.Def
            /// </summary>
            public MemberProxy<InfPcLiteral> GetDefSlot()
            {
                return CreateMemberProxy(this, static (Builder self) => ref self.Def_Mapped);
            }

            /// <summary>
            /// DataType == InfPcSapFuncParam.DataType
            /// </summary>
            public InfPcLiteral DataType
            {
                get => DataType_Mapped.Value;
                set => DataType_Mapped.SetValue(value, this);
            }
            /// <summary>
            /// DataType == InfPcSapFuncParam.DataType
            /// </summary>
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref DataType_Mapped);
            }
            /// <summary>
            /// DataType == InfPcSapFuncParam.DataType
            /// </summary>
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                DataType_Mapped.SetBuilder(builder, this);
            }
            /// <summary>
            /// DataType == InfPcSapFuncParam.DataType
            /// </summary>
            public MemberProxy<InfPcLiteral> GetDataTypeSlot()
            {
                return CreateMemberProxy(this, static (Builder self) => ref self.DataType_Mapped);
            }

            /// <summary>
            /// Precision == InfPcSapFuncParam.Precision
            /// </summary>
            public InfPcLiteral Precision
            {
                get => Precision_Mapped.Value;
                set => Precision_Mapped.SetValue(value, this);
            }
            /// <summary>
            /// Precision == InfPcSapFuncParam.Precision
            /// </summary>
            public TBuilder GetPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref Precision_Mapped);
            }
            /// <summary>
            /// Precision == InfPcSapFuncParam.Precision
            /// </summary>
            public void SetPrecisionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                Precision_Mapped.SetBuilder(builder, this);
            }
            /// <summary>
            /// Precision == InfPcSapFuncParam.Precision
            /// </summary>
            public MemberProxy<InfPcLiteral> GetPrecisionSlot()
            {
                return CreateMemberProxy(this, static (Builder self) => ref self.Precision_Mapped);
            }

            /// <summary>
            /// Scale == InfPcSapFuncParam.Scale
            /// </summary>
            public InfPcLiteral Scale
            {
                get => Scale_Mapped.Value;
                set => Scale_Mapped.SetValue(value, this);
            }
            /// <summary>
            /// Scale == InfPcSapFuncParam.Scale
            /// </summary>
            public TBuilder GetScaleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref Scale_Mapped);
            }
            /// <summary>
            /// Scale == InfPcSapFuncParam.Scale
            /// </summary>
            public void SetScaleBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                Scale_Mapped.SetBuilder(builder, this);
            }
            /// <summary>
            /// Scale == InfPcSapFuncParam.Scale
            /// </summary>
            public MemberProxy<InfPcLiteral> GetScaleSlot()
            {
                return CreateMemberProxy(this, static (Builder self) => ref self.Scale_Mapped);
            }

            /// <summary>
            /// IsOptional == InfPcSapFuncParam.IsOptional
            /// </summary>
            public InfPcLiteral IsOptional
            {
                get => IsOptional_Mapped.Value;
                set => IsOptional_Mapped.SetValue(value, this);
            }
            /// <summary>
            /// IsOptional == InfPcSapFuncParam.IsOptional
            /// </summary>
            public TBuilder GetIsOptionalBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref IsOptional_Mapped);
            }
            /// <summary>
            /// IsOptional == InfPcSapFuncParam.IsOptional
            /// </summary>
            public void SetIsOptionalBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                IsOptional_Mapped.SetBuilder(builder, this);
            }
            /// <summary>
            /// IsOptional == InfPcSapFuncParam.IsOptional
            /// </summary>
            public MemberProxy<InfPcLiteral> GetIsOptionalSlot()
            {
                return CreateMemberProxy(this, static (Builder self) => ref self.IsOptional_Mapped);
            }

            /// <summary>
            /// DefaultValue == InfPcSapFuncParam.DefaultValue
            /// </summary>
            public InfPcLiteral DefaultValue
            {
                get => DefaultValue_Mapped.Value;
                set => DefaultValue_Mapped.SetValue(value, this);
            }
            /// <summary>
            /// DefaultValue == InfPcSapFuncParam.DefaultValue
            /// </summary>
            public TBuilder GetDefaultValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref DefaultValue_Mapped);
            }
            /// <summary>
            /// DefaultValue == InfPcSapFuncParam.DefaultValue
            /// </summary>
            public void SetDefaultValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                DefaultValue_Mapped.SetBuilder(builder, this);
            }
            /// <summary>
            /// DefaultValue == InfPcSapFuncParam.DefaultValue
            /// </summary>
            public MemberProxy<InfPcLiteral> GetDefaultValueSlot()
            {
                return CreateMemberProxy(this, static (Builder self) => ref self.DefaultValue_Mapped);
            }

            /// <summary>
            /// Order == InfPcSapFuncParam.Order
            /// </summary>
            public InfPcLiteral Order
            {
                get => Order_Mapped.Value;
                // Accepts null like the other optional setters.
                set => Order_Mapped.SetValue(value, this);
            }
            /// <summary>
            /// Order == InfPcSapFuncParam.Order
            /// </summary>
            public TBuilder GetOrderBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref Order_Mapped);
            }
            /// <summary>
            /// Order == InfPcSapFuncParam.Order
            /// </summary>
            public void SetOrderBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                Order_Mapped.SetBuilder(builder, this);
            }
            /// <summary>
            /// Order == InfPcSapFuncParam.Order
            /// </summary>
            public MemberProxy<InfPcLiteral> GetOrderSlot()
            {
                return CreateMemberProxy(this, static (Builder self) => ref self.Order_Mapped);
            }

            /// <summary>
            /// Takes one of two paths. With an Origin, the node is rebuilt through Origin.Copy;
            /// otherwise a fresh node comes from InfPcEmit. For each optional member, a nested
            /// builder takes precedence: Builder?.Build() runs first, and Value is used only when
            /// there is no builder or Build returns null.
            /// </summary>
            protected override InfPcSapFuncParam BuildImpl()
            {
                if (Origin != null)
                {
                    // Every optional argument is wrapped by Option.New, so each Nullable passed to
                    // Copy has a value, and Copy takes all optional members from the builder
                    // rather than from the origin. Required members go through Copy's ??, so a
                    // null from GetValue falls back to the origin's value.
                    return Origin.Copy(Name_Mapped.GetValue(), Type_Mapped.GetValue(), Option.New(IsReference_Mapped.Builder?.Build() ?? IsReference_Mapped.Value), SubType_Mapped.GetValue(), Option.New(Def_Mapped.Builder?.Build() ?? Def_Mapped.Value), Option.New(DataType_Mapped.Builder?.Build() ?? DataType_Mapped.Value), Option.New(Precision_Mapped.Builder?.Build() ?? Precision_Mapped.Value), Option.New(Scale_Mapped.Builder?.Build() ?? Scale_Mapped.Value), Option.New(IsOptional_Mapped.Builder?.Build() ?? IsOptional_Mapped.Value), Option.New(DefaultValue_Mapped.Builder?.Build() ?? DefaultValue_Mapped.Value), Option.New(Order_Mapped.Builder?.Build() ?? Order_Mapped.Value), trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Uses the same SubType-before-IsReference argument order as ReadFrom. An
                        // ArgumentNullException raised on this path is rethrown through
                        // GetMissingMemberException; the Origin path has no such wrapping.
                        return InfPcEmit.Instance.SapFuncParam(Name_Mapped.GetValue(), Type_Mapped.GetValue(), SubType_Mapped.GetValue(), IsReference_Mapped.Builder?.Build() ?? IsReference_Mapped.Value, Def_Mapped.Builder?.Build() ?? Def_Mapped.Value, DataType_Mapped.Builder?.Build() ?? DataType_Mapped.Value, Precision_Mapped.Builder?.Build() ?? Precision_Mapped.Value, Scale_Mapped.Builder?.Build() ?? Scale_Mapped.Value, IsOptional_Mapped.Builder?.Build() ?? IsOptional_Mapped.Value, DefaultValue_Mapped.Builder?.Build() ?? DefaultValue_Mapped.Value, Order_Mapped.Builder?.Build() ?? Order_Mapped.Value);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
