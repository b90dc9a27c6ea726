/*
 * Models a parameter element of a package as an immutable syntax tree node and converts it between
 * XML, the binary serializer and an editable builder. ReadFrom turns each attribute into a literal
 * and each Property child into a node. WriteTo does the reverse. The constructor chain, GetSlot,
 * Copy, Replace and the Serializer all handle the same eight members, so adding or reordering a
 * member means updating each of them in step. The Builder holds each member as either a value or a
 * nested builder. It rebuilds a node either as a copy of its origin node or from scratch.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Dtsx.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
    /// Abstract Syntax Tree (AST) representation of a Data Transformation Services (DTSX)
    /// package parameter.
    /// </summary>
    public class DtsxPackageParameter : DtsxCompound
    {
        /// <summary>
        /// CreationName, DataType, DTSID, ObjectName and Property are required and are checked for
        /// null by the validating constructors. Description, Required and Sensitive are Option
        /// values and may be absent.
        /// </summary>
        public readonly DtsxLiteral CreationName;
        public readonly DtsxLiteral DataType;
        public readonly Option<DtsxLiteral> Description;
        public readonly DtsxLiteral DTSID;
        public readonly DtsxLiteral ObjectName;
        public readonly Option<DtsxLiteral> Required;
        public readonly Option<DtsxLiteral> Sensitive;
        /// <summary>
        /// Holds the Property child elements in the order they appeared in the XML, and WriteTo
        /// writes them back in that same order.
        /// </summary>
        public readonly Sequence<DtsxPackageParameterProperty> Property;

        public const string NodeName = "PackageParameter";

        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key, which identifies this node type to the serialization
        /// framework, so it must not collide with any other serializer's key.
        /// </summary>
        private const long uniqueKey = 639276723910307170L;

        /// <summary>
        /// Reads the parameter from its XML element. Attributes and Property children are looked up
        /// in the Utils.Dts namespace, so an unqualified attribute of the same name is not found.
        /// </summary>
        public static DtsxPackageParameter ReadFrom(System.Xml.Linq.XElement element)
        {
            // When the attribute is missing, the null-conditional leaves the local as null instead
            // of creating a literal. Every attribute below follows the same pattern.
            DtsxLiteral creationName = element.Attribute(Utils.Dts + "CreationName")
                ?.Let(att => DtsxEmit.Instance.LiteralString(att.Value));
            DtsxLiteral dataType = element.Attribute(Utils.Dts + "DataType")
                ?.Let(att => DtsxEmit.Instance.LiteralString(att.Value));
            DtsxLiteral description = element.Attribute(Utils.Dts + "Description")
                ?.Let(att => DtsxEmit.Instance.LiteralString(att.Value));
            DtsxLiteral dtsid = element.Attribute(Utils.Dts + "DTSID")
                ?.Let(att => DtsxEmit.Instance.LiteralString(att.Value));
            DtsxLiteral objectName = element.Attribute(Utils.Dts + "ObjectName")
                ?.Let(att => DtsxEmit.Instance.LiteralString(att.Value));
            DtsxLiteral required = element.Attribute(Utils.Dts + "Required")
                ?.Let(att => DtsxEmit.Instance.LiteralString(att.Value));
            DtsxLiteral sensitive = element.Attribute(Utils.Dts + "Sensitive")
                ?.Let(att => DtsxEmit.Instance.LiteralString(att.Value));
            // Reads every Property child of the element, not just the first, and keeps document
            // order. If there are none, the result is an empty array.
            DtsxPackageParameterProperty[] property 
                = element.Elements(Utils.Dts + "Property")
                .Select(DtsxPackageParameterProperty.ReadFrom).ToArray();

            // The arguments here go in the order required members first, then optional ones, which
            // differs from the field order that the constructors use. BuildImpl calls this method
            // with the same order.
            return DtsxEmit.Instance.PackageParameter(
                creationName, dataType, dtsid, objectName, 
                description, required, sensitive, property);
        }

        /// <summary>
        /// Writes only this element's attributes and children. The caller must already have opened
        /// the element, because the writer attaches these attributes to the element that is
        /// currently open.
        /// </summary>
        public override void WriteTo(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("CreationName", Utils.Dts.NamespaceName, CreationName.Value.AsString());
            writer.WriteAttributeString("DataType", Utils.Dts.NamespaceName, DataType.Value.AsString());
            
            // Optional attributes are written only when present, so an absent Description produces
            // no attribute at all rather than an empty one.
            Description.IfSome((@desc) => 
                writer.WriteAttributeString("Description", Utils.Dts.NamespaceName, @desc.Value.AsString()));
            
            writer.WriteAttributeString("DTSID", Utils.Dts.NamespaceName, DTSID.Value.AsString());
            writer.WriteAttributeString("ObjectName", Utils.Dts.NamespaceName, ObjectName.Value.AsString());
            
            Required.IfSome((@req) =>
                writer.WriteAttributeString("Required", Utils.Dts.NamespaceName, @req.Value.AsString()));
            
            Sensitive.IfSome((@sens) =>
                writer.WriteAttributeString("Sensitive", Utils.Dts.NamespaceName, @sens.Value.AsString()));

            // The Property children come after every attribute because XmlWriter rejects attribute
            // writes once child content has started. Each child gets its own start and end
            // element, and the child's WriteTo fills in its contents.
            foreach (DtsxPackageParameterProperty property in Property)
            {
                writer.WriteStartElement("Property", Utils.Dts.NamespaceName);
                property.WriteTo(writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// A constructor body cannot run code before the call to the chained constructor, so
        /// validation runs inside the argument list. MemberValidation either throws or returns
        /// true, in which case creationName is passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxPackageParameter(DtsxLiteral creationName, DtsxLiteral dataType, Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral objectName, Option<DtsxLiteral> @required, Option<DtsxLiteral> sensitive, Sequence<DtsxPackageParameterProperty> property)
            : this(MemberValidation(creationName, dataType, dTSID, objectName, property) ? creationName : null, dataType, description, dTSID, objectName, @required, sensitive, property, 0)
        {
        }

        /// <summary>
        /// Checks the required members in a fixed order and reports only the first null one. For
        /// example, if both dataType and objectName are null, the exception names DataType.
        /// Optional members are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DtsxLiteral creationName, DtsxLiteral dataType, DtsxLiteral dTSID, DtsxLiteral objectName, Sequence<DtsxPackageParameterProperty> property)
        {
            string missingMember = creationName is null ? "CreationName"
                : dataType is null ? "DataType"
                : dTSID is null ? "DTSID"
                : objectName is null ? "ObjectName"
                : property is null ? "Property"
                : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "DtsxPackageParameter must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The trailing int parameter only makes this overload's signature differ from the internal
        /// validating one. This overload does no validation, and the Serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxPackageParameter(DtsxLiteral creationName, DtsxLiteral dataType, Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral objectName, Option<DtsxLiteral> @required, Option<DtsxLiteral> sensitive, Sequence<DtsxPackageParameterProperty> property, int __filler)
            : base(0)
        {
            CreationName = creationName;
            DataType = dataType;
            Description = description;
            DTSID = dTSID;
            ObjectName = objectName;
            Required = @required;
            Sensitive = sensitive;
            Property = property;
        }

        [ExcludeFromCodeCoverage]
        internal DtsxPackageParameter(DtsxLiteral creationName, DtsxLiteral dataType, Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral objectName, Option<DtsxLiteral> @required, Option<DtsxLiteral> sensitive, Sequence<DtsxPackageParameterProperty> property, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(creationName, dataType, dTSID, objectName, property) ? creationName : null, dataType, description, dTSID, objectName, @required, sensitive, property)
        {
        }

        /// <summary>
        /// This is the location-carrying counterpart of the filler constructor. It passes false to
        /// the base constructor, which marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxPackageParameter(ref LocationInfo locationInfo, DtsxLiteral creationName, DtsxLiteral dataType, Option<DtsxLiteral> description, DtsxLiteral dTSID, DtsxLiteral objectName, Option<DtsxLiteral> @required, Option<DtsxLiteral> sensitive, Sequence<DtsxPackageParameterProperty> property)
            : base(ref locationInfo, false)
        {
            CreationName = creationName;
            DataType = dataType;
            Description = description;
            DTSID = dTSID;
            ObjectName = objectName;
            Required = @required;
            Sensitive = sensitive;
            Property = property;
        }

        /// <summary>
        /// Lets subclasses choose the isError flag themselves. No members are assigned here, so all
        /// fields keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxPackageParameter(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal DtsxPackageParameter(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// NodeFactory uses this overload to build an error node at a source location. It passes
        /// true for the error flag and leaves every member unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxPackageParameter(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DtsxPackageParameter(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.PackageParameter;

        /// <summary>
        /// Exposes the members by position, from 0 to 7, in the same order as the fields and the
        /// Serializer. Required members fill the slot directly. Options, and the Property sequence,
        /// fill it through their own Fill methods. Any index of 8 or more, or a negative index,
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(CreationName);
                case 1:
                    return slot.Fill(DataType);
                case 2:
                    return Description.Fill(ref slot);
                case 3:
                    return slot.Fill(DTSID);
                case 4:
                    return slot.Fill(ObjectName);
                case 5:
                    return Required.Fill(ref slot);
                case 6:
                    return Sensitive.Fill(ref slot);
                case 7:
                    return Property.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 8;

        [ExcludeFromCodeCoverage]
        public static Factory<DtsxPackageParameter, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// A null or missing argument keeps the current value. The nullable Option parameters tell
        /// "not given" apart from "given as empty", so passing an empty Option clears an optional
        /// member, while leaving it out keeps it. A required member cannot be cleared this way,
        /// because null means keep the current value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxPackageParameter Copy(DtsxLiteral creationName = null, DtsxLiteral dataType = null, Option<DtsxLiteral>? description = default, DtsxLiteral dTSID = null, DtsxLiteral objectName = null, Option<DtsxLiteral>? @required = default, Option<DtsxLiteral>? sensitive = default, Sequence<DtsxPackageParameterProperty> property = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            DtsxPackageParameter copy = DtsxEmit.Instance.CreatePackageParameter(
                creationName ?? CreationName,
                dataType ?? DataType,
                description.HasValue ? description.Value : Description,
                dTSID ?? DTSID,
                objectName ?? ObjectName,
                @required.HasValue ? @required.Value : Required,
                sensitive.HasValue ? sensitive.Value : Sensitive,
                property ?? Property);
            // Records the relationship between this node and its copy, using the token source if
            // one is given.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return DtsxEmit.Instance.CreatePackageParameter(
                ctx.Apply<DtsxLiteral>(CreationName),
                ctx.Apply<DtsxLiteral>(DataType),
                ctx.Apply<DtsxLiteral>(Description),
                ctx.Apply<DtsxLiteral>(DTSID),
                ctx.Apply<DtsxLiteral>(ObjectName),
                ctx.Apply<DtsxLiteral>(Required),
                ctx.Apply<DtsxLiteral>(Sensitive),
                ctx.Apply<DtsxPackageParameterProperty>(Property));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxPackageParameter, Builder>
        {
            protected override DtsxPackageParameter CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxPackageParameter(ref location);
            }

            protected override DtsxPackageParameter CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxPackageParameter(text);
            }

            public override Builder CreateBuilder(DtsxPackageParameter node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF (System.ComponentModel.Composition) discover this
        /// serializer as an ISerializerDelegate. WriteChildren and CreateObject must handle the
        /// members in exactly the same order and with the same encoding, either plain or Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxPackageParameter>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(DtsxPackageParameter node, SerializerContext ctx)
            {
                ctx.Write<DtsxLiteral>(node.CreationName);
                ctx.Write<DtsxLiteral>(node.DataType);
                node.Description.Serialize(ctx);
                ctx.Write<DtsxLiteral>(node.DTSID);
                ctx.Write<DtsxLiteral>(node.ObjectName);
                node.Required.Serialize(ctx);
                node.Sensitive.Serialize(ctx);
                node.Property.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members back in the order that WriteChildren wrote them. It calls the
            /// filler constructor, which skips MemberValidation, so deserialized data is not
            /// null-checked here.
            /// </summary>
            protected override DtsxPackageParameter CreateObject(SerializerContext ctx)
            {
                return new DtsxPackageParameter(
                    (DtsxLiteral)ctx.Read(),
                    (DtsxLiteral)ctx.Read(),
                    Option<DtsxLiteral>.Read(ctx),
                    (DtsxLiteral)ctx.Read(),
                    (DtsxLiteral)ctx.Read(),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Sequence<DtsxPackageParameterProperty>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// An editable form of the node. Each scalar member can hold either a literal value or a
        /// nested builder, while Property is kept as a sequence with a builder that is created when
        /// first requested.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxPackageParameter>
        {
            private BaseBuilder.Member<DtsxLiteral> creationName;
            private BaseBuilder.Member<DtsxLiteral> dataType;
            private BaseBuilder.Member<DtsxLiteral> description;
            private BaseBuilder.Member<DtsxLiteral> dTSID;
            private BaseBuilder.Member<DtsxLiteral> objectName;
            private BaseBuilder.Member<DtsxLiteral> @required;
            private BaseBuilder.Member<DtsxLiteral> sensitive;
            private Sequence<DtsxPackageParameterProperty> property;
            private SequenceBuilder<DtsxPackageParameterProperty> propertyBuilder;

            /// <summary>
            /// When an origin is given, the builder starts from the origin's values. Optional
            /// members are copied only when present, so absent ones stay unset in the builder.
            /// </summary>
            public Builder(DtsxPackageParameter origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    creationName.Value = origin.CreationName;
                    dataType.Value = origin.DataType;
                    if (origin.Description.HasValue)
                    {
                        description.Value = origin.Description.Value;
                    }
                    dTSID.Value = origin.DTSID;
                    objectName.Value = origin.ObjectName;
                    if (origin.Required.HasValue)
                    {
                        @required.Value = origin.Required.Value;
                    }
                    if (origin.Sensitive.HasValue)
                    {
                        sensitive.Value = origin.Sensitive.Value;
                    }
                    property = origin.Property;
                }
            }

            public override int TypeId => DtsxConstants.PackageParameter;

            /// <summary>
            /// The setters of required members reject null immediately. Passing this to SetValue
            /// lets the member report the change to its owning builder.
            /// </summary>
            public DtsxLiteral CreationName
            {
                get => creationName.Value;
                set => creationName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CreationName value can't be null."), this);
            }

            public TBuilder GetCreationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns the nested builder for this member, created through the given factory.
                // Edits to the nested builder take effect when the result is built.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref creationName);
            }

            public void SetCreationNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                creationName.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetCreationNameSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes this
                // builder's own storage instead of a copy of the struct.
                return CreateMemberProxy<Builder, DtsxLiteral>(this, (Builder builder) => ref builder.creationName);
            }

            public DtsxLiteral DataType
            {
                get => dataType.Value;
                set => dataType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DataType value can't be null."), this);
            }

            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref dataType);
            }

            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                dataType.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetDataTypeSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, (Builder builder) => ref builder.dataType);
            }

            public DtsxLiteral Description
            {
                get => description.Value;
                // Unlike the required members, an optional member's setter accepts null.
                set => description.SetValue(value, this);
            }

            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref description);
            }

            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                description.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetDescriptionSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, (Builder builder) => ref builder.description);
            }

            public DtsxLiteral DTSID
            {
                get => dTSID.Value;
                set => dTSID.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DTSID value can't be null."), this);
            }

            public TBuilder GetDTSIDBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref dTSID);
            }

            public void SetDTSIDBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                dTSID.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetDTSIDSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, (Builder builder) => ref builder.dTSID);
            }

            public DtsxLiteral ObjectName
            {
                get => objectName.Value;
                set => objectName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ObjectName value can't be null."), this);
            }

            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref objectName);
            }

            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                objectName.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetObjectNameSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, (Builder builder) => ref builder.objectName);
            }

            public DtsxLiteral Required
            {
                get => @required.Value;
                set => @required.SetValue(value, this);
            }

            public TBuilder GetRequiredBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref @required);
            }

            public void SetRequiredBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                @required.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetRequiredSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, (Builder builder) => ref builder.@required);
            }

            public DtsxLiteral Sensitive
            {
                get => sensitive.Value;
                set => sensitive.SetValue(value, this);
            }

            public TBuilder GetSensitiveBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref sensitive);
            }

            public void SetSensitiveBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : DtsxLiteral
            {
                sensitive.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public MemberProxy<DtsxLiteral> GetSensitiveSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, (Builder builder) => ref builder.sensitive);
            }

            /// <summary>
            /// Created on first access from whatever sequence is in property at that moment. Later
            /// edits go through this sequence builder.
            /// </summary>
            public SequenceBuilder<DtsxPackageParameterProperty> PropertyBuilder
                => propertyBuilder ??= CreateSequenceBuilder<DtsxPackageParameterProperty>(property);

            public Sequence<DtsxPackageParameterProperty> Property
            {
                get => property;
                set
                {
                    // Assigning a new sequence drops the cached sequence builder, so the next
                    // access to PropertyBuilder wraps the new sequence instead of editing the
                    // replaced one.
                    property = value;
                    SetModified();
                    propertyBuilder = null;
                }
            }

            /// <summary>
            /// For each member, a nested builder, if there is one, takes precedence over the stored
            /// value, because of the order of the ?? operator.
            /// </summary>
            protected override DtsxPackageParameter BuildImpl()
            {
                // When the builder started from a node, the result is made through Origin.Copy, so
                // the copy is tracked against that node through CopyTrackerToken.
                if (Origin is not null)
                {
                    return Origin.Copy(
                        creationName.GetValue(),
                        dataType.GetValue(),
                        Option.New<DtsxLiteral>(((IBuilder<DtsxLiteral>)description.Builder)?.Build() ?? description.Value),
                        dTSID.GetValue(),
                        objectName.GetValue(),
                        Option.New<DtsxLiteral>(((IBuilder<DtsxLiteral>)@required.Builder)?.Build() ?? @required.Value),
                        Option.New<DtsxLiteral>(((IBuilder<DtsxLiteral>)sensitive.Builder)?.Build() ?? sensitive.Value),
                        ((BaseBuilder<Sequence<DtsxPackageParameterProperty>>)propertyBuilder)?.Build() ?? property,
                        CopyTrackerToken);
                }
                // Without an origin, the node is created from scratch. Any ArgumentNullException
                // raised while it is created, such as a required member still unset, is turned
                // into the builder's missing-member exception.
                try
                {
                    return DtsxEmit.Instance.PackageParameter(
                        creationName.GetValue(),
                        dataType.GetValue(),
                        dTSID.GetValue(),
                        objectName.GetValue(),
                        ((IBuilder<DtsxLiteral>)description.Builder)?.Build() ?? description.Value,
                        ((IBuilder<DtsxLiteral>)@required.Builder)?.Build() ?? @required.Value,
                        ((IBuilder<DtsxLiteral>)sensitive.Builder)?.Build() ?? sensitive.Value,
                        ((BaseBuilder<Sequence<DtsxPackageParameterProperty>>)propertyBuilder)?.Build() ?? property);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
