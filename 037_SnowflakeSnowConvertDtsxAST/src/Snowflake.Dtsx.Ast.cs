/*
 * Defines two DTSX syntax-tree nodes: one holding a Type and a Value literal, and a for-each file
 * enumerator data element holding an ordered sequence of FEFEProperty nodes. Each node is loaded
 * from an XML element by ReadFrom and written back by WriteTo. It can be rebuilt through Copy,
 * Replace, its Builder or its Serializer. The internal constructors check for null members before
 * storing them. The serializer and the error-node factory use separate protected constructors that
 * skip that check. The serializer writes children in slot order and reads them back in that same
 * order, so WriteChildren and CreateObject must change together.
 */
using Snowflake.SnowConvert.Dtsx.Tools;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public class DtsxFeieiItemValue: DtsxCompound
    {
        /// <summary>
        /// Slot 0 in GetSlot and the first child written by the serializer; it is read-only, so
        /// changing it means producing a new node through Copy, Replace or the Builder.
        /// </summary>
        public readonly DtsxLiteral Type;
        /// <summary>
        /// Slot 1 in GetSlot and the second child the serializer writes.
        /// </summary>
        public readonly DtsxLiteral Value;
        public const string NodeName = "FeieiItemValue";
        /// <summary>
        /// Both attributes are required. A missing attribute throws InvalidOperationException,
        /// while an attribute that is present but empty is still wrapped as a literal. The two
        /// literals are then passed to the emitter, which builds the node.
        /// </summary>
        public static DtsxFeieiItemValue ReadFrom(System.Xml.Linq.XElement element)
        {
            // If the attribute is absent, the null-conditional yields null and the ?? throw runs,
            // so the literal factory is never called with a missing value.
            var type = element.Attribute("Type")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? throw new System.InvalidOperationException("Type attribute is required");
            var value = element.Attribute("Value")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? throw new System.InvalidOperationException("Value attribute is required");
            return DtsxEmit.Instance.FeieiItemValue(type, value);
        }
        /// <summary>
        /// Writes one element with both attributes taken from the literals' string forms and no
        /// child content. Attribute order is Type, then Value.
        /// </summary>
        public override void WriteTo(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("FEIEItemValue");
            writer.WriteAttributeString("Type", Type.Value.AsString());
            writer.WriteAttributeString("Value", Value.Value.AsString());
            writer.WriteEndElement();
        }
        /// <summary>
        /// Validates first, then delegates to the unchecked constructor. MemberValidation either
        /// returns true or throws, so the ternary always passes the original type through. Its only
        /// role is to force the check to run before the base constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DtsxFeieiItemValue(DtsxLiteral type, DtsxLiteral value) : this((MemberValidation(type, value)) ? type : null, value, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(DtsxLiteral type, DtsxLiteral value)
        {
            var __p_nullref = 
                type == null ? "Type" :
                value == null ? "Value" :
                null;
            if (__p_nullref != null) throw new System.ArgumentNullException(__p_nullref, "DtsxFeieiItemValue must not contain null members.");
            return true;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxFeieiItemValue(DtsxLiteral type, DtsxLiteral value, int __filler) : base(0)
        {
            Type = type;
            Value = value;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DtsxFeieiItemValue(DtsxLiteral type, DtsxLiteral value, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo,  (MemberValidation(type, value)) ? type : null, value)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxFeieiItemValue(ref Zenletia.Common.AST.LocationInfo locationInfo, DtsxLiteral type, DtsxLiteral value) : base(ref locationInfo, false)
        {
            Type = type;
            Value = value;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxFeieiItemValue(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DtsxFeieiItemValue(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DtsxFeieiItemValue(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxFeieiItemValue(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get => DtsxConstants.FeieiItemValue; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Type);
            }
            else if (index == 1)
            {
                return slot.Fill(Value);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 2; }
        /// <summary>
        /// Lazily creates the NodeFactory on first access and keeps it in the static field for
        /// later calls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<DtsxFeieiItemValue, DtsxFeieiItemValue.Builder> Factory { get => factory ?? (factory = new DtsxFeieiItemValue.NodeFactory()); }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DtsxFeieiItemValue Copy(DtsxLiteral type = null, DtsxLiteral value = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = DtsxEmit.Instance.CreateFeieiItemValue(type ?? this.Type, value ?? this.Value);
            TrackCopy(node, trackerTokenSource); return node;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return DtsxEmit.Instance.CreateFeieiItemValue(
                ctx.Apply(Type),
                ctx.Apply(Value));
        }
        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<DtsxFeieiItemValue, DtsxFeieiItemValue.Builder>
        {
            protected override DtsxFeieiItemValue CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new DtsxFeieiItemValue(ref location);
            }
            protected override DtsxFeieiItemValue CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new DtsxFeieiItemValue(text);
            }
            public override DtsxFeieiItemValue.Builder CreateBuilder(DtsxFeieiItemValue node)
            {
                return new DtsxFeieiItemValue.Builder(node);
            }
        }
        /// <summary>
        /// Serialization key returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723910211987L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DtsxFeieiItemValue>
        {
            public override long Key { get => uniqueKey; }
            protected override void WriteChildren(DtsxFeieiItemValue node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Type);
                ctx.Write(node.Value);
            }
            protected override DtsxFeieiItemValue CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read becomes Type and the
                // second becomes Value, matching the order WriteChildren uses. The filler argument
                // selects the constructor that skips validation.
                return new DtsxFeieiItemValue((DtsxLiteral)ctx.Read(), (DtsxLiteral)ctx.Read(), 0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<DtsxFeieiItemValue>
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(DtsxFeieiItemValue origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.type.Value = origin.Type;
                    this.value.Value = origin.Value;
                }
            }
            public override int TypeId { get => DtsxConstants.FeieiItemValue; }
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> type;
            public DtsxLiteral Type 
            { 
                get => this.type.Value;
                // Rejects null immediately. To clear the member, a caller must build from an
                // origin (which falls back to the origin's value) rather than set null.
                set => this.type.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Type value can't be null."), this);
            }
            /// <summary>
            /// Returns a nested builder for the Type member, created through the given factory and
            /// tied to the type field by reference.
            /// </summary>
            public TBuilder GetTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)  where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.type);
            }
            public void SetTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)  where TNode : DtsxLiteral
            {
                this.type.SetBuilder(builder, this);
            }
            /// <summary>
            /// Returns a proxy that reads and writes the type field through a static ref accessor,
            /// so it acts on this builder's own storage.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetTypeSlot()
            {
                return CreateMemberProxy(this, accessor: static builder => ref builder.type);
            }
            private Zenletia.Common.AST.BaseBuilder.Member<DtsxLiteral> value;
            public DtsxLiteral Value 
            { 
                get => this.value.Value;
                set => this.value.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Value value can't be null."), this);
            }
            public TBuilder GetValueBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)  where TNode : DtsxLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.value);
            }
            public void SetValueBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)  where TNode : DtsxLiteral
            {
                this.value.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<DtsxLiteral> GetValueSlot()
            {
                return CreateMemberProxy(this, accessor: static builder => ref builder.value);
            }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override DtsxFeieiItemValue BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(type.GetValue(), value.GetValue(), this.CopyTrackerToken);
                try
                {
                return DtsxEmit.Instance.FeieiItemValue(type.GetValue(), value.GetValue());
                }
                catch (System.ArgumentNullException __p_nullref)
                {
                    throw this.GetMissingMemberException(__p_nullref);
                }
            }
        }
    }
    public class DtsxForEachFileEnumeratorProperties: DtsxBaseForEachEnumeratorObjectDataElement
    {
        /// <summary>
        /// Ordered child properties, kept in the order they appeared in the XML. ReadFrom never
        /// leaves this null.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<DtsxFEFEProperty> Properties;
        public const string NodeName = "ForEachFileEnumeratorProperties";
        /// <summary>
        /// Collects only the direct FEFEProperty children, in document order, and ignores other
        /// child elements. If there are none, an empty array is passed, which still passes the null
        /// check.
        /// </summary>
        public static DtsxForEachFileEnumeratorProperties ReadFrom(System.Xml.Linq.XElement element)
        {
            var Properties = new System.Collections.Generic.List<DtsxFEFEProperty>();
            foreach (var elem in element.Elements("FEFEProperty"))
            {
                Properties.Add(DtsxFEFEProperty.ReadFrom(elem));
            }
            return new DtsxForEachFileEnumeratorProperties(Properties.ToArray());
        }
        /// <summary>
        /// Writes the element under NodeName and then each property in sequence order. An empty
        /// sequence produces an empty element.
        /// </summary>
        public override void WriteTo(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement(NodeName);
            foreach (var Prop in Properties)
            {
                Prop.WriteTo(writer);
            }
            writer.WriteEndElement();
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DtsxForEachFileEnumeratorProperties(Zenletia.Common.AST.Sequence<DtsxFEFEProperty> properties) : this((MemberValidation(properties)) ? properties : null, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<DtsxFEFEProperty> properties)
        {
            var __p_nullref = 
                properties == null ? "Properties" :
                null;
            if (__p_nullref != null) throw new System.ArgumentNullException(__p_nullref, "DtsxForEachFileEnumeratorProperties must not contain null members.");
            return true;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxForEachFileEnumeratorProperties(Zenletia.Common.AST.Sequence<DtsxFEFEProperty> properties, int __filler) : base(0)
        {
            Properties = properties;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DtsxForEachFileEnumeratorProperties(Zenletia.Common.AST.Sequence<DtsxFEFEProperty> properties, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo,  (MemberValidation(properties)) ? properties : null)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxForEachFileEnumeratorProperties(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<DtsxFEFEProperty> properties) : base(ref locationInfo, false)
        {
            Properties = properties;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxForEachFileEnumeratorProperties(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DtsxForEachFileEnumeratorProperties(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DtsxForEachFileEnumeratorProperties(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DtsxForEachFileEnumeratorProperties(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get => DtsxConstants.ForEachFileEnumeratorProperties; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
            {
                return Properties.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 1; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<DtsxForEachFileEnumeratorProperties, DtsxForEachFileEnumeratorProperties.Builder> Factory { get => factory ?? (factory = new DtsxForEachFileEnumeratorProperties.NodeFactory()); }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DtsxForEachFileEnumeratorProperties Copy(Zenletia.Common.AST.Sequence<DtsxFEFEProperty> properties = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = DtsxEmit.Instance.CreateForEachFileEnumeratorProperties(properties ?? this.Properties);
            TrackCopy(node, trackerTokenSource); return node;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return DtsxEmit.Instance.CreateForEachFileEnumeratorProperties(
                ctx.Apply(Properties));
        }
        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<DtsxForEachFileEnumeratorProperties, DtsxForEachFileEnumeratorProperties.Builder>
        {
            protected override DtsxForEachFileEnumeratorProperties CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new DtsxForEachFileEnumeratorProperties(ref location);
            }
            protected override DtsxForEachFileEnumeratorProperties CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new DtsxForEachFileEnumeratorProperties(text);
            }
            public override DtsxForEachFileEnumeratorProperties.Builder CreateBuilder(DtsxForEachFileEnumeratorProperties node)
            {
                return new DtsxForEachFileEnumeratorProperties.Builder(node);
            }
        }
        private const long uniqueKey = 639276723910213781L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DtsxForEachFileEnumeratorProperties>
        {
            public override long Key { get => uniqueKey; }
            protected override void WriteChildren(DtsxForEachFileEnumeratorProperties node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The sequence serializes itself, and CreateObject reads it back with
                // Sequence.Read, so both sides must use the same sequence format.
                node.Properties.Serialize(ctx);
            }
            protected override DtsxForEachFileEnumeratorProperties CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new DtsxForEachFileEnumeratorProperties(Zenletia.Common.AST.Sequence<DtsxFEFEProperty>.Read(ctx), 0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<DtsxForEachFileEnumeratorProperties>
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(DtsxForEachFileEnumeratorProperties origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.properties = origin.Properties;
                }
            }
            public override int TypeId { get => DtsxConstants.ForEachFileEnumeratorProperties; }
            private Zenletia.Common.AST.Sequence<DtsxFEFEProperty> properties;
            private Zenletia.Common.AST.SequenceBuilder<DtsxFEFEProperty> propertiesBuilder;
            public Zenletia.Common.AST.SequenceBuilder<DtsxFEFEProperty> PropertiesBuilder
            {
                // Creates the sequence builder lazily from the current sequence and reuses it
                // afterwards, so edits made through it accumulate until Properties is set again.
                get => this.propertiesBuilder ?? (this.propertiesBuilder = this.CreateSequenceBuilder(this.properties));
            }
            public Zenletia.Common.AST.Sequence<DtsxFEFEProperty> Properties 
            { 
                get => this.properties;
                // Replacing the sequence marks the builder modified and drops any sequence
                // builder. For example, if an item is added through PropertiesBuilder and
                // Properties is then set to X, the build uses X and the added item is lost.
                set
                {
                    this.properties = value;
                    this.SetModified();
                    this.propertiesBuilder = null;
                }
            }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override DtsxForEachFileEnumeratorProperties BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(
                        propertiesBuilder?.Build() ?? properties,
                        this.CopyTrackerToken);
                try
                {
                return DtsxEmit.Instance.ForEachFileEnumeratorProperties(
                    propertiesBuilder?.Build() ?? properties);
                }
                catch (System.ArgumentNullException __p_nullref)
                {
                    throw this.GetMissingMemberException(__p_nullref);
                }
            }
        }
    }
}
