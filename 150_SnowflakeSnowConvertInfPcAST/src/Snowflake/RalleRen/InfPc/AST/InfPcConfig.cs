/*
 * Holds a CONFIG XML element as an immutable AST node and converts it to and from XML, a binary
 * serializer and a mutable builder. The node has one required name literal, three optional
 * literals and a sequence of ATTRIBUTE children. ReadFrom parses the element's attributes and
 * child elements and passes them to InfPcEmit.Instance.Config, and WriteTo writes the same shape
 * back. The Serializer writes the five members in slot order and reads them back in that same
 * order. The Builder starts empty or from an existing node, and BuildImpl either copies that
 * origin through Copy or creates a new node through the emitter.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Xml;
using ExcludeFromCodeCoverage = System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute;
#pragma warning disable

namespace Snowflake.SnowConvert.InfPc.AST
{
    public class InfPcConfig : InfPcCompound
    {
        // Fields
        public readonly InfPcLiteral Name;
        /// <summary>
        /// The three Option members are empty when the matching XML attribute was absent, and
        /// WriteTo leaves those attributes out.
        /// </summary>
        public readonly Option<InfPcLiteral> Description;
        public readonly Option<InfPcLiteral> IsDefault;
        public readonly Option<InfPcLiteral> VersionNumber;
        public readonly Sequence<InfPcAttribute> Attributes;
        public const string NodeName = "Config";
        /// <summary>
        /// Created on first use by the Factory property. The `new` keyword hides the base class's
        /// static factory, so each node type keeps its own factory.
        /// </summary>
        private static new NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key so the serializer can tell this node type apart from other
        /// registered delegates.
        /// </summary>
        private const long uniqueKey = 639276723730724777L;

        // Xml
        public static InfPcConfig ReadFrom(XmlReader reader)
        {
            if (reader == null)
            {
                throw new System.ArgumentNullException("reader");
            }
            // The reader must already sit on the CONFIG start element. Element and attribute names
            // are compared case-sensitively, so a lowercase "config" is rejected.
            if (reader.NodeType != XmlNodeType.Element || reader.Name != "CONFIG")
            {
                throw new System.InvalidOperationException($"Expected CONFIG element but found {reader.NodeType} {reader.Name}");
            }

            InfPcLiteral name = null;
            InfPcLiteral description = null;
            InfPcLiteral isDefault = null;
            InfPcLiteral versionNumber = null;
            // Each attribute value is converted to a literal before its name is checked. An
            // unknown attribute therefore throws only after that conversion has run.
            for (int index = 0; index < reader.AttributeCount; index++)
            {
                reader.MoveToAttribute(index);
                var literal = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch (reader.Name)
                {
                    case "NAME":
                        name = literal;
                        break;
                    case "DESCRIPTION":
                        description = literal;
                        break;
                    case "ISDEFAULT":
                        isDefault = literal;
                        break;
                    case "VERSIONNUMBER":
                        versionNumber = literal;
                        break;
                    default:
                        throw new System.InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            // Moves the reader back from the last attribute to the element node. IsEmptyElement
            // and Read below must act on the element, not on an attribute.
            reader.MoveToElement();
            // The cast to object forces a plain reference check, so any overloaded == on
            // InfPcLiteral is bypassed.
            if ((object)name == null)
            {
                throw new System.InvalidOperationException("Required attribute NAME is missing.");
            }

            var attributes = new List<InfPcAttribute>();
            // This must be read before Read moves the reader on. For `<CONFIG NAME="a"/>` it is
            // true: Read steps past the element, no end tag is expected, and the result has zero
            // attributes.
            bool isEmpty = reader.IsEmptyElement;
            reader.Read();
            if (!isEmpty)
            {
                // Each InfPcAttribute.ReadFrom call must leave the reader after its own element
                // for this loop to advance. Any other node ends the loop and then fails the
                // end-tag check below: text, a comment, or whitespace if the reader keeps it.
                while (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "ATTRIBUTE")
                    {
                        attributes.Add(InfPcAttribute.ReadFrom(reader));
                    }
                    else
                    {
                        throw new System.InvalidOperationException("Unexpected element " + reader.Name);
                    }
                }
                // Reading past the end tag leaves the caller's reader on the node that follows
                // CONFIG, matching the empty-element path.
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "CONFIG")
                {
                    reader.Read();
                }
                else
                {
                    throw new System.InvalidOperationException($"Expected end of CONFIG element but found {reader.NodeType} {reader.Name}");
                }
            }

            // Missing optional attributes are passed as Option<InfPcLiteral>.Empty rather than as
            // a bare null. The collected children are passed as an array converted to a Sequence.
            return InfPcEmit.Instance.Config(
                name,
                (InfPcLiteral)((object)description != null ? (Option<InfPcLiteral>)description : Option<InfPcLiteral>.Empty),
                (InfPcLiteral)((object)isDefault != null ? (Option<InfPcLiteral>)isDefault : Option<InfPcLiteral>.Empty),
                (InfPcLiteral)((object)versionNumber != null ? (Option<InfPcLiteral>)versionNumber : Option<InfPcLiteral>.Empty),
                (Sequence<InfPcAttribute>)attributes.ToArray());
        }

        /// <summary>
        /// Writes NAME first, then DESCRIPTION, ISDEFAULT and VERSIONNUMBER when present, then one
        /// ATTRIBUTE child per element of Attributes, and closes the element. An empty Attributes
        /// sequence gives an element with no children.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("CONFIG");
            writer.WriteAttributeString("NAME", Name.Value.AsString());
            Tools.Extensions.IfSome<InfPcLiteral>(Description, desc => writer.WriteAttributeString("DESCRIPTION", desc.Value.AsString()));
            Tools.Extensions.IfSome<InfPcLiteral>(IsDefault, isDefault => writer.WriteAttributeString("ISDEFAULT", isDefault.Value.AsString()));
            Tools.Extensions.IfSome<InfPcLiteral>(VersionNumber, version => writer.WriteAttributeString("VERSIONNUMBER", version.Value.AsString()));
            foreach (var attribute in Attributes)
            {
                attribute.WriteTo(writer);
            }
            writer.WriteEndElement();
        }

        // Constructors

        [ExcludeFromCodeCoverage]
        internal InfPcConfig(InfPcLiteral name, Option<InfPcLiteral> description, Option<InfPcLiteral> isDefault, Option<InfPcLiteral> versionNumber, Sequence<InfPcAttribute> attributes) : this(MemberValidation(name, attributes) ? name : null, description, isDefault, versionNumber, attributes, 0) { }

        /// <summary>
        /// Returns true or throws, and runs inside the constructor-chaining argument so the check
        /// happens before delegation. Name is checked first, so when both are null the exception
        /// names "Name". The optional members are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfPcLiteral name, Sequence<InfPcAttribute> attributes) => (name == null ? "Name" : attributes == null ? "Attributes" : null) is string message ? throw new System.ArgumentNullException(message, "InfPcConfig must not contain null members.") : true;

        /// <summary>
        /// The unused int parameter only separates this signature from the internal constructor.
        /// Callers of this overload, such as Serializer.CreateObject, skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcConfig(InfPcLiteral name, Option<InfPcLiteral> description, Option<InfPcLiteral> isDefault, Option<InfPcLiteral> versionNumber, Sequence<InfPcAttribute> attributes, int __filler) : base(0)
        {
            Name = name;
            Description = description;
            IsDefault = isDefault;
            VersionNumber = versionNumber;
            Attributes = attributes;
        }

        /// <summary>
        /// Same validation as the constructor above, but keeps the source location and passes
        /// isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcConfig(InfPcLiteral name, Option<InfPcLiteral> description, Option<InfPcLiteral> isDefault, Option<InfPcLiteral> versionNumber, Sequence<InfPcAttribute> attributes, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name, attributes) ? name : null, description, isDefault, versionNumber, attributes) { }

        [ExcludeFromCodeCoverage]
        protected InfPcConfig(ref LocationInfo locationInfo, InfPcLiteral name, Option<InfPcLiteral> description, Option<InfPcLiteral> isDefault, Option<InfPcLiteral> versionNumber, Sequence<InfPcAttribute> attributes) : base(ref locationInfo, false)
        {
            Name = name;
            Description = description;
            IsDefault = isDefault;
            VersionNumber = versionNumber;
            Attributes = attributes;
        }

        /// <summary>
        /// Lets derived types pick the error flag themselves. The overloads below build error nodes
        /// from a location, raw text or an atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcConfig(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal InfPcConfig(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Always marks the node as an error node. NodeFactory.CreateErrorNode uses it, and it
        /// leaves every member unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcConfig(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected InfPcConfig(PlainAtom node) : base(node) { }

        // Properties
        [ExcludeFromCodeCoverage]
        protected override int AstType => InfPcConstants.Config;

        /// <summary>
        /// Indices 0 to 4 follow the same order as SlotCount, the Serializer and Replace. Any other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch { 0 => slot.Fill(Name), 1 => Description.Fill(ref slot), 2 => IsDefault.Fill(ref slot), 3 => VersionNumber.Fill(ref slot), 4 => Attributes.Fill(ref slot), _ => throw new System.ArgumentException("Index out of bounds") };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;
        /// <summary>
        /// Created lazily and cached in the static field, so later reads return the same factory
        /// instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<InfPcConfig, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current value. The optionals are nullable Options, so leaving
        /// one out keeps it, while passing Option&lt;InfPcLiteral&gt;.Empty clears it. For example,
        /// Copy(description: Option&lt;InfPcLiteral&gt;.Empty) gives a node with the same Name and
        /// Attributes but no Description. TrackCopy then records the copy against the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcConfig Copy(InfPcLiteral name = null, Option<InfPcLiteral>? description = null, Option<InfPcLiteral>? isDefault = null, Option<InfPcLiteral>? versionNumber = null, Sequence<InfPcAttribute> attributes = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = InfPcEmit.Instance.CreateConfig(name ?? Name, description.HasValue ? description.Value : Description, isDefault.HasValue ? isDefault.Value : IsDefault, versionNumber.HasValue ? versionNumber.Value : VersionNumber, attributes ?? Attributes);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with each member passed through ctx.Apply, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => InfPcEmit.Instance.CreateConfig(ctx.Apply(Name), ctx.Apply(Description), ctx.Apply(IsDefault), ctx.Apply(VersionNumber), ctx.Apply(Attributes));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfPcConfig, Builder>
        {
            /// <summary>
            /// Both overloads produce error nodes, through the constructors that set no members.
            /// </summary>
            protected override InfPcConfig CreateErrorNode(ref LocationInfo location) => new InfPcConfig(ref location);
            protected override InfPcConfig CreateErrorNode(Sequence<PlainAtom> text) => new InfPcConfig(text);
            public override Builder CreateBuilder(InfPcConfig node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfPcConfig>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// This write order must match the read order in CreateObject. Otherwise values would
            /// be read into the wrong members.
            /// </summary>
            protected override void WriteChildren(InfPcConfig node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                node.Description.Serialize(ctx);
                node.IsDefault.Serialize(ctx);
                node.VersionNumber.Serialize(ctx);
                node.Attributes.Serialize(ctx);
            }
            /// <summary>
            /// Uses the filler constructor, so deserialized nodes skip the null-member validation.
            /// </summary>
            protected override InfPcConfig CreateObject(SerializerContext ctx) => new InfPcConfig((InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Sequence<InfPcAttribute>.Read(ctx), 0);
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<InfPcConfig>
        {
            /// <summary>
            /// Each Member can hold a finished value or a child builder. BuildImpl prefers the
            /// builder when one is set.
            /// </summary>
            private Member<InfPcLiteral> name;
            private Member<InfPcLiteral> description;
            private Member<InfPcLiteral> isDefault;
            private Member<InfPcLiteral> versionNumber;
            private Sequence<InfPcAttribute> attributes;
            private SequenceBuilder<InfPcAttribute> attributesBuilder;
            // Constructors 
            public Builder(InfPcConfig origin = null) : base(origin)
            {
                // Seeds the members from the origin node. Empty optionals are left unset, and
                // Attributes shares the origin's sequence until it is replaced or edited.
                if (origin != null)
                {
                    name.Value = origin.Name;
                    if (origin.Description.HasValue)
                    {
                        description.Value = origin.Description.Value;
                    }
                    if (origin.IsDefault.HasValue)
                    {
                        isDefault.Value = origin.IsDefault.Value;
                    }
                    if (origin.VersionNumber.HasValue)
                    {
                        versionNumber.Value = origin.VersionNumber.Value;
                    }
                    attributes = origin.Attributes;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId => InfPcConstants.Config;

            // Member name
            public InfPcLiteral Name
            {
                get => name.Value;
                // Only Name rejects null here. The optional setters accept null, which leaves that
                // member absent in the built node.
                set => name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref name);
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => name.SetBuilder(builder, this);
            public MemberProxy<InfPcLiteral> GetNameSlot() => CreateMemberProxy(this, _name);
            static readonly MemberAccessor<InfPcLiteral, Builder> _name = builder => ref builder.name;
            // Member description
            public InfPcLiteral Description
            {
                get => description.Value;
                set => description.SetValue(value, this);
            }
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref description);
            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => description.SetBuilder(builder, this);
            public MemberProxy<InfPcLiteral> GetDescriptionSlot() => CreateMemberProxy(this, _description);
            static readonly MemberAccessor<InfPcLiteral, Builder> _description = builder => ref builder.description;
            // Member isDefault
            public InfPcLiteral IsDefault
            {
                get => isDefault.Value;
                set => isDefault.SetValue(value, this);
            }
            public TBuilder GetIsDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref isDefault);
            public void SetIsDefaultBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => isDefault.SetBuilder(builder, this);
            public MemberProxy<InfPcLiteral> GetIsDefaultSlot() => CreateMemberProxy(this, _isDefault);
            static readonly MemberAccessor<InfPcLiteral, Builder> _isDefault = builder => ref builder.isDefault;
            // Member versionNumber
            public InfPcLiteral VersionNumber
            {
                get => versionNumber.Value;
                set => versionNumber.SetValue(value, this);
            }
            public TBuilder GetVersionNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref versionNumber);
            public void SetVersionNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => versionNumber.SetBuilder(builder, this);
            public MemberProxy<InfPcLiteral> GetVersionNumberSlot() => CreateMemberProxy(this, _versionNumber);
            static readonly MemberAccessor<InfPcLiteral, Builder> _versionNumber = builder => ref builder.versionNumber;
            // Member attributes
            public SequenceBuilder<InfPcAttribute> AttributesBuilder => attributesBuilder ?? (attributesBuilder = CreateSequenceBuilder(attributes));
            public Sequence<InfPcAttribute> Attributes
            {
                get => attributes;
                set
                {
                    attributes = value;
                    SetModified();
                    attributesBuilder = null;
                }
            }

            // Build
            protected override InfPcConfig BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy, and CopyTrackerToken links the
                // result to the origin. Each optional comes from its child builder when one is
                // set, otherwise from the stored value, and is wrapped with Option.New.
                if (Origin != null)
                {
                    return Origin.Copy(name.GetValue(), Option.New(description.Builder?.Build() ?? description.Value), Option.New(isDefault.Builder?.Build() ?? isDefault.Value), Option.New(versionNumber.Builder?.Build() ?? versionNumber.Value), attributesBuilder?.Build() ?? attributes, CopyTrackerToken);
                }

                // Without an origin, a required member that was never set surfaces from the
                // emitter as ArgumentNullException. GetMissingMemberException converts it into a
                // builder-specific error.
                try
                {
                    return InfPcEmit.Instance.Config(name.GetValue(), description.Builder?.Build() ?? description.Value, isDefault.Builder?.Build() ?? isDefault.Value, versionNumber.Builder?.Build() ?? versionNumber.Value, attributesBuilder?.Build() ?? attributes);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
