/*
 * Models a logging-options property element of a DTSX package as an immutable AST node with a text
 * value, a required name, optional data type and event name attributes, and nested child
 * properties. ReadFrom builds a node from XML through the shared DtsxEmit instance, and WriteTo
 * writes the same attributes, text and children back out. The node exposes its members to the AST
 * framework as five ordered slots, and the serializer writes and reads them in that same order.
 * Copy, Replace and the nested Builder each produce new nodes through DtsxEmit, so an existing
 * node is never changed after construction.
 */
namespace Snowflake.SnowConvert.Dtsx.AST
{
    using System;
    using System.Linq;
    using Zenletia.Common.AST;
    using Snowflake.SnowConvert.Dtsx.Tools;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using System.Xml.Linq;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Emits XML for and from SnowConvert AST nodes.
    /// </summary>
    public class DtsxLoggingOptionsProperty : DtsxCompound
    {
        /// <summary>
        /// Taken from the element's Value, which joins the text of the element and all its
        /// descendants, so with child properties present it also holds their text.
        /// </summary>
        public readonly DtsxLiteral TextContents;
        /// <summary>
        /// Child properties in document order; may be empty but the validating constructors reject
        /// null.
        /// </summary>
        public readonly Sequence<DtsxLoggingOptionsPropertyProperty> Property;
        public readonly DtsxLiteral Name;
        /// <summary>
        /// DataType and EventName are Options because the attributes may be absent; they are not
        /// checked for null by MemberValidation.
        /// </summary>
        public readonly Option<DtsxLiteral> DataType;
        public readonly Option<DtsxLiteral> EventName;
        /// <summary>
        /// Name of the node to use when converting objects of this type to XML.
        /// It must match the DTD file.
        /// </summary>
        public const string NodeName = "LoggingOptionsProperty";

        /// <summary>
        /// Creates an instance of DtsxLoggingOptionsProperty by reading an XML element.
        /// </summary>
        /// <param name="element">XML element that must match the DTD"s LoggingOptionsProperty AST node</param>
        /// <returns>The DtsxLoggingOptionsProperty that of the corresponding element</returns>
        public static DtsxLoggingOptionsProperty ReadFrom(XElement element)
        {
            var arg_TextContents_1_1 = DtsxEmit.Instance.LiteralString(element.Value);
            // Each child Property element is parsed recursively and materialized at once with
            // ToArray, so later reads of the XML do not affect the node.
            var arg_Property_8_1 = element.Elements("Property").Select(node => DtsxLoggingOptionsPropertyProperty.ReadFrom(node)).ToArray();
            // Name is the only required attribute: a missing one stops parsing with
            // ArgumentException before any node is created, while an empty value is kept as an
            // empty literal.
            var arg_Name_28_25 = element.Attribute("Name")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? throw new ArgumentException("Name attribute is required");
            var arg_DataType_29_1 = element.Attribute("DataType")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            var arg_EventName_30_1 = element.Attribute("EventName")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value));
            // DtsxEmit takes the name before the child properties, unlike the constructor's
            // parameter order, so arguments must not be reordered to match the constructor.
            return DtsxEmit.Instance.LoggingOptionsProperty(arg_TextContents_1_1, arg_Name_28_25, arg_Property_8_1, arg_DataType_29_1, arg_EventName_30_1);
        }

        /// <summary>
        /// Writes an instance of DtsxLoggingOptionsProperty into an XML stream.
        /// </summary>
        /// <param name="writer">Destination XML stream</param>
        public override void WriteTo(System.Xml.XmlWriter writer)
        {
            // Attributes must be written right after the start element and before any text or
            // child element, because XmlWriter cannot add attributes once content has begun.
            writer.WriteStartElement("Property");
            writer.WriteAttributeString("Name", this.Name.Value.AsString());
            // Absent optional attributes are skipped entirely rather than written as empty
            // strings.
            this.DataType.IfSome(attr => writer.WriteAttributeString("DataType", attr.Value.AsString()));
            this.EventName.IfSome(attr => writer.WriteAttributeString("EventName", attr.Value.AsString()));
            // Text is written only when there are no child properties: with them it already holds
            // their text, which they write themselves, so it is not written twice.
            if (Property.Count == 0) writer.WriteString(this.TextContents.Value.AsString());
            // Children are written after the text, so an element with both would emit text first;
            // the check above keeps that from duplicating their text.
            foreach(var element in Property)
            {
                element.WriteTo(writer);
            }
            writer.WriteEndElement();
        }

        /// <inheritdoc cref="DtsxLoggingOptionsProperty(DtsxLiteral, Sequence&lt;DtsxLoggingOptionsPropertyProperty&gt;, DtsxLiteral, Option&lt;DtsxLiteral&gt;, Option&lt;DtsxLiteral&gt;)"/>
        [ExcludeFromCodeCoverage]
        internal DtsxLoggingOptionsProperty(DtsxLiteral textContents, Sequence<DtsxLoggingOptionsPropertyProperty> property, DtsxLiteral name, Option<DtsxLiteral> dataType, Option<DtsxLiteral> eventName) : this(MemberValidation(textContents, property, name) ? textContents : null, property, name, dataType, eventName, 0)
        { }

        /// <summary>
        /// Runs inside the constructor chaining expression so the check happens before the
        /// protected constructor assigns anything. It reports the first null in the order
        /// TextContents, Property, Name; for example, if both Property and Name are null, the
        /// exception names Property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DtsxLiteral textContents, Sequence<DtsxLoggingOptionsPropertyProperty> property, DtsxLiteral name)
        {
              // Nested conditionals pick exactly one member name, or null when all three are
              // present.
              string? argName = textContents == null ? "TextContents" : property == null ? "Property" : name == null ? "Name" : null;
              if(argName != null) throw new System.ArgumentNullException(argName, "DtsxLoggingOptionsProperty must not contain null members.");
              // Always true when it returns, so the caller's conditional always passes
              // textContents through unchanged.
              return true;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="DtsxLoggingOptionsProperty"/> class.
        /// </summary>
        /// <param name="__filler">ignored, just to be able to differenciate the constructors</param>
        [ExcludeFromCodeCoverage]
        protected DtsxLoggingOptionsProperty(DtsxLiteral textContents, Sequence<DtsxLoggingOptionsPropertyProperty> property, DtsxLiteral name, Option<DtsxLiteral> dataType, Option<DtsxLiteral> eventName, int __filler) : base(0)
        {
            this.TextContents = textContents;
            this.Property = property;
            this.Name = name;
            this.DataType = dataType;
            this.EventName = eventName;
        }

        /// <inheritdoc cref="DtsxLoggingOptionsProperty(DtsxLiteral, Sequence&lt;DtsxLoggingOptionsPropertyProperty&gt;, DtsxLiteral, Option&lt;DtsxLiteral&gt;, Option&lt;DtsxLiteral&gt;)"/>
        [ExcludeFromCodeCoverage]
        internal DtsxLoggingOptionsProperty(DtsxLiteral textContents, Sequence<DtsxLoggingOptionsPropertyProperty> property, DtsxLiteral name, Option<DtsxLiteral> dataType, Option<DtsxLiteral> eventName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(textContents, property, name) ? textContents : null, property, name, dataType, eventName)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DtsxLoggingOptionsProperty"/> class.
        /// </summary>
        /// <param name="locationInfo">nodeInfo and tokenInfo reference variables.</param>
        [ExcludeFromCodeCoverage]
        protected DtsxLoggingOptionsProperty(ref LocationInfo locationInfo, DtsxLiteral textContents, Sequence<DtsxLoggingOptionsPropertyProperty> property, DtsxLiteral name, Option<DtsxLiteral> dataType, Option<DtsxLiteral> eventName) : base(ref locationInfo, false)
        {
            this.TextContents = textContents;
            this.Property = property;
            this.Name = name;
            this.DataType = dataType;
            this.EventName = eventName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DtsxLoggingOptionsProperty"/> class.
        /// </summary>
        /// <param name="locationInfo">nodeInfo and tokenInfo reference variables.</param>
        /// <param name="isError">Whether to mark this node as an error node</param>
        [ExcludeFromCodeCoverage]
        protected DtsxLoggingOptionsProperty(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        /// <inheritdoc cref="DtsxLoggingOptionsProperty(DtsxLiteral, Sequence&lt;DtsxLoggingOptionsPropertyProperty&gt;, DtsxLiteral, Option&lt;DtsxLiteral&gt;, Option&lt;DtsxLiteral&gt;)"/>
        [ExcludeFromCodeCoverage]
        internal protected DtsxLoggingOptionsProperty(Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Creates an error node: the base is given true for its error flag and no members are
        /// assigned, so all fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected DtsxLoggingOptionsProperty(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        /// <summary>
        /// Wraps a plain atom without assigning any members, so the fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxLoggingOptionsProperty(PlainAtom node) : base(node) {}

        /// <summary>
        /// The AST type of this DtsxLoggingOptionsProperty instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return DtsxConstants.LoggingOptionsProperty; } }

        /// <summary>
        /// Slots expose members to the generic AST framework by position: 0 text, 1 children, 2
        /// name, 3 data type, 4 event name. The numbering must stay in step with SlotCount and with
        /// the serializer's member order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(TextContents);
                // Sequences and Options fill the slot themselves, since they may contribute an
                // empty value rather than a node.
                case 1: return Property.Fill(ref slot);
                case 2: return slot.Fill(Name);
                case 3: return DataType.Fill(ref slot);
                case 4: return EventName.Fill(ref slot);
                // Any index outside 0 to 4 throws, so callers must stay below SlotCount.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// Created on first use of Factory and then reused for the process.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Gets a factory for DtsxLoggingOptionsProperty nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DtsxLoggingOptionsProperty, DtsxLoggingOptionsProperty.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Supplies the framework with ways to create error nodes from a location or from raw text,
        /// and to open a Builder on an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxLoggingOptionsProperty, DtsxLoggingOptionsProperty.Builder>
        {
            protected override DtsxLoggingOptionsProperty CreateErrorNode(ref LocationInfo location) { return new DtsxLoggingOptionsProperty(ref location);  }
            protected override DtsxLoggingOptionsProperty CreateErrorNode(Sequence<PlainAtom> text) { return new DtsxLoggingOptionsProperty(text); }
            public override Builder CreateBuilder(DtsxLoggingOptionsProperty node) { return new Builder(node); }
        }

        /// <summary>
        /// Create a Copy of this DtsxLoggingOptionsProperty instance.
        /// </summary>
        /// <returns>The created copy.</returns>
        [ExcludeFromCodeCoverage]
        public DtsxLoggingOptionsProperty Copy(DtsxLiteral textContents = null, Sequence<DtsxLoggingOptionsPropertyProperty> property = null, DtsxLiteral name = null, Nullable<Option<DtsxLiteral>> dataType = null, Nullable<Option<DtsxLiteral>> eventName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current member. The Option members are wrapped in Nullable
            // so that passing any Option, even one without a value, replaces the current one:
            // Copy(eventName: someOption) changes only EventName and keeps the other four members.
            var res = DtsxEmit.Instance.CreateLoggingOptionsProperty(textContents ?? this.TextContents, property ?? this.Property, name ?? this.Name, dataType.HasValue ? dataType.Value : this.DataType, eventName.HasValue ? eventName.Value : this.EventName);
            // Registers the new node as a copy of this one so the copy can be traced back to its
            // source, using the token source if one is given.
            base.TrackCopy(res, trackerTokenSource);
            return res;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member, including the child sequence and both Options, goes through the
            // replacer context, and the result is always a freshly created node even when nothing
            // was replaced.
            return DtsxEmit.Instance.CreateLoggingOptionsProperty(ctx.Apply<DtsxLiteral>(this.TextContents), ctx.Apply<DtsxLoggingOptionsPropertyProperty>(this.Property), ctx.Apply<DtsxLiteral>(this.Name), ctx.Apply<DtsxLiteral>(this.DataType), ctx.Apply<DtsxLiteral>(this.EventName));
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization framework can
        /// discover it without any explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<DtsxLoggingOptionsProperty>
        {
            /// <summary>
            /// The constant key identifying this node type to the serialization framework; it must
            /// differ from every other serializer's key.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly; swapping two
            /// entries would misread every stream written before the change.
            /// </summary>
            protected override void WriteChildren(DtsxLoggingOptionsProperty node, SerializerContext ctx)
            {
                ctx.Write(node.TextContents);
                node.Property.Serialize(ctx);
                ctx.Write(node.Name);
                node.DataType.Serialize(ctx);
                node.EventName.Serialize(ctx);
            }

            protected override DtsxLoggingOptionsProperty CreateObject(SerializerContext ctx)
            {
                // Uses the constructor with the filler argument, so deserialized nodes skip
                // MemberValidation and null members are not rejected here.
                return new DtsxLoggingOptionsProperty((DtsxLiteral)ctx.Read(), Sequence<DtsxLoggingOptionsPropertyProperty>.Read(ctx), (DtsxLiteral)ctx.Read(), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key; changing it would stop data written with the old value from
        /// matching this serializer.
        /// </summary>
        private const long uniqueKey = 639276723910288355L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxLoggingOptionsProperty>
        {
            /// <summary>
            /// Each Member holds either a finished value or a nested builder for that member;
            /// GetValue at build time picks whichever is set.
            /// </summary>
            private BaseBuilder.Member<DtsxLiteral> textContents;
            private Sequence<DtsxLoggingOptionsPropertyProperty> property;
            SequenceBuilder<DtsxLoggingOptionsPropertyProperty> propertyBuilder;
            public SequenceBuilder<DtsxLoggingOptionsPropertyProperty> PropertyBuilder
            {
                get
                {
                    // The sequence builder is created lazily from the current Property sequence
                    // and then reused, so edits through it accumulate until Build.
                    return propertyBuilder ?? (propertyBuilder = CreateSequenceBuilder(property));
                }
            }
            private BaseBuilder.Member<DtsxLiteral> name;
            private BaseBuilder.Member<DtsxLiteral> dataType;
            private BaseBuilder.Member<DtsxLiteral> eventName;

            public Builder(DtsxLoggingOptionsProperty origin = null) : base(origin)
            {
                // With no origin every member starts empty, and Build then fails for the missing
                // text or name.
                if(origin != null)
                {
                    textContents.Value = origin.TextContents;
                    property = origin.Property;
                    name.Value = origin.Name;
                    // Optional members are copied only when the origin has a value, leaving the
                    // builder's member unset otherwise.
                    if(origin.DataType.HasValue)
                    {
                        dataType.Value = origin.DataType.Value;
                    }
                    if(origin.EventName.HasValue)
                    {
                        eventName.Value = origin.EventName.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return DtsxConstants.LoggingOptionsProperty; }
            }

            /// <summary>
            /// Null is rejected at once for the required members, while DataType and EventName
            /// below accept null to mean absent.
            /// </summary>
            public DtsxLiteral TextContents { get { return textContents.Value; } set { textContents.SetValue(value ?? throw new System.ArgumentNullException("value", "TextContents value can't be null."), this); } }
            public TBuilder GetTextContentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref textContents); }
            public void SetTextContentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral { textContents.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this); }
            public MemberProxy<DtsxLiteral> GetTextContentsSlot() { return CreateMemberProxy(this, (builder) => ref builder.textContents); }
            /// <summary>
            /// Assigning a whole sequence discards any pending sequence builder, so earlier edits
            /// made through PropertyBuilder are lost.
            /// </summary>
            public Sequence<DtsxLoggingOptionsPropertyProperty> Property { get { return property; } set { property = value;   this.SetModified();   propertyBuilder = null; } }
            public DtsxLiteral Name { get { return name.Value; } set { name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this); } }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref name); }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral { name.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this); }
            public MemberProxy<DtsxLiteral> GetNameSlot() { return CreateMemberProxy(this, (builder) => ref builder.name); }
            public DtsxLiteral DataType { get { return dataType.Value; } set { dataType.SetValue(value, this); } }
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref dataType); }
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral { dataType.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this); }
            public MemberProxy<DtsxLiteral> GetDataTypeSlot() { return CreateMemberProxy(this, (builder) => ref builder.dataType); }
            public DtsxLiteral EventName { get { return eventName.Value; } set { eventName.SetValue(value, this); } }
            public TBuilder GetEventNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref eventName); }
            public void SetEventNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral { eventName.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this); }
            public MemberProxy<DtsxLiteral> GetEventNameSlot() { return CreateMemberProxy(this, (builder) => ref builder.eventName); }

            protected override DtsxLoggingOptionsProperty BuildImpl()
            {
                // When editing an existing node, the result goes through Copy so copy tracking is
                // kept. A nested builder's result wins over a stored value, and for example a null
                // DataType becomes an Option without a value, which Copy then applies, clearing
                // the attribute.
                if(this.Origin != null) return this.Origin.Copy(textContents.GetValue(), propertyBuilder?.Build() ?? property, name.GetValue(), Option.New<DtsxLiteral>(dataType.Builder?.Build() ?? dataType.Value), Option.New<DtsxLiteral>(eventName.Builder?.Build() ?? eventName.Value), this.CopyTrackerToken);
                try
                {
                    // A fresh node goes straight to DtsxEmit in its name-before-children order; a
                    // null required member raises ArgumentNullException from the validation.
                    return DtsxEmit.Instance.LoggingOptionsProperty(textContents.GetValue(), name.GetValue(), propertyBuilder?.Build() ?? property, dataType.Builder?.Build() ?? dataType.Value, eventName.Builder?.Build() ?? eventName.Value);
                }
                catch (System.ArgumentNullException exc)
                {
                    // Turns the null-argument failure into the framework's missing-member
                    // exception so the caller learns which member was never set.
                    throw this.GetMissingMemberException(exc);
                }
            }
        }
    }

}
