/*
 * Defines a syntax-tree node with two optional literal attributes and an ordered list of resource
 * references, and moves it between XML, a binary serializer and a mutable builder. ReadFrom parses
 * the element's attributes and RESOURCEREFERENCE children and passes them to InfPcEmit to create
 * the node. WriteTo writes the same attributes and children back, so the shape round-trips.
 * GetSlot, the Serializer and the constructors all take the three members in one fixed order,
 * which must stay aligned. Copy, Replace and the Builder make new nodes through InfPcEmit instead
 * of changing this one, whose fields are readonly.
 */
using System.Xml;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.InfPc.AST
{
    public class InfPcTransformResourceRef : InfPcCompound
    {
        /// <summary>
        /// Empty when the SINSTANCENAME attribute was absent on read; WriteTo then omits the
        /// attribute.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<InfPcLiteral> SInstanceName;
        public readonly Zenletia.Common.AST.Option<InfPcLiteral> TransformationType;
        /// <summary>
        /// Kept in document order; WriteTo emits the children in this same order.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<InfPcResourceReference> ResourceReferences;

        /// <summary>
        /// Hides the base NodeName. The element name that WriteTo writes is the upper-case
        /// "TRANSFORMRESOURCEREF", not this value.
        /// </summary>
        public new const string NodeName = "TransformResourceRef";
        /// <summary>
        /// Created on first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// The Serializer reports this constant as its Key, so it ties serialized data to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723730918822;

        /// <summary>
        /// Reads a InfoPcTransformResourceRef instance from a XML reader.
        /// </summary>

        public static InfPcTransformResourceRef ReadFrom(XmlReader reader)
        {
            // These stay null unless the attribute is present, and become empty options at the
            // return.
            InfPcLiteral ComputedSInstanceName = null;
            InfPcLiteral ComputedTransformationType = null;
            List<InfPcResourceReference> ComputedResourceReferences;

            // Every attribute's value is turned into a literal before its name is checked, and any
            // name other than the two known ones throws. Names are compared by exact case.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                var ComputedValue = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch (reader.Name)
                {
                    case "SINSTANCENAME":
                        ComputedSInstanceName = ComputedValue;
                        break;
                    case "TRANSFORMATIONTYPE":
                        ComputedTransformationType = ComputedValue;
                        break;
                    default:
                        throw new System.InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            // Returns the reader from the last attribute to the element itself, so IsEmptyElement
            // describes the element and not an attribute.
            reader.MoveToElement();
            ComputedResourceReferences = new List<InfPcResourceReference>();
            // Example: for <TRANSFORMRESOURCEREF
            // TRANSFORMATIONTYPE="x"><RESOURCEREFERENCE/></TRANSFORMRESOURCEREF>, SInstanceName
            // ends empty, TransformationType holds the literal for "x", and the list has one
            // reference.
            if (!reader.IsEmptyElement)
            {
                // Steps from the start tag into its content.
                reader.Read();
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    // Whitespace, text and comments are skipped one node at a time. Each child
                    // element is handed to InfPcResourceReference.ReadFrom, and the loop depends
                    // on that call moving the reader past the child, or it would never reach the
                    // end tag.
                    if (reader.NodeType == XmlNodeType.Element)
                        switch (reader.Name)
                        {
                            case "RESOURCEREFERENCE":
                                ComputedResourceReferences.Add(InfPcResourceReference.ReadFrom(reader));
                                break;
                            default:
                                throw new System.InvalidOperationException("Unexpected element " + reader.Name);
                        }
                    else
                        reader.Read();
                }
                // Consumes the closing tag, which leaves the reader after this element, the same
                // as the Read in the empty-element branch.
                reader.ReadEndElement();
            }
            else
                reader.Read();
            // The ?? turns each attribute that was never seen into Option.Empty. The list is
            // copied to an array for the node's sequence.
            return InfPcEmit.Instance.CreateTransformResourceRef(ComputedSInstanceName ?? Option<InfPcLiteral>.Empty, ComputedTransformationType ?? Option<InfPcLiteral>.Empty, ComputedResourceReferences.ToArray());
        }

        /// <summary>
        /// Writes an instance of a InfoPcTransformResourceRef instance to an XML writer.
        /// </summary>

        public override void WriteTo(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("TRANSFORMRESOURCEREF");
            // IfSome writes an attribute only when the option has a value, matching ReadFrom,
            // which leaves absent attributes empty.
            SInstanceName.IfSome(v => writer.WriteAttributeString("SINSTANCENAME", v.Value.AsString()));
            TransformationType.IfSome(v => writer.WriteAttributeString("TRANSFORMATIONTYPE", v.Value.AsString()));
            foreach (var node in ResourceReferences)
                node.WriteTo(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Only the sequence is checked for null. The two Option members are passed by value and
        /// cannot be null. Throws ArgumentNullException with the parameter name
        /// "ResourceReferences".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<InfPcResourceReference> resourceReferences)
        {
            var arg = resourceReferences == null ? "ResourceReferences" : null;
            if (arg != null)
                throw new ArgumentNullException(arg, "InfPcTransformResourceRef must not contain null members.");
            return true;
        }

        // Added: the forms InfPcEmit creates this node with (not in the first commit).
        internal InfPcTransformResourceRef(Zenletia.Common.AST.Option<InfPcLiteral> sInstanceName, Zenletia.Common.AST.Option<InfPcLiteral> transformationType, Zenletia.Common.AST.Sequence<InfPcResourceReference> resourceReferences) : this(sInstanceName, transformationType, resourceReferences, 0) { }
        /// <summary>
        /// Passes the location by ref into the protected constructor that carries a location, and
        /// marks the node as not an error.
        /// </summary>
        internal InfPcTransformResourceRef(Zenletia.Common.AST.Option<InfPcLiteral> sInstanceName, Zenletia.Common.AST.Option<InfPcLiteral> transformationType, Zenletia.Common.AST.Sequence<InfPcResourceReference> resourceReferences, Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, sInstanceName, transformationType, resourceReferences) { }

        /// <summary>
        /// The first internal constructor and Serializer.CreateObject both pass the int literal 0,
        /// which binds to this overload by exact type match rather than to the LocationInfo one.
        /// The int argument only selects the overload, and the base receives 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcTransformResourceRef(Zenletia.Common.AST.Option<InfPcLiteral> sInstanceName, Zenletia.Common.AST.Option<InfPcLiteral> transformationType, Zenletia.Common.AST.Sequence<InfPcResourceReference> resourceReferences, int __filler)
          : base(0)
        {
            this.SInstanceName = sInstanceName;
            this.TransformationType = transformationType;
            this.ResourceReferences = resourceReferences;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcTransformResourceRef(ref LocationInfo locationInfo, Zenletia.Common.AST.Option<InfPcLiteral> sInstanceName, Zenletia.Common.AST.Option<InfPcLiteral> transformationType, Zenletia.Common.AST.Sequence<InfPcResourceReference> resourceReferences)
          : base(ref locationInfo, false)
        {
            this.SInstanceName = sInstanceName;
            this.TransformationType = transformationType;
            this.ResourceReferences = resourceReferences;
        }

        /// <summary>
        /// Creates a node that has only a location and an error flag. All three members stay at
        /// their defaults.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcTransformResourceRef(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// NodeFactory uses this constructor to build an error node from raw text.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal InfPcTransformResourceRef(Zenletia.Common.AST.Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Always passes true for the error flag. NodeFactory uses it to build an error node from a
        /// location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal InfPcTransformResourceRef(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected InfPcTransformResourceRef(PlainAtom node)
          : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        { get { return InfPcConstants.TransformResourceRef; } }

        /// <summary>
        /// The index order 0, 1, 2 matches SlotCount and the order of the Serializer's writes. Any
        /// index outside that range throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
          switch (index)
          {
            case 0: return this.SInstanceName.Fill(ref slot);
            case 1: return this.TransformationType.Fill(ref slot);
            case 2: return this.ResourceReferences.Fill(ref slot);
          default: throw new System.ArgumentException("Index out of bounds");
          }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        { get { return 3; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<InfPcTransformResourceRef, Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Each Option parameter is nullable so that "not given" (null) keeps the current member,
        /// while passing Option.Empty clears it. A null sequence also keeps the current one. The
        /// copy is passed to TrackCopy together with the token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcTransformResourceRef Copy(Option<InfPcLiteral>? sInstanceName = null, Option<InfPcLiteral>? transformationType = null, Zenletia.Common.AST.Sequence<InfPcResourceReference> resourceReferences = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = InfPcEmit.Instance.CreateTransformResourceRef(
              (sInstanceName.HasValue ? sInstanceName.Value : this.SInstanceName),
              (transformationType.HasValue ? transformationType.Value : this.TransformationType),
              (resourceReferences ?? this.ResourceReferences));
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs each member through the replacer context in slot order and builds a new node
            // from the results.
            return InfPcEmit.Instance.CreateTransformResourceRef(
                ctx.Apply<InfPcLiteral>(this.SInstanceName),
                ctx.Apply<InfPcLiteral>(this.TransformationType),
                ctx.Apply<InfPcResourceReference>(this.ResourceReferences));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfPcTransformResourceRef, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads build error nodes through the matching protected
            /// internal constructors.
            /// </summary>
            protected override InfPcTransformResourceRef CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcTransformResourceRef(ref location);
            }

            protected override InfPcTransformResourceRef CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcTransformResourceRef(text);
            }

            public override Builder CreateBuilder(InfPcTransformResourceRef node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : InfPcCompound.CompoundSerializer<InfPcTransformResourceRef>
        {
            public override long Key
            { get { return InfPcTransformResourceRef.uniqueKey; } }

            /// <summary>
            /// The write order here must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(InfPcTransformResourceRef node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.SInstanceName.Serialize(ctx);
                node.TransformationType.Serialize(ctx);
                node.ResourceReferences.Serialize(ctx);
            }

            protected override InfPcTransformResourceRef CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments from left to right, so the three Read calls take the
                // members in the same order WriteChildren wrote them.
                return new InfPcTransformResourceRef(Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx), Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx), Zenletia.Common.AST.Sequence<InfPcResourceReference>.Read(ctx), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcTransformResourceRef>
        {
            private BaseBuilder.Member<InfPcLiteral> sInstanceName;
            private BaseBuilder.Member<InfPcLiteral> transformationType;
            private Zenletia.Common.AST.Sequence<InfPcResourceReference> resourceReferences;
            private Zenletia.Common.AST.SequenceBuilder<InfPcResourceReference> resourceReferencesBuilder;

            public Builder(InfPcTransformResourceRef origin = null) : base(origin)
            {
                // An option without a value is left as the member's default, so it stays unset in
                // the builder.
                if (origin != null)
                {
                    if (origin.SInstanceName.HasValue)
                        this.sInstanceName.Value = origin.SInstanceName.Value;
                    if (origin.TransformationType.HasValue)
                        this.transformationType.Value = origin.TransformationType.Value;
                    this.resourceReferences = origin.ResourceReferences;
                }
            }

            public override int TypeId { get { return InfPcConstants.TransformResourceRef; } }

            public InfPcLiteral SInstanceName { set { this.sInstanceName.SetValue(value, this); } get { return this.sInstanceName.Value; } }
            public TBuilder GetSInstanceNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref sInstanceName); }
            public void SetSInstanceNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { this.sInstanceName.SetBuilder(builder, this); }
            public MemberProxy<InfPcLiteral> GetSInstanceNameSlot() {return CreateMemberProxy(this, (builder) => ref builder.sInstanceName);}

            public InfPcLiteral TransformationType { set { this.transformationType.SetValue(value, this); } get { return this.transformationType.Value; } }
            public TBuilder GetTransformationTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref transformationType); }
            public void SetTransformationTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { this.transformationType.SetBuilder(builder, this); }
            public MemberProxy<InfPcLiteral> GetTransformationTypeSlot() {return CreateMemberProxy(this, (builder) => ref builder.transformationType);}

            /// <summary>
            /// Created on first access from the current sequence. Later edits go through this
            /// builder until ResourceReferences is assigned again.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<InfPcResourceReference> ResourceReferencesBuilder
            { get { return resourceReferencesBuilder ?? (resourceReferencesBuilder = CreateSequenceBuilder<InfPcResourceReference>(this.resourceReferences)); } }

            /// <summary>
            /// Assigning a sequence throws away any pending sequence builder, so BuildImpl uses the
            /// new value instead of earlier builder edits, and the builder is marked modified.
            /// </summary>
            public Zenletia.Common.AST.Sequence<InfPcResourceReference> ResourceReferences { set { this.resourceReferences = value; this.SetModified(); this.resourceReferencesBuilder = null; } get { return this.resourceReferences; } }

            /// <summary>
            /// In each member, a nested builder takes precedence over a value set directly. With an
            /// origin, the result comes from Origin.Copy with the copy-tracker token. Without one,
            /// InfPcEmit.TransformResourceRef creates it, and an ArgumentNullException from that
            /// call is turned into the builder's missing-member exception.
            /// </summary>
            protected override InfPcTransformResourceRef BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                    Option.New<InfPcLiteral>(sInstanceName.Builder?.Build() ?? sInstanceName.Value),
                    Option.New<InfPcLiteral>(transformationType.Builder?.Build() ?? transformationType.Value),
                    resourceReferencesBuilder?.Build() ?? resourceReferences, 
                    CopyTrackerToken);

                try
                {
                    return InfPcEmit.Instance.TransformResourceRef(
                        sInstanceName.Builder?.Build() ?? sInstanceName.Value,
                        transformationType.Builder?.Build() ?? transformationType.Value,
                        resourceReferencesBuilder?.Build() ?? resourceReferences);
                }
                catch (ArgumentNullException e)
                { throw GetMissingMemberException(e); }
            }
        }
    }
}
