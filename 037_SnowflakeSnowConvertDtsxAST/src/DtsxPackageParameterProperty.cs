using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ComponentModel.Composition;
using System.Xml;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Dtsx.Tools;
using static Snowflake.SnowConvert.Dtsx.Tools.Extensions;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public class DtsxPackageParameterProperty: DtsxCompound
    {
        /// <summary>
        /// Readonly field that represents the data type of the <see cref="DtsxPackageParameterProperty"/>.
        /// </summary>
        public readonly Option<DtsxLiteral> DataType;

        /// <summary>
        /// Readonly field that represents the name of the <see cref="DtsxPackageParameterProperty"/>.
        /// </summary>
        public readonly DtsxLiteral Name;

        /// <summary>
        /// Readonly field that represents the contents of the <see cref="DtsxPackageParameterProperty"/>.
        /// </summary>
        public readonly DtsxLiteral TextContents;
        
        /// <summary>
        /// Readonly field that represents a the subnode <see cref="DtsxPackageParameterPropertyEncryptedValueProperty"/> of the <see cref="DtsxPackageParameterProperty"/>.
        /// </summary>
        public readonly Sequence<DtsxPackageParameterPropertyEncryptedValueProperty> Property;

        /// <summary>
        /// Constant that stores the name of the <see cref="DtsxPackageParameterProperty"/> element.
        /// </summary>
        public const string NodeName = "PackageParameterProperty";

        private static NodeFactory factory;

        /// <summary>
        /// Identifies this node type to the serializer. It must stay unique among serializer
        /// delegates and stable, or trees serialized earlier can no longer be read.
        /// </summary>
        private const long uniqueKey = 639276723910309206L;
        
        #region Node Read from XML
        
        /// <summary>
        /// Creates an instance of <see cref="DtsxPackageParameterProperty"/> node reading the XML information from an XML element node.
        /// </summary>
        /// <param name="element">XML element that contains the node information.</param>
        /// <returns>A node instance of the corresponding type <see cref="DtsxPackageParameterProperty"/>.</returns>
        public static DtsxPackageParameterProperty ReadFrom(XElement element)
        {
            // DataType is optional: a missing dts:DataType attribute yields null, which becomes an
            // empty option.
            var dataType = element.Attribute(Utils.Dts + "DataType") is not null ? element.Attribute(Utils.Dts + "DataType").Let(att => DtsxEmit.Instance.LiteralString(att.Value)) : null;
            // Name is only read when the dts:Name attribute exists. When it does not, null reaches
            // the factory, which is expected to reject it because Name is mandatory.
            var name = element.Attribute(Utils.Dts + "Name") is not null ? element.Attribute(Utils.Dts + "Name").Let(att => DtsxEmit.Instance.LiteralString(att.Value)) : null;
            // element.Value joins all descendant text, so text inside the child Property elements
            // is included here as well. An empty element yields an empty literal, not null.
            var textContents = DtsxEmit.Instance.LiteralString(element.Value);
            // Only dts:Property children are read. Other child elements are ignored, and their
            // order is kept.
            var property = element.Elements(Utils.Dts + "Property").Select(DtsxPackageParameterPropertyEncryptedValueProperty.ReadFrom).ToArray();
            return DtsxEmit.Instance.PackageParameterProperty(name, textContents, dataType, property);
        }
        #endregion
        
        #region Node Write to XML
        /// <summary>
        /// Writes the current instance of <see cref="DtsxPackageParameterProperty"/> with its child members to an <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="writer">XML writer where the node information is going to be written.</param>
        public override void WriteTo(XmlWriter writer)
        {
            // The attribute is written only when DataType has a value, which mirrors ReadFrom.
            DataType.IfSome(dt => writer.WriteAttributeString("DataType", Utils.Dts.NamespaceName, dt.Value.AsString()));
            writer.WriteAttributeString("Name", Utils.Dts.NamespaceName, Name.Value.AsString());
            // Text is skipped when it is empty, so no empty text node is added. Reading the result
            // back gives an empty literal again. With child properties the text already holds
            // theirs, which they write themselves, so it is not written twice.
            if (Property.Count == 0 && !string.IsNullOrEmpty(TextContents.Value.AsString()))
            {
                writer.WriteString(TextContents.Value.AsString());
            }
            // Each child is wrapped in its own Property element here, because the child's WriteTo
            // writes only its contents.
            foreach (var property in Property)
            {
                writer.WriteStartElement("Property", Utils.Dts.NamespaceName);
                property.WriteTo(writer);
                writer.WriteEndElement();
            }
        }
        #endregion

        #region General AST Methods
        /// <summary>
        /// Validates the creation parameters on the construction phase. If a parameter is null or invalid it will throw an exception and it will not create the node.
        /// </summary>
        /// <param name="name">Required node member.</param>
        /// <param name="textContents">Required node member.</param>
        /// <param name="property">Required node member.</param>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            DtsxLiteral name,
            DtsxLiteral textContents,
            Sequence<DtsxPackageParameterPropertyEncryptedValueProperty> property)
        {
            // Checks in a fixed order and reports only the first null member. DataType is not
            // checked because it is optional.
            var mandatoryMember96 = name == null ? "Name" : textContents == null ? "TextContents" : property == null ? "Property" : null;
            if (mandatoryMember96 != null)
            {
                throw new ArgumentNullException(mandatoryMember96, "DtsxPackageParameterProperty must not contain null members.");
            }
            return true;
        }


        /// <summary>
        /// Constructor of the class it will set the child nodes, literal tokens and trivia information on the base constructor.
        /// </summary>
        // Added: the forms DtsxEmit creates this node with (not in the first commit).
        internal DtsxPackageParameterProperty(Option<DtsxLiteral> dataType, DtsxLiteral name, DtsxLiteral textContents, Sequence<DtsxPackageParameterPropertyEncryptedValueProperty> property) : this(dataType, name, textContents, property, 0) { }
        internal DtsxPackageParameterProperty(Option<DtsxLiteral> dataType, DtsxLiteral name, DtsxLiteral textContents, Sequence<DtsxPackageParameterPropertyEncryptedValueProperty> property, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, dataType, name, textContents, property) { }

        [ExcludeFromCodeCoverage]
        protected DtsxPackageParameterProperty(Option<DtsxLiteral> dataType, DtsxLiteral name, DtsxLiteral textContents, Sequence<DtsxPackageParameterPropertyEncryptedValueProperty> property, int __filler)
            : base(0)
        {
            DataType = dataType;
            Name = name;
            TextContents = textContents;
            Property = property;
        }
        
        /// <summary>
        /// Constructor of the class it will set the child nodes, literal tokens and trivia information on the base constructor.
        /// </summary>
        /// <param name="locationInfo">Location information of the current node.</param>
        [ExcludeFromCodeCoverage]
        protected DtsxPackageParameterProperty(ref LocationInfo locationInfo, Option<DtsxLiteral> dataType, DtsxLiteral name, DtsxLiteral textContents, Sequence<DtsxPackageParameterPropertyEncryptedValueProperty> property)
            : base(ref locationInfo, false)
        {
            DataType = dataType;
            Name = name;
            TextContents = textContents;
            Property = property;
        }

        /// <summary>
        /// Constructor of the class that uses a location and an error flag.
        /// </summary>
        /// <param name="locationInfo">Location information of the current node.</param>
        /// <param name="isError">Flag that defines if the node is an error or not.</param>
        [ExcludeFromCodeCoverage]
        protected DtsxPackageParameterProperty(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Constructor of the class that uses the parsed text of the node.
        /// </summary>
        /// <param name="text"><see cref="Sequence{T}"/> of the <see cref="PlainAtom"/> type that represents the parsed text of the node.</param>
        [ExcludeFromCodeCoverage]
        protected internal DtsxPackageParameterProperty(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Constructor of the class that sets an error node with a location.
        /// </summary>
        /// <param name="locationInfo">Location information of the current node.</param>
        [ExcludeFromCodeCoverage]
        protected internal DtsxPackageParameterProperty(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        /// <summary>
        /// Constructor of the class with a <see cref="PlainAtom"/>
        /// </summary>
        /// <param name="node">Text contents of the current node.</param>
        [ExcludeFromCodeCoverage]
        protected DtsxPackageParameterProperty(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Gets the AST type identifier of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return DtsxConstants.PackageParameterProperty; } }

        /// <summary>
        /// Gets the indexer of the slot elements.
        /// </summary>
        /// <param name="index">Index of the required node.</param>
        /// <param name="slot">Output parameter where the node is going to be the current slot element.</param>
        /// <returns>The given current <see cref="ICompound"/> at the specified index.</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow the declaration order DataType, Name, TextContents, Property,
            // and must stay in step with SlotCount.
            switch (index)
            {
                case 0: return DataType.Fill(ref slot);
                case 1: return slot.Fill(Name);
                case 2: return slot.Fill(TextContents);
                case 3: return Property.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets the slot count of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// Internal Node property to store all the specialized <see cref="IAstNode"/> instance methods that improve the AST tree behavior.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<DtsxPackageParameterProperty, Builder> Factory
        {
            // Created lazily on first access. The null check is not synchronized, so concurrent
            // first calls may each build a factory; factories carry no state, so either result
            // works.
            get { return DtsxPackageParameterProperty.factory ?? (DtsxPackageParameterProperty.factory = new NodeFactory()); }
        }
        /// <summary>
        /// Wrapper to modify or create an instance of the node through the <see cref="DtsxEmit"/> singleton.
        /// </summary>
        /// <param name="dataType">Wrapper value if required to set a new value to the field.</param>
        /// <param name="name">Wrapper value if required to set a new value to the field.</param>
        /// <param name="textContents">Wrapper value if required to set a new value to the field.</param>
        /// <param name="property">Wrapper value if required to set a new value to the child sequence nodes.</param>
        /// <param name="trackerTokenSource"><see cref="ICopyTrackerTokenSource"/> tracker to track the copy process.</param>
        [ExcludeFromCodeCoverage]
        public DtsxPackageParameterProperty Copy(
            Option<DtsxLiteral>? dataType = null,
            DtsxLiteral name = null,
            DtsxLiteral textContents = null,
            Sequence<DtsxPackageParameterPropertyEncryptedValueProperty> property = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current value". For DataType a nullable Option is
            // needed so that an explicitly empty option can still clear the value.
            var copy = DtsxEmit.Instance.CreatePackageParameterProperty(
                dataType.HasValue ? dataType.Value : this.DataType,
                name ?? this.Name,
                textContents ?? this.TextContents,
                property ?? this.Property);
            // Records the copy relation so tracking code can map the new node back to this one.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// Replaces the tree of the current <see cref="DtsxPackageParameterProperty"/> calculating the replacement of the subnodes of the tree adding, removing or replacing the subtrees.
        /// </summary>
        /// <param name="ctx">Context of the application of the <see cref="Replacer"/>.</param>
        /// <returns>The <see cref="DtsxPackageParameterProperty"/> node with the replaced subtree.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each member goes through the replacer context so that replacements inside subtrees
            // are applied before the node is rebuilt.
            return
                DtsxEmit.Instance.CreatePackageParameterProperty(
                    dataType: ctx.Apply(this.DataType),
                    name: ctx.Apply(this.Name),
                    textContents: ctx.Apply(this.TextContents),
                    property: ctx.Apply(this.Property));
        }
        
        /// <summary>
        /// Serializer of the <see cref="DtsxPackageParameterProperty"/> node, it inherits the compound serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxPackageParameterProperty>
        {
            /// <summary>
            /// Returns the class-wide key so every serialized DtsxPackageParameterProperty is
            /// tagged the same way.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(DtsxPackageParameterProperty node, SerializerContext ctx)
            {
                // The write order here is the wire format read back by CreateObject, so the two
                // methods must change together.
                node.DataType.Serialize(ctx);
                ctx.Write(node.Name);
                ctx.Write(node.TextContents);
                node.Property.Serialize(ctx);
            }

            [ExcludeFromCodeCoverage]
            protected override DtsxPackageParameterProperty CreateObject(SerializerContext ctx)
            {
                // Reads children in the same order WriteChildren writes them: DataType option,
                // Name, TextContents, then the Property sequence. Changing either method alone
                // breaks round-tripping of serialized trees.
                return new DtsxPackageParameterProperty(
                Option<DtsxLiteral>.Read(ctx),
                (DtsxLiteral) ctx.Read(),
                (DtsxLiteral) ctx.Read(),
                Sequence<DtsxPackageParameterPropertyEncryptedValueProperty>.Read(ctx),
				0);
            }
        }

        /// <summary>
        /// <see cref="IAstNode"/> instance factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxPackageParameterProperty, Builder>
        {
            protected override DtsxPackageParameterProperty CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxPackageParameterProperty(ref location);
            }

            protected override DtsxPackageParameterProperty CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxPackageParameterProperty(text);
            }

            public override Builder CreateBuilder(DtsxPackageParameterProperty node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region AST Builder

        /// <summary>
        /// <see cref="IAstBuilder{IAstNode}"/> values instance of the current node to allow modification of the tree in a secure context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<DtsxPackageParameterProperty>
        {
            private BaseBuilder.Member<DtsxLiteral> dataType;
            private BaseBuilder.Member<DtsxLiteral> name;
            private BaseBuilder.Member<DtsxLiteral> textContents;
            private Sequence<DtsxPackageParameterPropertyEncryptedValueProperty> property;
            private SequenceBuilder<DtsxPackageParameterPropertyEncryptedValueProperty> propertyBuilder;
            
            public Builder(DtsxPackageParameterProperty origin = null) : base(origin)
            {
                if(origin != null)
                {
                    // The builder's dataType member stays unset when the origin has no DataType.
                    if(origin.DataType.HasValue)
                        dataType.Value = origin.DataType.Value;
                    name.Value = origin.Name;
                    textContents.Value = origin.TextContents;
                    // The sequence is shared with the origin. A sequence builder is only created
                    // when PropertyBuilder is first accessed.
                    property = origin.Property;
                }
            }

            public override int TypeId { get { return DtsxConstants.PackageParameterProperty;} }

            public DtsxLiteral DataType
            {
                get { return dataType.Value; }
                set { dataType.SetValue(value, this); }
            }
            
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> { 
                return GetBuilder(factory, ref dataType);
            }
            
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                dataType.SetBuilder(builder, this);
            }
            
            public MemberProxy<DtsxLiteral> GetDataTypeSlot()
            {
                return BaseBuilder.CreateMemberProxy(this,  (builder) => 
                    ref builder.dataType);
            }
            
            public DtsxLiteral Name
            {
                get { return name.Value; }
                // Name is mandatory, so null is rejected here rather than when Build runs.
                set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }
            
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> { 
                return GetBuilder(factory, ref name);
            }
            
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                name.SetBuilder(builder, this);
            }
            
            public MemberProxy<DtsxLiteral> GetNameSlot()
            {
                return BaseBuilder.CreateMemberProxy(this,  (builder) => 
                    ref builder.name);
            }
            
            public DtsxLiteral TextContents
            {
                get { return textContents.Value; }
                // TextContents is mandatory, just like Name.
                set { textContents.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TextContents value can't be null."), this); }
            }
            
            public TBuilder GetTextContentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> { 
                return GetBuilder(factory, ref textContents);
            }
            
            public void SetTextContentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                textContents.SetBuilder(builder, this);
            }
            
            public MemberProxy<DtsxLiteral> GetTextContentsSlot()
            {
                return BaseBuilder.CreateMemberProxy(this,  (builder) => 
                    ref builder.textContents);
            }

            public SequenceBuilder<DtsxPackageParameterPropertyEncryptedValueProperty> PropertyBuilder
            {
                // Created lazily from the current sequence. When it exists, BuildImpl uses its
                // result in place of the property field.
                get { return propertyBuilder ?? (propertyBuilder = CreateSequenceBuilder(property)); }
            }

            public Sequence<DtsxPackageParameterPropertyEncryptedValueProperty> Property
            {
                get { return property; }
                set
                {
                    // Assigning a new sequence discards any pending sequence builder, so edits
                    // made through the old builder are dropped.
                    property = value;
                    SetModified();
                    propertyBuilder = null;
                }
            }
            
            protected override DtsxPackageParameterProperty BuildImpl()
            {
                if(Origin != null)
                {
                    // When an origin exists, the node is rebuilt through Copy so that the copy is
                    // tracked. Option.New wraps the DataType, so a null DataType presumably ends
                    // up as an empty option.
                    return Origin.Copy(
                        dataType: Option.New(dataType.Builder?.Build() ?? dataType.Value),
                        name: name.GetValue(),
                        textContents: textContents.GetValue(),
                        property: propertyBuilder?.Build() ?? property,
                        trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return DtsxEmit.Instance.PackageParameterProperty(
                            name: name.GetValue(),
                            textContents: textContents.GetValue(),
                            dataType: dataType.Builder?.Build() ?? dataType.Value,
                            property: propertyBuilder?.Build() ?? property);
                    }
                    catch(ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion
    }
}
