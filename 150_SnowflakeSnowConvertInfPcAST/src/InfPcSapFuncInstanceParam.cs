/*
 * Represents one parameter entry as an immutable tree node with three required literals (Name,
 * Type, ValueType), an optional Value literal and a sequence of field child nodes. ReadFrom parses
 * it from an XML element and hands the parts to InfPcEmit to create the node, and WriteTo writes
 * the same element and attribute names back out. The Serializer stores and restores the five
 * members in a fixed order under its own key. The Builder collects edits and produces a new node,
 * either through Copy on an origin node or through InfPcEmit. The slot, serializer and constructor
 * code all use the same member order, so a change to one must be made in all of them.
 */
using System;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// NODE SapFuncInstanceParam.
    /// </summary>
    ///
    public class InfPcSapFuncInstanceParam: global::Snowflake.SnowConvert.InfPc.AST.InfPcCompound
    {
        /// <summary>
        /// INF_PC_LITERAL Name.
        /// </summary>
        public readonly InfPcLiteral Name;

        /// <summary>
        /// INF_PC_LITERAL Type.
        /// </summary>
        public readonly InfPcLiteral Type;

        /// <summary>
        /// INF_PC_LITERAL? Value.
        /// </summary>
        public readonly Option<InfPcLiteral> Value;

        /// <summary>
        /// INF_PC_LITERAL ValueType.
        /// </summary>
        public readonly InfPcLiteral ValueType;

        /// <summary>
        /// INF_PC_SAP_FUNC_INSTANCE_PARAM_FLD+ FuncInstanceParamFlds.
        /// </summary>
        public readonly Sequence<InfPcSapFuncInstanceParamFld> FuncInstanceParamFlds;

        /// <summary>
        /// Node name for SapFuncInstanceParam.
        /// </summary>
        public const string NodeName = "SapFuncInstanceParam";

        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key so the serialization framework can match stored data to this
        /// node type.
        /// </summary>
        private const long uniqueKey = 639276723730947907;

        /// <summary>
        /// Reads the XML representation of SapFuncInstanceParam from the reader.
        /// </summary>
        ///
        /// <param name="reader">The reader from which to read.</param>
        /// <returns>The node.</returns>
        public static new InfPcSapFuncInstanceParam ReadFrom(XmlReader reader)
        {
            // Each local stays null until its attribute is seen. A missing VALUE becomes an empty
            // Option when the node is created at the end of this method.
            InfPcLiteral Name = null;
            InfPcLiteral Type = null;
            InfPcLiteral ValueType = null;
            InfPcLiteral Value = null;

            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                // The attribute text is converted to a literal before its name is checked, so an
                // unknown attribute is still converted before the exception below is thrown.
                var value = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch (reader.Name)
                {
                case "NAME":
                        Name = value;
                        break;
                    case "TYPE":
                        Type = value;
                        break;
                    case "VALUETYPE":
                        ValueType = value;
                        break;
                    case "VALUE":
                        Value = value;
                        break;
                    default:
                        // An unknown attribute aborts the whole read. Unknown child elements, by
                        // contrast, are skipped below.
                        throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }

            // Returns the reader from the last attribute to the element itself, so that
            // IsEmptyElement and Read act on the element and not on an attribute.
            reader.MoveToElement();
            var FuncInstanceParamFlds = new List<InfPcSapFuncInstanceParamFld>();

            // A self-closing element has no end tag. In that case the single Read in the else
            // branch moves past it and the field list stays empty.
            if (!reader.IsEmptyElement)
            {
                // Moves onto the first child node. The loop below then runs until this element's
                // end tag.
                reader.Read();
                // This loop relies on each nested ReadFrom leaving the reader after the child
                // element it consumed. Otherwise the loop would stop at the wrong end tag or not
                // advance.
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (reader.Name)
                            {
                                case "SAPFUNCINSTANCEPARAMFLD":
                                    FuncInstanceParamFlds.Add(global::Snowflake.SnowConvert.InfPc.AST.InfPcSapFuncInstanceParamFld.ReadFrom(reader));
                                    break;
                                // Child elements with unknown names are not rejected: the reader
                                // skips the whole element, including any descendants, and moves
                                // on.
                                default:
                                    reader.Skip();
                                    // Skip has already moved past the element, so the loop
                                    // continues without needing the break below.
                                    continue;
                            }
                            break;
                        default:
                            // Text, whitespace and comment nodes between children are stepped over
                            // one node at a time.
                            reader.Read();
                            continue;
                    }
                }

                // Consumes this element's end tag so the caller resumes at the next sibling.
                reader.Read();
            }
            else
            {
                reader.Read();
            }
            // Arguments are passed in the order Name, Type, Value, ValueType, fields. A null Value
            // becomes an empty Option, so the node never holds a null Option.
            return InfPcEmit.Instance.CreateSapFuncInstanceParam(
                        Name,
                        Type,
                        Value != null
                            ? Option.New(Value)
                            : Option<InfPcLiteral>.Empty,
                        ValueType,
                        FuncInstanceParamFlds.ToArray());
        }

        /// <summary>
        /// Writes the XML representation of SapFuncInstanceParam to the writer.
        /// </summary>
        ///
        /// <param name="writer">The writer.</param>
        public override void WriteTo(XmlWriter writer)
        {
            // The element and attribute names match those that ReadFrom accepts, so written output
            // can be read back. ReadFrom matches attributes by name, so attribute order does not
            // matter to it.
            writer.WriteStartElement("SAPFUNCINSTANCEPARAM");
            writer.WriteAttributeString("NAME", Name.Value.AsString());
            writer.WriteAttributeString("TYPE", Type.Value.AsString());
            writer.WriteAttributeString("VALUETYPE", ValueType.Value.AsString());

            // VALUE is written only when the Option holds a literal. An absent value reads back as
            // empty.
            Value.IfSome(
                val => writer.WriteAttributeString("VALUE", val.Value.AsString()));

            // Fields are written as child elements in sequence order, which is the same order
            // ReadFrom collects them in.
            foreach (var item in FuncInstanceParamFlds)
            {
                item.WriteTo(writer);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, before the chained constructor
        /// stores anything. It either throws or returns true, so name passes through unchanged. The
        /// trailing 0 only selects the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcSapFuncInstanceParam(
            InfPcLiteral name, InfPcLiteral type, Option<InfPcLiteral> value, InfPcLiteral valueType, Sequence<InfPcSapFuncInstanceParamFld> funcInstanceParamFlds)
            : this((MemberValidation(name, type, valueType, funcInstanceParamFlds) ? name : default),
                    type, value, valueType, funcInstanceParamFlds, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            InfPcLiteral name, InfPcLiteral type, InfPcLiteral valueType, Sequence<InfPcSapFuncInstanceParamFld> funcInstanceParamFlds)
        {
            // Nulls are checked in a fixed order and only the first one is reported. For example,
            // with type and valueType both null the exception names "Type". Value is not checked
            // because it is an Option.
            var memberAsNull = name == null ? "Name"
                    : type == null ? "Type"
                    : valueType == null ? "ValueType"
                    : funcInstanceParamFlds == null ? "FuncInstanceParamFlds"
                    : default;

            if (memberAsNull != default)
            {
                throw new ArgumentNullException(memberAsNull, $"{nameof(InfPcSapFuncInstanceParam)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the members without validation. Serializer.CreateObject uses this overload, so
        /// deserialized nodes skip the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSapFuncInstanceParam(
            InfPcLiteral name, InfPcLiteral type, Option<InfPcLiteral> value, InfPcLiteral valueType, Sequence<InfPcSapFuncInstanceParamFld> funcInstanceParamFlds, int __filler)
            : base(0)
        {
            Name = name;
            Type = type;
            Value = value;
            ValueType = valueType;
            FuncInstanceParamFlds = funcInstanceParamFlds;
        }

        /// <summary>
        /// Does the same validation as the overload above, but passes location information to the
        /// base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcSapFuncInstanceParam(
            InfPcLiteral name, InfPcLiteral type, Option<InfPcLiteral> value, InfPcLiteral valueType, Sequence<InfPcSapFuncInstanceParamFld> funcInstanceParamFlds, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(name, type, valueType, funcInstanceParamFlds) ? name : default),
                                  type, value, valueType, funcInstanceParamFlds)
        { }

        /// <summary>
        /// Stores the members after the base class records the location with the error flag set to
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSapFuncInstanceParam(
            ref LocationInfo locationInfo, InfPcLiteral name, InfPcLiteral type, Option<InfPcLiteral> value, InfPcLiteral valueType, Sequence<InfPcSapFuncInstanceParamFld> funcInstanceParamFlds)
            : base( ref locationInfo, false)
        {
            Name = name;
            Type = type;
            Value = value;
            ValueType = valueType;
            FuncInstanceParamFlds = funcInstanceParamFlds;
        }

        /// <summary>
        /// Creates a node with members left null and with the error flag taken from the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSapFuncInstanceParam(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }



        /// <summary>
        /// Creates a node from raw text with all members left null. NodeFactory uses it for error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcSapFuncInstanceParam(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error. NodeFactory.CreateErrorNode uses it when only a
        /// location is known.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcSapFuncInstanceParam(ref LocationInfo locationInfo)
            : base(ref locationInfo, /*isError*/ true)
        {
        }

        /// <summary>
        /// Creates a node from a single atom. All members are left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSapFuncInstanceParam(PlainAtom node)
            : base(node)
        { }


        #region Compound Members
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return InfPcConstants.SapFuncInstanceParam; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 4 follow the declaration, constructor and serializer order, and
            // SlotCount must equal the number of cases here.
            switch (index)
            {
                case 0:
                    return slot.Fill(Name);
                case 1:
                    return slot.Fill(Type);
                case 2:
                    // The Option and the Sequence fill the slot themselves because they may hold
                    // none or several items.
                    return Value.Fill(ref slot);
                case 3:
                    return slot.Fill(ValueType);
                case 4:
                    return FuncInstanceParamFlds.Fill(ref slot);
                default:
                    // Any index outside 0 to 4 is rejected.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        [ExcludeFromCodeCoverage]
        public static Factory<InfPcSapFuncInstanceParam, Builder> Factory
        {
            get { return InfPcSapFuncInstanceParam.factory ?? (InfPcSapFuncInstanceParam.factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public InfPcSapFuncInstanceParam Copy(
            InfPcLiteral name = null, InfPcLiteral type = null, Option<InfPcLiteral>? value = null, InfPcLiteral valueType = null, Sequence<InfPcSapFuncInstanceParamFld> funcInstanceParamFlds = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current member. Because value is a nullable Option,
            // passing null keeps the existing Value, while passing an empty Option clears it.
            // Required members cannot be cleared this way.
            var copy = InfPcEmit.Instance.CreateSapFuncInstanceParam(
                                    name != null ? name : this.Name,
                            type != null ? type : this.Type,
                            value != null ? value.Value : this.Value,
                            valueType != null ? valueType : this.ValueType,
                            funcInstanceParamFlds != null ? funcInstanceParamFlds : this.FuncInstanceParamFlds);
            // Records the link between this node and the copy through the optional token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member goes through the replacer context, and the node is rebuilt from the
            // results using the same argument order as ReadFrom.
            var name = ctx.Apply<InfPcLiteral>(Name);
            var type = ctx.Apply<InfPcLiteral>(Type);
            var value = ctx.Apply<InfPcLiteral>(Value);
            var valueType = ctx.Apply<InfPcLiteral>(ValueType);
            var funcInstanceParamFlds = ctx.Apply<InfPcSapFuncInstanceParamFld>(FuncInstanceParamFlds);
            return InfPcEmit.Instance.CreateSapFuncInstanceParam(name, type, value, valueType, funcInstanceParamFlds);
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<InfPcSapFuncInstanceParam, Builder>
        {
            /// <summary>
            /// Gives the generic factory a way to create error nodes from a location or from raw
            /// text, and a Builder seeded from an existing node.
            /// </summary>
            protected override InfPcSapFuncInstanceParam CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcSapFuncInstanceParam(ref location);
            }

            protected override InfPcSapFuncInstanceParam CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcSapFuncInstanceParam(text);
            }

            public override Builder CreateBuilder(InfPcSapFuncInstanceParam node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfPcSapFuncInstanceParam>
        {
            public override long Key { get { return InfPcSapFuncInstanceParam.uniqueKey; } }

            protected override void WriteChildren(InfPcSapFuncInstanceParam node, SerializerContext ctx)
            {
                // The write order Name, Type, Value, ValueType, fields must match the read order
                // in CreateObject.
                ctx.Write<InfPcLiteral>(node.Name);
                ctx.Write<InfPcLiteral>(node.Type);
                node.Value.Serialize(ctx);
                ctx.Write<InfPcLiteral>(node.ValueType);
                node.FuncInstanceParamFlds.Serialize(ctx);
            }

            protected override InfPcSapFuncInstanceParam CreateObject(SerializerContext ctx)
            {
                // Reads members in the same order they were written and uses the filler overload,
                // which does no null validation.
                return new InfPcSapFuncInstanceParam(
                    (InfPcLiteral)ctx.Read(),
                    (InfPcLiteral)ctx.Read(),
                    Option<InfPcLiteral>.Read(ctx),
                    (InfPcLiteral)ctx.Read(),
                    Sequence<InfPcSapFuncInstanceParamFld>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcSapFuncInstanceParam>
        {
            /// <summary>
            /// The accessors are static, so all Builder instances share them. Each is created on
            /// first use, and its delegate returns a reference to the given builder's own member
            /// field.
            /// </summary>
            private static MemberAccessor<InfPcLiteral, Builder> nameAccessor;
            private static MemberAccessor<InfPcLiteral, Builder> typeAccessor;
            private static MemberAccessor<InfPcLiteral, Builder> valueAccessor;
            private static MemberAccessor<InfPcLiteral, Builder> valueTypeAccessor;

            Member<InfPcLiteral> name;
            Member<InfPcLiteral> type;
            Member<InfPcLiteral> valueType;
            Member<InfPcLiteral> value;
            Sequence<InfPcSapFuncInstanceParamFld> funcInstanceParamFlds;
            SequenceBuilder<InfPcSapFuncInstanceParamFld> funcInstanceParamFldsBuilder;

            public Builder(InfPcSapFuncInstanceParam origin = default)
                : base(origin)
            {
                // A null origin gives a blank builder with no member set. Value is copied only
                // when present, so an absent value leaves the member unset.
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                    this.type.Value = origin.Type;
                    if (origin.Value.HasValue)
                    {
                        this.value.Value = origin.Value.Value;
                    }
                    this.valueType.Value = origin.ValueType;
                    // Only the sequence is kept here. Its builder is created later, on first
                    // access.
                    this.funcInstanceParamFlds = origin.FuncInstanceParamFlds;
                }
            }

            /// <summary>
            /// Gets the kind of node this <see cref="Builder"/> builds.
            /// </summary>
            ///
            public override int TypeId
            {
                get { return InfPcConstants.SapFuncInstanceParam; }
            }

            public InfPcLiteral Name
            {
                // The required members reject null at assignment. The Value setter below accepts
                // null because that member is optional.
                set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
                get { return name.Value; }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: InfPcLiteral
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: InfPcLiteral
            {
                name.SetBuilder(builder, this);
            }
            
            public MemberProxy<InfPcLiteral> GetNameSlot()
            {
                return CreateMemberProxy(this, nameAccessor ?? (nameAccessor = new MemberAccessor<InfPcLiteral, Builder>(
                    delegate (Builder builder) { return ref builder.name; }
                )));
            }

            public InfPcLiteral Type
            {
                set { type.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Type value can't be null."), this); }
                get { return type.Value; }
            }

            public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: InfPcLiteral
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref type);
            }

            public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: InfPcLiteral
            {
                type.SetBuilder(builder, this);
            }
            
            public MemberProxy<InfPcLiteral> GetTypeSlot()
            {
                return CreateMemberProxy(this, typeAccessor ?? (typeAccessor = new MemberAccessor<InfPcLiteral, Builder>(
                    delegate (Builder builder) { return ref builder.type; }
                )));
            }

            public InfPcLiteral Value
            {
                // The field is named through this.value because value is the setter's implicit
                // parameter.
                set { this.value.SetValue(value, this); }
                get { return this.value.Value; }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: InfPcLiteral
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: InfPcLiteral
            {
                value.SetBuilder(builder, this);
            }
            
            public MemberProxy<InfPcLiteral> GetValueSlot()
            {
                return CreateMemberProxy(this, valueAccessor ?? (valueAccessor = new MemberAccessor<InfPcLiteral, Builder>(
                    delegate (Builder builder) { return ref builder.value; }
                )));
            }

            public InfPcLiteral ValueType
            {
                set { valueType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ValueType value can't be null."), this); }
                get { return valueType.Value; }
            }

            public TBuilder GetValueTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: InfPcLiteral
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref valueType);
            }

            public void SetValueTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: InfPcLiteral
            {
                valueType.SetBuilder(builder, this);
            }
            
            public MemberProxy<InfPcLiteral> GetValueTypeSlot()
            {
                return CreateMemberProxy(this, valueTypeAccessor ?? (valueTypeAccessor = new MemberAccessor<InfPcLiteral, Builder>(
                    delegate (Builder builder) { return ref builder.valueType; }
                )));
            }

            public SequenceBuilder<InfPcSapFuncInstanceParamFld> FuncInstanceParamFldsBuilder
            {
                get
                {
                    // Created from the current sequence on first access and then reused until
                    // FuncInstanceParamFlds is assigned.
                    if (funcInstanceParamFldsBuilder == null)
                        funcInstanceParamFldsBuilder = CreateSequenceBuilder(funcInstanceParamFlds);
                    return funcInstanceParamFldsBuilder;
                }
            }

            public Sequence<InfPcSapFuncInstanceParamFld> FuncInstanceParamFlds
            {
                set
                {
                    funcInstanceParamFlds = value;
                    // Marks the builder as changed, then drops any sequence builder so that
                    // BuildImpl uses the newly assigned sequence and not edits to the old one.
                    SetModified();
                    funcInstanceParamFldsBuilder = null;
                }
                get
                {
                    return funcInstanceParamFlds;
                }
            }

            /// <summary>
            /// Creates a new instance of <see cref="InfPcSapFuncInstanceParam"/> using the information
            /// stored in this <see cref="Builder"/>.
            /// </summary>
            ///
            protected override InfPcSapFuncInstanceParam BuildImpl()
            {
                // With an origin, the node is built through Copy. An unset optional value falls
                // back to the member's stored value, and the pending field builder takes
                // precedence over the stored sequence.
                if (Origin != null)
                {
                    return Origin.Copy(
                                        name.GetValue(),
					type.GetValue(),
					value.HasValue ? Option.New(value.GetValue()) : value.Value,
					valueType.GetValue(),
					funcInstanceParamFldsBuilder != null ? funcInstanceParamFldsBuilder.Build() : funcInstanceParamFlds,
                    CopyTrackerToken);
                }

                try {
                    // This factory method takes ValueType before Value, which is a different order
                    // from CreateSapFuncInstanceParam. Swapping these arguments would store the
                    // literals in the wrong members.
                    return InfPcEmit.Instance.SapFuncInstanceParam(
                       name.GetValue(),
                       type.GetValue(),
                       valueType.GetValue(),
                       value.HasValue ? value.GetValue(): value.Value,
                       funcInstanceParamFldsBuilder != null ? funcInstanceParamFldsBuilder.Build() : funcInstanceParamFlds);
                }
                catch (ArgumentNullException e) {
                    // An ArgumentNullException from a required member left unset is converted into
                    // the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
