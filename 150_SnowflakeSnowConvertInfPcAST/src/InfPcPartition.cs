/*
 * Represents a partition node of the InfPc syntax tree. The node has a required name, an optional
 * description and an ordered sequence of key ranges. ReadFrom parses it from XML and WriteTo
 * writes it back in the same attribute and child layout. The Serializer class stores it as a
 * binary stream of three children, and GetSlot exposes those same three children to tree
 * traversal. Builder edits an existing node or assembles a new one, and it goes through Copy or
 * InfPcEmit so that copies and rebuilt nodes are created the same way.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace Snowflake.SnowConvert.InfPc.AST
{
    public class InfPcPartition : InfPcCompound
    {
        /// <summary>
        /// Required member: every constructor that validates members rejects a null name.
        /// </summary>
        public readonly InfPcLiteral Name;
        /// <summary>
        /// An empty option means the XML had no DESCRIPTION attribute, so WriteTo writes none.
        /// </summary>
        public readonly Option<InfPcLiteral> Description;
        /// <summary>
        /// The key ranges keep the order in which they were read or built; WriteTo emits them in
        /// that order.
        /// </summary>
        public readonly Sequence<InfPcKeyRange> KeyRanges;
        public const string NodeName = "Partition";


        /// <summary>
        /// Created on first access by the Factory property and reused afterwards.
        /// </summary>
        private static InfPcPartition.NodeFactory factory;

        /// <summary>
        /// Expects the reader to be on the partition element itself. When it returns, the reader
        /// has moved past the element's end tag, or past the element if it is self-closing. For
        /// example, an element with NAME="P1" and two KEYRANGE children gives a node with
        /// Description empty and two key ranges.
        /// </summary>
        public static InfPcPartition ReadFrom(XmlReader reader)
        {
            var name = default(InfPcLiteral);
            var description = default(InfPcLiteral);
            var keyRanges = new List<InfPcKeyRange>();
            var description_option = default(Option<InfPcLiteral>);
            // Only NAME and DESCRIPTION are accepted; any other attribute aborts the whole parse.
            // If NAME is absent, name stays null.
            for (int AttributeLoop = 0; AttributeLoop < reader.AttributeCount; AttributeLoop ++)
            {
                reader.MoveToAttribute(AttributeLoop);
                var value = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch (reader.Name)
                {
                    case "NAME":
                        name = value;
                        break;
                    case "DESCRIPTION":
                        description = value;
                        break;
                    default:
                        throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            // Moves the reader back from the last attribute to the element node, so that
            // IsEmptyElement and ReadStartElement act on the element and not on an attribute.
            reader.MoveToElement();
            if (!reader.IsEmptyElement)
            {
                reader.ReadStartElement();
                // The loop depends on InfPcKeyRange.ReadFrom advancing the reader past each child
                // element. Without that, the same KEYRANGE would be seen again on every pass.
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                            case "KEYRANGE":
                                keyRanges.Add(InfPcKeyRange.ReadFrom(reader));
                                break;
                            default:
                                // Any child element other than KEYRANGE aborts the parse.
                                throw new InvalidOperationException("Unexpected element " + reader.Name);
                        }
                        
                    } else
                    {
                        // Nodes that are not elements, such as whitespace or comments, are stepped
                        // over one at a time.
                        reader.Read();
                    }
                }
                reader.ReadEndElement();
            } else
            {
                // A self-closing element has no end tag, so a single Read moves past it.
                reader.Read();
            }
            // A missing DESCRIPTION attribute becomes an empty option rather than an option
            // holding null.
            description_option = (description == null) ? Option<InfPcLiteral>.Empty : (Option<InfPcLiteral>)description;
            return InfPcEmit.Instance.Partition(name, (InfPcLiteral)description_option, (Sequence<InfPcKeyRange>)keyRanges.ToArray());
        }

        /// <summary>
        /// Always writes NAME, writes DESCRIPTION only when the option has a value, then writes
        /// each key range as a child element. This is the same shape ReadFrom accepts.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("PARTITION");
            writer.WriteAttributeString("NAME", Name.Value.AsString());
            Description.IfSome(description => writer.WriteAttributeString("DESCRIPTION", description.Value.AsString()));
            foreach (var keyRange in KeyRanges)
                keyRange.WriteTo(writer);
            writer.WriteEndElement();
        }
        /// <summary>
        /// MemberValidation runs inside the constructor chain before any field is assigned. A null
        /// name or key-range sequence therefore throws ArgumentNullException; otherwise name is
        /// passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcPartition(InfPcLiteral name, Option<InfPcLiteral> description, Sequence<InfPcKeyRange> keyRanges): this(MemberValidation(name, keyRanges) ? name : null, description, keyRanges, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(InfPcLiteral name, Sequence<InfPcKeyRange> keyRanges)
        {
            // Checks Name first, so when both members are null the exception names only Name. A
            // null description is never rejected here.
            var argumentName =
                name == null ? "Name" :
                keyRanges == null ? "KeyRanges" :
                null;
            if (argumentName != null)
            {
                throw new ArgumentNullException(argumentName, "InfPcPartition must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The unused int parameter only gives this constructor a different signature from the
        /// validating one. The Serializer calls this overload, so deserialized members skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcPartition(
            InfPcLiteral name,Option<InfPcLiteral> description,Sequence<InfPcKeyRange> keyRanges,
            int __filler): base(0)
        {
            this.Name = name;
            this.Description = description;
            this.KeyRanges = keyRanges;
        }
        [ExcludeFromCodeCoverage]
        internal InfPcPartition(
            InfPcLiteral name,
            Option<InfPcLiteral> description,
            Sequence<InfPcKeyRange> keyRanges,
            ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(name, keyRanges) ? name : null, description, keyRanges)
        {
        }
        [ExcludeFromCodeCoverage]
        protected InfPcPartition(
            ref LocationInfo locationInfo,
            InfPcLiteral name,Option<InfPcLiteral> description,Sequence<InfPcKeyRange> keyRanges): base(ref locationInfo, false)
        {
            this.Name = name;
            this.Description = description;
            this.KeyRanges = keyRanges;
        }
        [ExcludeFromCodeCoverage]
        protected InfPcPartition(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal InfPcPartition(Sequence<PlainAtom> text): base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal InfPcPartition(ref LocationInfo locationInfo): base(ref locationInfo, isError: true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected InfPcPartition(PlainAtom node): base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get {
                return InfPcConstants.Partition;
            }
        }
        /// <summary>
        /// The slot indices match the serialization order: 0 is Name, 1 is Description, 2 is
        /// KeyRanges. Any index outside 0 to 2 throws, consistent with SlotCount being 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Name);
                case 1: return this.Description.Fill(ref slot);
                case 2: return this.KeyRanges.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<InfPcPartition, InfPcPartition.Builder> Factory
        {
            get
            {
                // The factory is created lazily the first time this property is read, and the same
                // instance is returned afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Each argument left null keeps the current member. Description is a nullable option, so
        /// passing an empty option clears the description, while passing null keeps the existing
        /// one. The new node is registered with TrackCopy before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcPartition Copy(
            InfPcLiteral name = null,
            Option<InfPcLiteral>? description = null,
            Sequence<InfPcKeyRange> keyRanges = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            InfPcPartition copyNode = Snowflake.SnowConvert.InfPc.AST.InfPcEmit.Instance.CreatePartition(
                name ?? Name,
                description ?? Description,
                keyRanges ?? KeyRanges);
            this.TrackCopy(copyNode, trackerTokenSource);
            return copyNode;
        }
        /// <summary>
        /// Builds a new partition from the results of applying the replacer context to each of the
        /// three members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return Snowflake.SnowConvert.InfPc.AST.InfPcEmit.Instance.CreatePartition(
                ctx.Apply<InfPcLiteral>(this.Name),
                ctx.Apply<InfPcLiteral>(this.Description),
                ctx.Apply<InfPcKeyRange>(this.KeyRanges));
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory: Factory<InfPcPartition, InfPcPartition.Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads use the constructors that mark the node as an error
            /// node.
            /// </summary>
            protected override InfPcPartition CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcPartition(ref location);
            }
            protected override InfPcPartition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcPartition(text);
            }
            public override InfPcPartition.Builder CreateBuilder(InfPcPartition node = null)
            {
                return new InfPcPartition.Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<InfPcPartition>
        {
            public override long Key
            {
                get {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Children are written in the order Name, Description, KeyRanges. CreateObject reads
            /// them back in that same order, so changing either method means changing both.
            /// </summary>
            protected override void WriteChildren(InfPcPartition node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                node.Description.Serialize(ctx);
                node.KeyRanges.Serialize(ctx);
            }
            protected override InfPcPartition CreateObject(SerializerContext ctx)
            {
                // Uses the protected constructor with the unused int parameter, so no null check
                // is applied to the values read from the stream.
                return new InfPcPartition(
                    (InfPcLiteral)ctx.Read(),
                    Option<InfPcLiteral>.Read(ctx),
                    Sequence<InfPcKeyRange>.Read(ctx),
                    0);
            }
        }
        /// <summary>
        /// Returned by the Serializer's Key property.
        /// </summary>
        const long uniqueKey = 639276723730821621;
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<InfPcPartition>
        {
            Member<InfPcLiteral> name;
            Member<InfPcLiteral> description;
            Sequence<InfPcKeyRange> keyRanges;
            SequenceBuilder<InfPcKeyRange> keyRangesBuilder;
            /// <summary>
            /// When an origin node is given, the builder starts from its members. The description
            /// is copied only when the origin actually has one.
            /// </summary>
            public Builder(InfPcPartition origin = null): base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                    if (origin.Description.HasValue)
                        this.description.Value = origin.Description.Value;
                    this.keyRanges = origin.KeyRanges;
                }
            }
            public override int TypeId
            {
                get { return InfPcConstants.Partition;}
            }
            public InfPcLiteral Name 
            {
                get
                {
                    return this.name.Value;
                }
                set
                {
                    // Null is rejected here because Name is a required member. Description's
                    // setter, by contrast, accepts null.
                    this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
                }
            }
            public TBuilder GetNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode: InfPcLiteral
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.name);
            }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: InfPcLiteral
            {
                this.name.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetNameSlot()
            {
                return CreateMemberProxy<InfPcPartition.Builder, InfPcLiteral>(
                    this, a => ref a.name);
            }
            public InfPcLiteral Description 
            {
                get
                {
                    return this.description.Value;
                }
                set
                {
                    this.description.SetValue(value, this);
                }
            }
            public TBuilder GetDescriptionBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode: InfPcLiteral
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.description);
            }
            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: InfPcLiteral
            {
                this.description.SetBuilder(builder, this);
            }
            public MemberProxy<InfPcLiteral> GetDescriptionSlot()
            {
                return CreateMemberProxy<InfPcPartition.Builder, InfPcLiteral>(
                    this, a => ref a.description);
            }
            public SequenceBuilder<InfPcKeyRange> KeyRangesBuilder
            {
                get {
                    // The sequence builder is created on first access, seeded from the current
                    // keyRanges.
                    return this.keyRangesBuilder ?? (this.keyRangesBuilder = this.CreateSequenceBuilder(this.keyRanges));
                }
            }
            public Sequence<InfPcKeyRange> KeyRanges 
            {
                get
                {
                    return this.keyRanges;
                }
                set
                {
                    this.keyRanges = value;
                    this.SetModified();
                    // Discards any existing sequence builder. BuildImpl prefers keyRangesBuilder
                    // over keyRanges, so a stale builder would otherwise override the value just
                    // assigned.
                    this.keyRangesBuilder = null;
                }
            }
            /// <summary>
            /// For each member, a value from a sub-builder takes precedence over the directly
            /// stored value. If there is an origin, the node is produced through Copy, so copy
            /// tracking applies. Otherwise a new node is created, and a null-member failure is
            /// converted into the builder's missing-member exception.
            /// </summary>
            protected override Snowflake.SnowConvert.InfPc.AST.InfPcPartition BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(
                        name.GetValue(),
                        Option.New(description.Builder?.Build() ?? description.Value),
                        keyRangesBuilder?.Build() ?? keyRanges,
                        this.CopyTrackerToken);
                try
                {
                    return Snowflake.SnowConvert.InfPc.AST.InfPcEmit.Instance.Partition(
                        name.GetValue(),
                        description.Builder?.Build() ?? description.Value,
                        keyRangesBuilder?.Build() ?? keyRanges);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
