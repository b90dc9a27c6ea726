/*
 * Represents a session-extension XML element as an immutable tree node, and converts it to and
 * from XML and a binary serializer stream. ReadFrom collects the element's attributes and its
 * CONNECTIONREFERENCE and ATTRIBUTE children, then creates the node through InfPcEmit. WriteTo
 * emits the same shape back out. The internal constructors reject null required members by naming
 * the first missing one, while the protected overloads assign fields unchecked. The nested Builder
 * holds mutable members and sequence builders seeded from an origin node; BuildImpl either copies
 * that origin through Copy, which records copy tracking, or creates a new node.
 */
#pragma warning disable CS1591 // Ignorar falta de comentarios en API pública

using System;
using System.Xml;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;



namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// The member order Name, Type, SubType, SInstanceName, TransformationType, the three optional
    /// literals, ConnectionReferences, Attributes is repeated in GetSlot, Replace, the serializer
    /// and every constructor, so a new member has to be added to each of them in the same position.
    /// </summary>
    public class InfPcSessionExtension : InfPcCompound
    {
        /// <summary>
        /// The five required literals are checked for null by the internal constructors; the
        /// protected constructors used for deserialization and error nodes may leave them null.
        /// </summary>
        public readonly InfPcLiteral Name;
        public readonly InfPcLiteral Type;
        public readonly InfPcLiteral SubType;
        public readonly InfPcLiteral SInstanceName;
        public readonly InfPcLiteral TransformationType;
        /// <summary>
        /// Optional literals are held as Option values so that an absent XML attribute stays
        /// distinguishable from a present one and is not written back out.
        /// </summary>
        public readonly Option<InfPcLiteral> DsqInstName;
        public readonly Option<InfPcLiteral> DsqInstType;
        public readonly Option<InfPcLiteral> ComponentVersion;
        /// <summary>
        /// Child element lists; document order is kept within each list, but the relative order
        /// between the two kinds of child is not.
        /// </summary>
        public readonly Sequence<InfPcConnectionReference> ConnectionReferences;
        public readonly Sequence<InfPcAttribute> Attributes;

        public const string NodeName = "SessionExtension";
        /// <summary>
        /// Expects the reader positioned on the element start; on return the reader sits just past
        /// the element, whether or not the element was empty.
        /// </summary>
        public static InfPcSessionExtension ReadFrom(XmlReader reader)
        {
            InfPcLiteral name = null;
            InfPcLiteral type = null;
            InfPcLiteral subType = null;
            InfPcLiteral sInstanceName = null;
            InfPcLiteral transformationType = null;
            InfPcLiteral dsqInstName = null;
            InfPcLiteral dsqInstType = null;
            InfPcLiteral componentVersion = null;
            // XML forbids duplicate attribute names on one element, so each local variable is
            // assigned at most once; any attribute not present leaves its variable null.
            for (int i=0; i<reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                // The value is converted before the name is checked, so the conversion also runs
                // for an attribute that the default case then rejects.
                var v = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch(reader.Name)
                {
                    case "NAME":
                        name = v;
                        break;
                    case "TYPE":
                        type = v;
                        break;
                    case "SUBTYPE":
                        subType = v;
                        break;
                    case "SINSTANCENAME":
                        sInstanceName = v;
                        break;
                    case "TRANSFORMATIONTYPE":
                        transformationType = v;
                        break;
                    case "DSQINSTNAME":
                        dsqInstName = v;
                        break;
                    case "DSQINSTTYPE":
                        dsqInstType = v;
                        break;
                    case "COMPONENTVERSION":
                        componentVersion = v;
                        break;
                    default:
                        // Unknown attributes are fatal here, whereas unknown child elements below
                        // are skipped silently.
                        throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            // After the loop the reader is on the last attribute; IsEmptyElement and
            // ReadStartElement only give correct results once it is back on the element node.
            reader.MoveToElement();
            // A self-closing element has no end tag, so ReadStartElement/ReadEndElement cannot be
            // used; Read alone moves past it and both lists are empty.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return InfPcEmit.Instance.SessionExtension(name, type, subType, sInstanceName, transformationType, dsqInstName, dsqInstType, componentVersion, Sequence<InfPcConnectionReference>.Empty, Sequence<InfPcAttribute>.Empty);
            }

            reader.ReadStartElement();
			var connectionReferences = new List<InfPcConnectionReference>();
			var attributes = new List<InfPcAttribute>();
            // The loop only progresses if each child ReadFrom advances the reader past its
            // element; text, whitespace and comments are consumed by the plain Read in the else
            // branch.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "CONNECTIONREFERENCE":
                            connectionReferences.Add(InfPcConnectionReference.ReadFrom(reader));
                            break;
                        case "ATTRIBUTE":
                            attributes.Add(InfPcAttribute.ReadFrom(reader));
                            break;
                        default:
                            // Skip consumes the unrecognised element together with its whole
                            // subtree, so nested content cannot be mistaken for a direct child.
                            reader.Skip();
                            break;
                    }
                }
                else
                    reader.Read();
            }
            // Consumes the closing tag so the reader ends on the following node, matching where
            // the empty-element branch leaves it.
            reader.ReadEndElement();
            // For example, children CONNECTIONREFERENCE, ATTRIBUTE, CONNECTIONREFERENCE produce
            // two connection references and one attribute, each list in document order.
            return InfPcEmit.Instance.SessionExtension(name, type, subType, sInstanceName, transformationType, dsqInstName, dsqInstType, componentVersion, connectionReferences.ToArray(), attributes.ToArray());
        }

        ///<inheritdoc/>
        public override void WriteTo(XmlWriter writer)
        {
            // All attributes are written before any child element because XmlWriter rejects
            // attribute writes once element content has started.
            writer.WriteStartElement("SESSIONEXTENSION");
            writer.WriteAttributeString("NAME", Name.Value.AsString());
            writer.WriteAttributeString("TYPE", Type.Value.AsString());
            writer.WriteAttributeString("SUBTYPE", SubType.Value.AsString());
            writer.WriteAttributeString("SINSTANCENAME", SInstanceName.Value.AsString());
            writer.WriteAttributeString("TRANSFORMATIONTYPE", TransformationType.Value.AsString());
            // Optional attributes are emitted only when the Option holds a value, so an attribute
            // missing on read is also missing on write.
            DsqInstName.IfSome(din => writer.WriteAttributeString("DSQINSTNAME", din.Value.AsString()));
            DsqInstType.IfSome(dit => writer.WriteAttributeString("DSQINSTTYPE", dit.Value.AsString()));
            ComponentVersion.IfSome(cv => writer.WriteAttributeString("COMPONENTVERSION", cv.Value.AsString()));
            // Children are grouped by kind: the interleaved example above is written back as both
            // connection references followed by the single attribute.
            foreach (InfPcConnectionReference item in ConnectionReferences)
                item.WriteTo(writer);
            foreach (InfPcAttribute item in Attributes)
                item.WriteTo(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Validating constructor: the MemberValidation call in the initializer runs before
        /// chaining, so a null required member throws before any field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcSessionExtension(
            [DisallowNull]InfPcLiteral name,
            [DisallowNull]InfPcLiteral type,
            [DisallowNull]InfPcLiteral subType,
            [DisallowNull]InfPcLiteral sInstanceName,
            [DisallowNull]InfPcLiteral transformationType,
            Option<InfPcLiteral> dsqInstName,
            Option<InfPcLiteral> dsqInstType,
            Option<InfPcLiteral> componentVersion,
            [DisallowNull]Sequence<InfPcConnectionReference> connectionReferences,
            [DisallowNull]Sequence<InfPcAttribute> attributes) 
            : this(MemberValidation(
                name,
                type,
                subType,
                sInstanceName,
                transformationType,
                connectionReferences,
                attributes) ? name : null,
                type,
                subType,
                sInstanceName,
                transformationType,
                dsqInstName,
                dsqInstType,
                componentVersion,
                connectionReferences,
                attributes,
                0)
        {
        }

        /// <summary>
        /// Checks only the reference-typed required members; the three Option parameters are
        /// structs and cannot be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            [DisallowNull]InfPcLiteral name,
            [DisallowNull]InfPcLiteral type,
            [DisallowNull]InfPcLiteral subType,
            [DisallowNull]InfPcLiteral sInstanceName,
            [DisallowNull]InfPcLiteral transformationType,
            [DisallowNull]Sequence<InfPcConnectionReference> connectionReferences,
            [DisallowNull]Sequence<InfPcAttribute> attributes)
        {
            // The chain reports only the first null in declaration order; for example, with Type
            // and Attributes both null, the exception's parameter name is "Type".
            string member = name is null ? "Name" : 
                type is null ? "Type" : 
                subType is null ? "SubType" : 
                sInstanceName is null ? "SInstanceName" : 
                transformationType is null ? "TransformationType" : 
                connectionReferences is null ? "ConnectionReferences" : 
                attributes is null ? "Attributes" 
            : null;
            if (member != null)
                throw new ArgumentNullException(member, "InfPcSessionExtension must not contain null members.");
            // Always true when reached, so the conditional in the constructor initializers always
            // forwards the real name; it exists only to run the checks inside an initializer.
            return true;
        }


        /// <summary>
        /// The trailing int only separates this unchecked overload from the validating one with the
        /// same member list; the serializer calls it with 0, so deserialized nodes skip null
        /// checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSessionExtension(
            InfPcLiteral name,
            InfPcLiteral type,
            InfPcLiteral subType,
            InfPcLiteral sInstanceName,
            InfPcLiteral transformationType,
            Option<InfPcLiteral> dsqInstName,
            Option<InfPcLiteral> dsqInstType,
            Option<InfPcLiteral> componentVersion,
            Sequence<InfPcConnectionReference> connectionReferences,
            Sequence<InfPcAttribute> attributes,
            int __filler): base(0)
        {
            this.Name = name;
			this.Type = type;
			this.SubType = subType;
			this.SInstanceName = sInstanceName;
			this.TransformationType = transformationType;
			this.DsqInstName = dsqInstName;
			this.DsqInstType = dsqInstType;
			this.ComponentVersion = componentVersion;
			this.ConnectionReferences = connectionReferences;
			this.Attributes = attributes;
        }

        /// <summary>
        /// Same validation as the constructor above, but the node also takes source location
        /// information, passed by ref to the location-aware base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcSessionExtension(
          [DisallowNull]InfPcLiteral name,
          [DisallowNull]InfPcLiteral type,
          [DisallowNull]InfPcLiteral subType,
          [DisallowNull]InfPcLiteral sInstanceName,
          [DisallowNull]InfPcLiteral transformationType,
          Option<InfPcLiteral> dsqInstName,
          Option<InfPcLiteral> dsqInstType,
          Option<InfPcLiteral> componentVersion,
          [DisallowNull]Sequence<InfPcConnectionReference> connectionReferences,
          [DisallowNull]Sequence<InfPcAttribute> attributes,
          ref LocationInfo locationInfo)
          : this(
             ref locationInfo,
             MemberValidation(
                name,
                type,
                subType,
                sInstanceName,
                transformationType,
                connectionReferences,
                attributes
            ) ? name : null,
            type,
            subType,
            sInstanceName,
            transformationType,
            dsqInstName,
            dsqInstType,
            componentVersion,
            connectionReferences,
            attributes)
        {
        }
        /// <summary>
        /// Unchecked location-aware overload; it passes false as the base's second argument, the
        /// flag that the error-node constructors below set to true or to a caller-chosen value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSessionExtension(
            ref LocationInfo locationInfo,
            InfPcLiteral name,
            InfPcLiteral type,
            InfPcLiteral subType,
            InfPcLiteral sInstanceName,
            InfPcLiteral transformationType,
            Option<InfPcLiteral> dsqInstName,
            Option<InfPcLiteral> dsqInstType,
            Option<InfPcLiteral> componentVersion,
            Sequence<InfPcConnectionReference> connectionReferences,
            Sequence<InfPcAttribute> attributes): base(ref locationInfo, false)
        {
            this.Name = name;
            this.Type = type;
            this.SubType = subType;
            this.SInstanceName = sInstanceName;
            this.TransformationType = transformationType;
            this.DsqInstName = dsqInstName;
            this.DsqInstType = dsqInstType;
            this.ComponentVersion = componentVersion;
            this.ConnectionReferences = connectionReferences;
            this.Attributes = attributes;
        }

        /// <summary>
        /// Leaves all members at their defaults (null references and empty Options) and lets the
        /// caller choose the flag passed to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSessionExtension(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds a node from raw text atoms with all members unset; NodeFactory uses it for error
        /// nodes created from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcSessionExtension(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only error node: always passes true to the base and assigns no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcSessionExtension(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected InfPcSessionExtension(PlainAtom node) : base(node)
        {

        }

        /// <summary>
        /// Returns the shared SessionExtension constant, the same id that Builder.TypeId reports.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return InfPcConstants.SessionExtension; } }

        /// <summary>
        /// Indexes 0 to 9 follow the member order exactly; required literals fill the slot
        /// directly, while Options and Sequences fill it themselves, and any index outside that
        /// range throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Name);
case 1: return slot.Fill(Type);
case 2: return slot.Fill(SubType);
case 3: return slot.Fill(SInstanceName);
case 4: return slot.Fill(TransformationType);
case 5: return DsqInstName.Fill(ref slot);
case 6: return DsqInstType.Fill(ref slot);
case 7: return ComponentVersion.Fill(ref slot);
case 8: return ConnectionReferences.Fill(ref slot);
case 9: return Attributes.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 10; } }

        /// <summary>
        /// Routes generic factory requests to this type's error-node constructors and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<InfPcSessionExtension, InfPcSessionExtension.Builder>
        {
            protected override InfPcSessionExtension CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcSessionExtension(ref location);
            }

            protected override InfPcSessionExtension CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcSessionExtension(text);
            }

            public override InfPcSessionExtension.Builder CreateBuilder(InfPcSessionExtension node)
            {
                return new InfPcSessionExtension.Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<InfPcSessionExtension, InfPcSessionExtension.Builder> Factory
        {
            [DebuggerStepThrough]
            get
            {
                // Created on first access and reused afterwards through the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps the current value, so reference members cannot be cleared through
        /// Copy. The Option parameters are nullable wrappers: null keeps the existing Option, while
        /// any supplied Option, including one without a value, replaces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcSessionExtension Copy(
          InfPcLiteral name = null,
          InfPcLiteral type = null,
          InfPcLiteral subType = null,
          InfPcLiteral sInstanceName = null,
          InfPcLiteral transformationType = null,
          Option<InfPcLiteral>? dsqInstName = null,
          Option<InfPcLiteral>? dsqInstType = null,
          Option<InfPcLiteral>? componentVersion = null,
          Sequence<InfPcConnectionReference> connectionReferences = null,
          Sequence<InfPcAttribute> attributes = null,
          Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Example: Copy(type: t) keeps every member but Type, and the result is registered
            // with TrackCopy before it is returned.
            var node = InfPcEmit.Instance.CreateSessionExtension(
                name ?? Name,
                type ?? Type,
                subType ?? SubType,
                sInstanceName ?? SInstanceName,
                transformationType ?? TransformationType,
                dsqInstName != null ? dsqInstName.Value : DsqInstName,
                dsqInstType != null ? dsqInstType.Value : DsqInstType,
                componentVersion != null ? componentVersion.Value : ComponentVersion,
                connectionReferences ?? ConnectionReferences,
                attributes ?? Attributes);
            // Records the link between this node and its copy using the optional token source.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer context to each member in slot order and creates a fresh node
            // from the results.
            return InfPcEmit.Instance.CreateSessionExtension(ctx.Apply(Name),ctx.Apply(Type),ctx.Apply(SubType),ctx.Apply(SInstanceName),ctx.Apply(TransformationType),ctx.Apply(DsqInstName),ctx.Apply(DsqInstType),ctx.Apply(ComponentVersion),ctx.Apply(ConnectionReferences),ctx.Apply(Attributes));
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so it can be discovered at composition
        /// time rather than registered by hand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<InfPcSessionExtension>
        {
            public override long Key
            {
                [DebuggerStepThrough]
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly, or fields
            /// would be read into the wrong members.
            /// </summary>
            protected override void WriteChildren(InfPcSessionExtension node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.Type);
                ctx.Write(node.SubType);
                ctx.Write(node.SInstanceName);
                ctx.Write(node.TransformationType);
                node.DsqInstName.Serialize(ctx);
                node.DsqInstType.Serialize(ctx);
                node.ComponentVersion.Serialize(ctx);
                node.ConnectionReferences.Serialize(ctx);
                node.Attributes.Serialize(ctx);
            }
            /// <summary>
            /// Uses the filler-int constructor, so a stream holding null required members is
            /// rebuilt without throwing.
            /// </summary>
            protected override InfPcSessionExtension CreateObject(SerializerContext ctx)
            {
                return new InfPcSessionExtension(
                    (InfPcLiteral)ctx.Read(),
                    (InfPcLiteral)ctx.Read(),
                    (InfPcLiteral)ctx.Read(),
                    (InfPcLiteral)ctx.Read(),
                    (InfPcLiteral)ctx.Read(),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Option<InfPcLiteral>.Read(ctx),
                    Sequence<InfPcConnectionReference>.Read(ctx),
                    Sequence<InfPcAttribute>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key; changing it changes the key that this serializer reports.
        /// </summary>
        private const long uniqueKey = 639276723730859371L;

        /// <summary>
        /// Mutable counterpart of the node: required and optional literals live in Member fields,
        /// which can hold either a value or a nested builder, and the sequences are held alongside
        /// lazily created sequence builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<InfPcSessionExtension>
        {
            /// <summary>
            /// Seeding from an origin assigns fields directly instead of using the property
            /// setters, so it neither triggers the null checks nor calls SetModified.
            /// </summary>
            public Builder(InfPcSessionExtension origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    name.Value = origin.Name;
                    type.Value = origin.Type;
                    subType.Value = origin.SubType;
                    sInstanceName.Value = origin.SInstanceName;
                    transformationType.Value = origin.TransformationType;
                    // Optional members are filled only when the origin has a value, so an absent
                    // Option leaves the builder member unset.
                    if (origin.DsqInstName.HasValue)
                        dsqInstName.Value = origin.DsqInstName.Value;
                    if (origin.DsqInstType.HasValue)
                        dsqInstType.Value = origin.DsqInstType.Value;
                    if (origin.ComponentVersion.HasValue)
                        componentVersion.Value = origin.ComponentVersion.Value;
                    // Sequences are shared with the origin; edits go through the lazily created
                    // sequence builders rather than through this reference.
                    connectionReferences = origin.ConnectionReferences;
                    attributes = origin.Attributes;
                }

            }

            public override int TypeId
            {
                [DebuggerStepThrough]
                get
                {
                    return InfPcConstants.SessionExtension;
                }
            }

            /// <summary>
            /// Required member: the setter throws ArgumentNullException on null before touching the
            /// stored member.
            /// </summary>
            public InfPcLiteral Name
            {
                get { return name.Value; }
                set
                {
                   name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
                }
            }

            /// <summary>
            /// Passes the field by ref so that the nested builder it returns is stored in this
            /// member and is used by BuildImpl.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode: InfPcLiteral
               where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral
            {
                name.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda gives the proxy direct access to this builder's field
            /// rather than to a copy of it.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetNameSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, b => ref b.name);
            }

            public InfPcLiteral Type
            {
                get { return type.Value; }
                set
                {
                   type.SetValue(value ?? throw new System.ArgumentNullException("value", "Type value can't be null."), this);
                }
            }

            public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode: InfPcLiteral
               where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref type);
            }

            public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral
            {
                type.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetTypeSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, b => ref b.type);
            }

            public InfPcLiteral SubType
            {
                get { return subType.Value; }
                set
                {
                   subType.SetValue(value ?? throw new System.ArgumentNullException("value", "SubType value can't be null."), this);
                }
            }

            public TBuilder GetSubTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode: InfPcLiteral
               where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref subType);
            }

            public void SetSubTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral
            {
                subType.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetSubTypeSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, b => ref b.subType);
            }

            public InfPcLiteral SInstanceName
            {
                get { return sInstanceName.Value; }
                set
                {
                   sInstanceName.SetValue(value ?? throw new System.ArgumentNullException("value", "SInstanceName value can't be null."), this);
                }
            }

            public TBuilder GetSInstanceNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode: InfPcLiteral
               where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref sInstanceName);
            }

            public void SetSInstanceNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral
            {
                sInstanceName.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetSInstanceNameSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, b => ref b.sInstanceName);
            }

            public InfPcLiteral TransformationType
            {
                get { return transformationType.Value; }
                set
                {
                   transformationType.SetValue(value ?? throw new System.ArgumentNullException("value", "TransformationType value can't be null."), this);
                }
            }

            public TBuilder GetTransformationTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode: InfPcLiteral
               where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref transformationType);
            }

            public void SetTransformationTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral
            {
                transformationType.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetTransformationTypeSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, b => ref b.transformationType);
            }

            /// <summary>
            /// Optional member: unlike the required ones, its setter accepts null.
            /// </summary>
            public InfPcLiteral DsqInstName
            {
                get { return dsqInstName.Value; }
                set { dsqInstName.SetValue(value, this); }
            }

            public TBuilder GetDsqInstNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode: InfPcLiteral
               where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref dsqInstName);
            }

            public void SetDsqInstNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral
            {
                dsqInstName.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetDsqInstNameSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, b => ref b.dsqInstName);
            }

            public InfPcLiteral DsqInstType
            {
                get { return dsqInstType.Value; }
                set { dsqInstType.SetValue(value, this); }
            }

            public TBuilder GetDsqInstTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode: InfPcLiteral
               where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref dsqInstType);
            }

            public void SetDsqInstTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral
            {
                dsqInstType.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetDsqInstTypeSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, b => ref b.dsqInstType);
            }

            public InfPcLiteral ComponentVersion
            {
                get { return componentVersion.Value; }
                set { componentVersion.SetValue(value, this); }
            }

            public TBuilder GetComponentVersionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode: InfPcLiteral
               where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref componentVersion);
            }

            public void SetComponentVersionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral
            {
                componentVersion.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetComponentVersionSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(this, b => ref b.componentVersion);
            }

            

            /// <summary>
            /// Created on first access from the current sequence; once it exists, BuildImpl uses
            /// its result instead of the plain field.
            /// </summary>
            public SequenceBuilder<InfPcConnectionReference> ConnectionReferencesBuilder
            {
                get { return connectionReferencesBuilder ?? (connectionReferencesBuilder = CreateSequenceBuilder(connectionReferences)); }
            }

            public Sequence<InfPcConnectionReference> ConnectionReferences
            {
                get { return connectionReferences; }
                // SetModified marks the builder as changed, and clearing the sequence builder
                // stops an older builder from overriding the new value at build time.
                set
                {
                    connectionReferences = value;
                    SetModified();
                    connectionReferencesBuilder = null;
                }
            }

            public SequenceBuilder<InfPcAttribute> AttributesBuilder
            {
                get { return attributesBuilder ?? (attributesBuilder = CreateSequenceBuilder(attributes)); }
            }

            public Sequence<InfPcAttribute> Attributes
            {
                get { return attributes; }
                set
                {
                    attributes = value;
                    SetModified();
                    attributesBuilder = null;
                }
            }

            /// <summary>
            /// Required literal members; an unset one yields null from GetValue, which Copy
            /// replaces with the origin's value.
            /// </summary>
            private Member<InfPcLiteral> name;

			private Member<InfPcLiteral> type;

			private Member<InfPcLiteral> subType;

			private Member<InfPcLiteral> sInstanceName;

			private Member<InfPcLiteral> transformationType;

			private Member<InfPcLiteral> dsqInstName;

			private Member<InfPcLiteral> dsqInstType;

			private Member<InfPcLiteral> componentVersion;

			/// <summary>
			/// Each sequence is paired with an optional builder, and the builder's result takes
			/// precedence over the plain field when both exist.
			/// </summary>
			private Sequence<InfPcConnectionReference> connectionReferences;
		    private SequenceBuilder<InfPcConnectionReference> connectionReferencesBuilder;
            private Sequence<InfPcAttribute> attributes;
		    private SequenceBuilder<InfPcAttribute> attributesBuilder;

            /// <summary>
            /// Nested builders take precedence over stored values for optional members and
            /// sequences.
            /// </summary>
            protected override InfPcSessionExtension BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, building goes through Copy so the copy tracker token is
                    // kept; null required values fall back to the origin's members, and the
                    // optional results are wrapped with Option.New before being passed on.
                    return Origin.Copy(
                                name.GetValue(),
                                type.GetValue(),
                                subType.GetValue(),
                                sInstanceName.GetValue(),
                                transformationType.GetValue(),
                                Option.New(dsqInstName.Builder?.Build() ?? dsqInstName.Value),
                                Option.New(dsqInstType.Builder?.Build() ?? dsqInstType.Value),
                                Option.New(componentVersion.Builder?.Build() ?? componentVersion.Value),
                                connectionReferencesBuilder?.Build() ?? connectionReferences,
                                attributesBuilder?.Build() ?? attributes,
                                    CopyTrackerToken);
                }
                else
                {
                    // Without an origin there is nothing to fall back on, so every required member
                    // must have been set.
                    try
                    {
                        return InfPcEmit.Instance.SessionExtension(
                            name.GetValue(),
                            type.GetValue(),
                            subType.GetValue(),
                            sInstanceName.GetValue(),
                            transformationType.GetValue(),
                            dsqInstName.Builder?.Build() ?? dsqInstName.Value,
                            dsqInstType.Builder?.Build() ?? dsqInstType.Value,
                            componentVersion.Builder?.Build() ?? componentVersion.Value,
                            connectionReferencesBuilder?.Build() ?? connectionReferences,
                            attributesBuilder?.Build() ?? attributes);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // An ArgumentNullException raised while creating the node is rethrown as
                        // the exception built by GetMissingMemberException.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }

    }
}
#pragma warning restore CS1591 // Ignorar falta de comentarios en API pública
