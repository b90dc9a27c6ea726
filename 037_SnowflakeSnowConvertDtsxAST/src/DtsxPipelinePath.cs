namespace Snowflake.SnowConvert.Dtsx.AST {

    using Snowflake.SnowConvert.Dtsx.Tools;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;
    using System.Xml.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;

    /// <summary class="technical" group="Dtsx">
    /// Represents an abstract syntax tree node for PipelinePath elements in DTSX data flow tasks.
    /// </summary>
    public class DtsxPipelinePath : DtsxCompound {

        /// <summary>
        /// An element that specifies the string representation of the named object.
        /// </summary>
        public readonly DtsxLiteral RefId;
        /// <summary>
        /// An attribute that specifies the identifier of the path.
        /// </summary>
        public readonly Option<DtsxLiteral> Id;
        /// <summary>
        /// An attribute that specifies the name of the path.
        /// </summary>
        public readonly Option<DtsxLiteral> Name;
        /// <summary>
        /// An element that specifies the description of the named object.
        /// </summary>
        public readonly Option<DtsxLiteral> Description;
        /// <summary>
        /// An attribute that specifies the ID of the output of an upstream transformation to a downstream transformation that consumes the output. The ID must be unique within the Data Flow task.
        /// </summary>
        public readonly Option<DtsxLiteral> StartId;
        /// <summary>
        /// An attribute that specifies the ID of the input for a downstream transformation that consumes the output of an upstream transformation.
        /// </summary>
        public readonly Option<DtsxLiteral> EndId;

        /// <summary>
        /// The name of the node.
        /// </summary>
        public const string NodeName = "PipelinePath";

        /// <summary>
        /// Serializer returns this as its Key. It must stay distinct from every other serializer's
        /// key and stay stable, or stored nodes of this type cannot be matched back to this
        /// serializer.
        /// </summary>
        private const long uniqueKey = 639276723910324063L;

        /// <summary>
        /// Reads a DtsxPipelinePath from the specified XML element.
        /// </summary>
        /// <param name="element">The XML element for a <snc-ref class="technical" ref="PipelinePath" group="Dtsx"/> element.</param>
        /// <returns>The <seealso cref="DtsxPipelinePath"/> corresponding to <paramref name="element"/>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="element"/> is null</exception>
        public static DtsxPipelinePath ReadFrom(XElement element) {
            if (element is null)
                throw new ArgumentNullException(nameof(element));

            // A missing refId attribute does not leave the node without one. A compatibility value
            // is built from the element instead, so RefId is always set after reading.
            var refId = element.Attribute("refId")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                        ?? Utils.CreateCompatibilityRefIdUsingId(element);
            // An absent attribute becomes an empty Option, and the writer then omits it. A present
            // but empty attribute still becomes a literal holding an empty string.
            var id = element.Attribute("id")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                        ?? (DtsxLiteral) Option<DtsxLiteral>.Empty;
            var name = element.Attribute("name")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                        ?? (DtsxLiteral) Option<DtsxLiteral>.Empty;
            var description = element.Attribute("description")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                        ?? (DtsxLiteral) Option<DtsxLiteral>.Empty;
            var startId = element.Attribute("startId")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                        ?? (DtsxLiteral) Option<DtsxLiteral>.Empty;
            var endId = element.Attribute("endId")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value))
                        ?? (DtsxLiteral) Option<DtsxLiteral>.Empty;

            // All six values go through the emitter rather than the constructor, so any checks the
            // emitter applies to built nodes also apply to nodes read from XML.
            return DtsxEmit.Instance.PipelinePath(
                refId,
                id,
                name,
                description,
                startId,
                endId
            );
        }

        /// <inheritdoc/>
        public override void WriteTo(XmlWriter writer) {
            if (writer == null)
                throw new ArgumentNullException(nameof(writer));

            // The element is written as "path", not under NodeName.
            writer.WriteStartElement("path");
            // RefId is always written because it is required. Each optional attribute below is
            // written only when its Option has a value.
            writer.WriteAttributeString("refId", RefId.Value.AsString());
            Id.IfSome(id => writer.WriteAttributeString("id", id.Value.AsString()));
            Name.IfSome(name => writer.WriteAttributeString("name", name.Value.AsString()));
            Description.IfSome(desc => writer.WriteAttributeString("description", desc.Value.AsString()));
            StartId.IfSome(startId => writer.WriteAttributeString("startId", startId.Value.AsString()));
            EndId.IfSome(endId => writer.WriteAttributeString("endId", endId.Value.AsString()));
            writer.WriteEndElement();
        }
        
        #region Node Implementation

        [ExcludeFromCodeCoverage]
        internal DtsxPipelinePath(
            DtsxLiteral refId,
            Option<DtsxLiteral> id,
            Option<DtsxLiteral> name,
            Option<DtsxLiteral> description,
            Option<DtsxLiteral> startId,
            Option<DtsxLiteral> endId
        ) : this (
                MemberValidation(refId) ? refId : null,
                id,
                name,
                description,
                startId,
                endId,
                0
        ) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(DtsxLiteral refId)
        {
            // RefId is the only required member. The optional ones are Option values and are not
            // checked here.
            string message = refId is null ? nameof(RefId) : null;

            if (message is not null)
                throw new ArgumentNullException(message, "DtsxPipelinePath must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused __filler parameter only gives this overload a different signature from the
        /// internal constructor with the same six members. Callers that choose it, such as the
        /// serializer, bypass the RefId null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxPipelinePath(
            DtsxLiteral refId,
            Option<DtsxLiteral> id,
            Option<DtsxLiteral> name,
            Option<DtsxLiteral> description,
            Option<DtsxLiteral> startId,
            Option<DtsxLiteral> endId,
            int __filler
        ) : base(0) {
            this.RefId = refId;
            this.Id = id;
            this.Name = name;
            this.Description = description;
            this.StartId = startId;
            this.EndId = endId;
        }

        [ExcludeFromCodeCoverage]
        internal DtsxPipelinePath(
            DtsxLiteral refId,
            Option<DtsxLiteral> id,
            Option<DtsxLiteral> name,
            Option<DtsxLiteral> description,
            Option<DtsxLiteral> startId,
            Option<DtsxLiteral> endId,
            ref LocationInfo locationInfo
        ) : this(
                ref locationInfo,
                MemberValidation(refId) ? refId : null,
                id,
                name,
                description,
                startId,
                endId
        ) { }

        [ExcludeFromCodeCoverage]
        protected DtsxPipelinePath(
            ref LocationInfo locationInfo,
            DtsxLiteral refId,
            Option<DtsxLiteral> id,
            Option<DtsxLiteral> name,
            Option<DtsxLiteral> description,
            Option<DtsxLiteral> startId,
            Option<DtsxLiteral> endId
        ) : base(
            ref locationInfo,
            false
        ) {
            this.RefId = refId;
            this.Id = id;
            this.Name = name;
            this.Description = description;
            this.StartId = startId;
            this.EndId = endId;
        }

        [ExcludeFromCodeCoverage]
        protected DtsxPipelinePath(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal DtsxPipelinePath(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// This overload passes true for isError to the base, so it always produces an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxPipelinePath(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected DtsxPipelinePath(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType { get { return DtsxConstants.PipelinePath; } }

        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot) {
            // Slot indexes follow the declaration order of the members, with RefId at 0 and EndId
            // at 5. They must agree with SlotCount. RefId is filled directly because it is
            // required, and the others go through Option.Fill because they may be empty.
            switch (index) {
                case 0:
                    return slot.Fill(this.RefId);
                case 1:
                    return this.Id.Fill(ref slot);
                case 2:
                    return this.Name.Fill(ref slot);
                case 3:
                    return this.Description.Fill(ref slot);
                case 4:
                    return this.StartId.Fill(ref slot);
                case 5:
                    return this.EndId.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// This must equal the number of cases handled in GetSlot. A larger value would reach the
        /// default branch and throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 6; } }

        private static NodeFactory factory;

        /// <summary>
        /// Gets a factory for <seealso cref="DtsxPipelinePath"/> objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DtsxPipelinePath, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxPipelinePath, Builder> {
            /// <summary>
            /// Error nodes carry only a location or raw text. Their member fields stay at their
            /// defaults, so RefId is null on them.
            /// </summary>
            protected override DtsxPipelinePath CreateErrorNode(ref LocationInfo location) {
                return new DtsxPipelinePath(ref location);
            }

            protected override DtsxPipelinePath CreateErrorNode(Sequence<PlainAtom> text) {
                return new DtsxPipelinePath(text);
            }

            public override Builder CreateBuilder(DtsxPipelinePath node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Creates a <seealso cref="DtsxPipelinePath"/>, optionally using a different value for any member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxPipelinePath Copy(
            DtsxLiteral refId = null, Option<DtsxLiteral>? id = null,
            Option<DtsxLiteral>? name = null, Option<DtsxLiteral>? description = null,
            Option<DtsxLiteral>? startId = null, Option<DtsxLiteral>? endId = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        ) {
            // A null argument means "keep this node's value". The optional members are nullable
            // Options, so passing Option.Empty clears a member, while passing null leaves it
            // unchanged. RefId cannot be cleared this way, since null keeps the current value.
            var result = DtsxEmit.Instance.CreatePipelinePath(
                refId ?? this.RefId, id ?? this.Id, name ?? this.Name,
                description ?? this.Description, startId ?? this.StartId,
                endId ?? this.EndId
            );
            // The copy is registered with the tracker so it can be related to this node. When
            // trackerTokenSource is null, that null is passed through unchanged.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Replaces any replaceable node in a tree of <seealso cref="DtsxPipelinePath"/> objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Each member is passed through the replacer context, so a replaced child produces a
            // new node with the other members carried over.
            return DtsxEmit.Instance.CreatePipelinePath(
                ctx.Apply(this.RefId), ctx.Apply(this.Id), ctx.Apply(this.Name),
                ctx.Apply(this.Description), ctx.Apply(this.StartId), ctx.Apply(this.EndId)
            );
        }

        /// <summary>
        /// A serializer for <seealso cref="DtsxPipelinePath"/> objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxPipelinePath> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The order of writes here is the wire format. CreateObject reads the values back in
            /// this same order, so reordering, adding or removing a member means changing both
            /// methods together.
            /// </summary>
            protected override void WriteChildren(DtsxPipelinePath node, SerializerContext ctx) {
                ctx.Write(node.RefId);
                node.Id.Serialize(ctx);
                node.Name.Serialize(ctx);
                node.Description.Serialize(ctx);
                node.StartId.Serialize(ctx);
                node.EndId.Serialize(ctx);
            }

            /// <summary>
            /// The reads follow the order of WriteChildren: RefId first as a plain value, then the
            /// five optional members. Passing the trailing 0 selects the constructor that skips
            /// MemberValidation and assigns the fields directly.
            /// </summary>
            protected override DtsxPipelinePath CreateObject(SerializerContext ctx) {
                return new DtsxPipelinePath(
                    (DtsxLiteral) ctx.Read(),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    Option<DtsxLiteral>.Read(ctx),
                    0
                );
            }
        }

        #endregion

        /// <summary>
        /// A builder for <seealso cref="DtsxPipelinePath"/> objects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxPipelinePath> {

            BaseBuilder.Member<DtsxLiteral> refId;
            BaseBuilder.Member<DtsxLiteral> id;
            BaseBuilder.Member<DtsxLiteral> name;
            BaseBuilder.Member<DtsxLiteral> description;
            BaseBuilder.Member<DtsxLiteral> startId;
            BaseBuilder.Member<DtsxLiteral> endId;

            /// <summary>
            /// Creates a new empty <seealso cref="DtsxPipelinePath.Builder"/>
            /// or initialized from a <seealso cref="DtsxPipelinePath"/>.
            /// </summary>
            /// <remarks>
            /// If <paramref name="origin"/> is not null then the new DtsxPipelinePath.Builder
            /// will be initialized with the same members as the original.
            /// <paramref name="origin"/> is not modified and if the builder
            /// is not changed the original node will be returned from
            /// <seealso cref="Build()"/>.
            /// </remarks>
            public Builder(DtsxPipelinePath origin = null) : base(origin) {
                // Optional members are copied only when the origin has a value. An empty Option on
                // the origin leaves the builder member unset, which BuildImpl turns back into an
                // empty Option.
                if (origin is object) {
                    this.refId.Value = origin.RefId;
                    if (origin.Id.HasValue)
                        this.id.Value = origin.Id.Value;
                    if (origin.Name.HasValue)
                        this.name.Value = origin.Name.Value;
                    if (origin.Description.HasValue)
                        this.description.Value = origin.Description.Value;
                    if (origin.StartId.HasValue)
                        this.startId.Value = origin.StartId.Value;
                    if (origin.EndId.HasValue)
                        this.endId.Value = origin.EndId.Value;
                }
            }

            /// <inheritdoc/>
            public override int TypeId { get { return DtsxConstants.PipelinePath; } }

            /// <summary>
            /// Gets or sets <seealso cref="DtsxPipelinePath.RefId"/>.
            /// </summary>
            public DtsxLiteral RefId {
                get { return refId.Value; }
                set {
                    // Unlike the optional members, RefId rejects null at assignment time, so a
                    // builder cannot be given a null RefId through this setter.
                    refId.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RefId value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets a builder for <seealso cref="DtsxPipelinePath.RefId"/>.
            /// </summary>
            public TBuilder GetRefIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref refId);
            }
            /// <summary>
            /// Sets the builder for <seealso cref="DtsxPipelinePath.RefId"/>.
            /// </summary>
            public void SetRefIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
                refId.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets a proxy for <seealso cref="DtsxPipelinePath.RefId"/>.
            /// </summary>
            public MemberProxy<DtsxLiteral> GetRefIdSlot() {
                // The proxy reads and writes the builder's own field by reference, so changes
                // through it affect this builder.
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static b => ref b.refId);
            }

            /// <summary>
            /// Gets or sets <seealso cref="DtsxPipelinePath.Id"/>.
            /// </summary>
            public DtsxLiteral Id {
                get { return id.Value; }
                // Null is accepted here and means the member is absent in the built node.
                set { id.SetValue(value, this); }
            }
            /// <summary>
            /// Gets a builder for <seealso cref="DtsxPipelinePath.Id"/>.
            /// </summary>
            public TBuilder GetIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref id);
            }
            /// <summary>
            /// Sets the builder for <seealso cref="DtsxPipelinePath.Id"/>.
            /// </summary>
            public void SetIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
                id.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets a proxy for <seealso cref="DtsxPipelinePath.Id"/>.
            /// </summary>
            public MemberProxy<DtsxLiteral> GetIdSlot() {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static b => ref b.id);
            }

            /// <summary>
            /// Gets or sets <seealso cref="DtsxPipelinePath.Name"/>.
            /// </summary>
            public DtsxLiteral Name {
                get { return name.Value; }
                set { name.SetValue(value, this); }
            }
            /// <summary>
            /// Gets a builder for <seealso cref="DtsxPipelinePath.Name"/>.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref name);
            }
            /// <summary>
            /// Sets the builder for <seealso cref="DtsxPipelinePath.Name"/>.
            /// </summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
                name.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets a proxy for <seealso cref="DtsxPipelinePath.Name"/>.
            /// </summary>
            public MemberProxy<DtsxLiteral> GetNameSlot() {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static b => ref b.name);
            }

            /// <summary>
            /// Gets or sets <seealso cref="DtsxPipelinePath.Description"/>.
            /// </summary>
            public DtsxLiteral Description {
                get { return description.Value; }
                set { description.SetValue(value, this); }
            }
            /// <summary>
            /// Gets a builder for <seealso cref="DtsxPipelinePath.Description"/>.
            /// </summary>
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref description);
            }
            /// <summary>
            /// Sets the builder for <seealso cref="DtsxPipelinePath.Description"/>.
            /// </summary>
            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
                description.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets a proxy for <seealso cref="DtsxPipelinePath.Description"/>.
            /// </summary>
            public MemberProxy<DtsxLiteral> GetDescriptionSlot() {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static b => ref b.description);
            }

            /// <summary>
            /// Gets or sets <seealso cref="DtsxPipelinePath.StartId"/>.
            /// </summary>
            public DtsxLiteral StartId {
                get { return startId.Value; }
                set { startId.SetValue(value, this); }
            }
            /// <summary>
            /// Gets a builder for <seealso cref="DtsxPipelinePath.StartId"/>.
            /// </summary>
            public TBuilder GetStartIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref startId);
            }
            /// <summary>
            /// Sets the builder for <seealso cref="DtsxPipelinePath.StartId"/>.
            /// </summary>
            public void SetStartIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
                startId.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets a proxy for <seealso cref="DtsxPipelinePath.StartId"/>.
            /// </summary>
            public MemberProxy<DtsxLiteral> GetStartIdSlot() {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static b => ref b.startId);
            }

            /// <summary>
            /// Gets or sets <seealso cref="DtsxPipelinePath.EndId"/>.
            /// </summary>
            public DtsxLiteral EndId {
                get { return endId.Value; }
                set { endId.SetValue(value, this); }
            }
            /// <summary>
            /// Gets a builder for <seealso cref="DtsxPipelinePath.EndId"/>.
            /// </summary>
            public TBuilder GetEndIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref endId);
            }
            /// <summary>
            /// Sets the builder for <seealso cref="DtsxPipelinePath.EndId"/>.
            /// </summary>
            public void SetEndIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral {
                endId.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets a proxy for <seealso cref="DtsxPipelinePath.EndId"/>.
            /// </summary>
            public MemberProxy<DtsxLiteral> GetEndIdSlot() {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, static b => ref b.endId);
            }

            [ExcludeFromCodeCoverage]
            protected override DtsxPipelinePath BuildImpl() {
                // With an origin, building goes through Copy, so untouched members keep the
                // origin's values and the copy is tracked with this builder's token. A member's
                // nested builder, when present, takes priority over its stored value, and the
                // result is wrapped with Option.New so that a null becomes an empty member.
                if (this.Origin is object)
                    return this.Origin.Copy(
                        refId.GetValue(),
                        Option.New(((IBuilder<DtsxLiteral>) this.id.Builder)?.Build() ?? id.Value),
                        Option.New(((IBuilder<DtsxLiteral>) this.name.Builder)?.Build() ?? name.Value),
                        Option.New(((IBuilder<DtsxLiteral>) this.description.Builder)?.Build() ?? description.Value),
                        Option.New(((IBuilder<DtsxLiteral>) this.startId.Builder)?.Build() ?? startId.Value),
                        Option.New(((IBuilder<DtsxLiteral>) this.endId.Builder)?.Build() ?? endId.Value),
                        this.CopyTrackerToken
                    );
                // Without an origin, refId.GetValue() or the emitter may raise
                // ArgumentNullException when RefId was never set. That exception is turned into
                // the builder's missing-member exception.
                try {
                    return DtsxEmit.Instance.PipelinePath(
                        refId.GetValue(),
                        ((IBuilder<DtsxLiteral>) this.id.Builder)?.Build() ?? id.Value,
                        ((IBuilder<DtsxLiteral>) this.name.Builder)?.Build() ?? name.Value,
                        ((IBuilder<DtsxLiteral>) this.description.Builder)?.Build() ?? description.Value,
                        ((IBuilder<DtsxLiteral>) this.startId.Builder)?.Build() ?? startId.Value,
                        ((IBuilder<DtsxLiteral>) this.endId.Builder)?.Build() ?? endId.Value
                    );
                }
                catch (ArgumentNullException _) {
                    // The original exception is passed along so its parameter name stays available
                    // to the caller.
                    throw GetMissingMemberException(_);
                }
            }
        }
    }
}
