/*
 * Defines the pipeline syntax-tree node, which has one required literal Id, nine optional literal
 * attributes, a required Components child and an optional Paths child. The public constructors
 * pass Id and Components through MemberValidation, which throws on null, and then forward to
 * protected constructors that only assign fields. GetSlot exposes the twelve children in a fixed
 * index order. The Serializer writes them in that same order and CreateObject reads them back in
 * it, so these three sequences must stay aligned. Copy and Replace build new nodes through
 * DtsxEmit.Instance.CreatePipeline. Builder gathers values or nested builders and produces a node
 * either by copying its Origin or by calling DtsxEmit.Instance.Pipeline.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public partial class DtsxPipeline
    {
        /// <summary>
        /// Required member: the validating constructors reject null here, and slot index 0 and the
        /// first serialized value refer to it.
        /// </summary>
        public readonly DtsxLiteral Id;
        /// <summary>
        /// Optional attribute text is held as Option&lt;DtsxLiteral&gt;, from Name through
        /// RunInOptimizedMode, so a missing attribute is an empty Option rather than null; ReadFrom
        /// fills each one from the matching XML attribute and WriteTo writes it only when present.
        /// </summary>
        public readonly Option<DtsxLiteral> Name;
        public readonly Option<DtsxLiteral> Version;
        public readonly Option<DtsxLiteral> Description;
        public readonly Option<DtsxLiteral> DefaultBufferMaxRows;
        public readonly Option<DtsxLiteral> EngineThreads;
        public readonly Option<DtsxLiteral> DefaultBufferSize;
        public readonly Option<DtsxLiteral> BLOBTempStoragePath;
        public readonly Option<DtsxLiteral> BufferTempStoragePath;
        public readonly Option<DtsxLiteral> RunInOptimizedMode;
        /// <summary>
        /// Required child at slot index 10; like Id, the validating constructors and the Builder
        /// setter reject null.
        /// </summary>
        public readonly DtsxPipelineComponents Components;
        /// <summary>
        /// Optional child at slot index 11; WriteTo emits it after Components only when it has a
        /// value.
        /// </summary>
        public readonly Option<DtsxPipelinePaths> Paths;

        /// <summary>
        /// Declaration of the node name
        /// </summary>
        public new const string NodeName = "Pipeline";
        /// <summary>
        /// Cached factory instance, created the first time the Factory property is read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key to identify this node type to the serialization framework.
        /// </summary>
        const long uniqueKey =
        639276723910318844;

       /// <summary>
       /// The call to MemberValidation sits inside the argument expression because a constructor
       /// initializer cannot contain statements; it either throws or returns true, so id is
       /// forwarded unchanged. The trailing 0 selects the protected overload with the __filler
       /// parameter, whose signature would otherwise be identical to this one.
       /// </summary>
       [SuppressMessage("Usage", "CA2214:Do not call overridable methods in constructors")]
        [ExcludeFromCodeCoverage]
        internal DtsxPipeline(DtsxLiteral id, Option<DtsxLiteral> name, Option<DtsxLiteral> version, Option<DtsxLiteral> description, Option<DtsxLiteral> defaultBufferMaxRows, Option<DtsxLiteral> engineThreads, Option<DtsxLiteral> defaultBufferSize, Option<DtsxLiteral> bLOBTempStoragePath, Option<DtsxLiteral> bufferTempStoragePath, Option<DtsxLiteral> runInOptimizedMode, DtsxPipelineComponents components, Option<DtsxPipelinePaths> paths) : this(
            MemberValidation(id, components) ? id : null,
            name,
            version,
            description,
            defaultBufferMaxRows,
            engineThreads,
            defaultBufferSize,
            bLOBTempStoragePath,
            bufferTempStoragePath,
            runInOptimizedMode,
            components,
            paths,
            0
        )
        { }

        /// <summary>
        /// Checks Id before Components, so when both are null the exception names "Id"; for example
        /// (null, null) throws ArgumentNullException with parameter name "Id". The bool return
        /// exists only so the check can be used inside a constructor-initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(DtsxLiteral id, DtsxPipelineComponents components)
        {
            // Evaluates to the name of the first null required member, or to null when both are
            // set.
            string nullParameter =
                id == null ? "Id"
                : components == null ? "Components"
                : default;

            if (nullParameter != null) throw new ArgumentNullException(nullParameter, "DtsxPipeline must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns fields without any null check; it is reached from the validating internal
        /// constructor and from Serializer.CreateObject, so deserialized nodes skip
        /// MemberValidation. __filler only distinguishes the signature and is ignored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxPipeline(
            DtsxLiteral id,
            Option<DtsxLiteral> name,
            Option<DtsxLiteral> version,
            Option<DtsxLiteral> description,
            Option<DtsxLiteral> defaultBufferMaxRows,
            Option<DtsxLiteral> engineThreads,
            Option<DtsxLiteral> defaultBufferSize,
            Option<DtsxLiteral> bLOBTempStoragePath,
            Option<DtsxLiteral> bufferTempStoragePath,
            Option<DtsxLiteral> runInOptimizedMode,
            DtsxPipelineComponents components,
            Option<DtsxPipelinePaths> paths,
            int __filler
        ) : base(0)
        {
            this.Id = id;
            this.Name = name;
            this.Version = version;
            this.Description = description;
            this.DefaultBufferMaxRows = defaultBufferMaxRows;
            this.EngineThreads = engineThreads;
            this.DefaultBufferSize = defaultBufferSize;
            this.BLOBTempStoragePath = bLOBTempStoragePath;
            this.BufferTempStoragePath = bufferTempStoragePath;
            this.RunInOptimizedMode = runInOptimizedMode;
            this.Components = components;
            this.Paths = paths;
        }

        /// <summary>
        /// Same validation as the constructor above, but forwards the caller's LocationInfo by
        /// reference so the node keeps its source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxPipeline(DtsxLiteral id, Option<DtsxLiteral> name, Option<DtsxLiteral> version, Option<DtsxLiteral> description, Option<DtsxLiteral> defaultBufferMaxRows, Option<DtsxLiteral> engineThreads, Option<DtsxLiteral> defaultBufferSize, Option<DtsxLiteral> bLOBTempStoragePath, Option<DtsxLiteral> bufferTempStoragePath, Option<DtsxLiteral> runInOptimizedMode, DtsxPipelineComponents components, Option<DtsxPipelinePaths> paths, ref LocationInfo locationInfo): this(
            ref locationInfo,
            MemberValidation(id, components) ? id : null,
            name,
            version,
            description,
            defaultBufferMaxRows,
            engineThreads,
            defaultBufferSize,
            bLOBTempStoragePath,
            bufferTempStoragePath,
            runInOptimizedMode,
            components,
            paths
        )
        { }

        /// <summary>
        /// Assigns all twelve fields and passes isError as false to the base, marking a normal
        /// located node; no null checks happen here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxPipeline(ref LocationInfo locationInfo, DtsxLiteral id, Option<DtsxLiteral> name, Option<DtsxLiteral> version, Option<DtsxLiteral> description, Option<DtsxLiteral> defaultBufferMaxRows, Option<DtsxLiteral> engineThreads, Option<DtsxLiteral> defaultBufferSize, Option<DtsxLiteral> bLOBTempStoragePath, Option<DtsxLiteral> bufferTempStoragePath, Option<DtsxLiteral> runInOptimizedMode, DtsxPipelineComponents components, Option<DtsxPipelinePaths> paths): base(ref locationInfo, false)
        {
            this.Id = id;
            this.Name = name;
            this.Version = version;
            this.Description = description;
            this.DefaultBufferMaxRows = defaultBufferMaxRows;
            this.EngineThreads = engineThreads;
            this.DefaultBufferSize = defaultBufferSize;
            this.BLOBTempStoragePath = bLOBTempStoragePath;
            this.BufferTempStoragePath = bufferTempStoragePath;
            this.RunInOptimizedMode = runInOptimizedMode;
            this.Components = components;
            this.Paths = paths;
        }

        /// <summary>
        /// Leaves every field at its default, so Id and Components are null; subclasses choose
        /// whether the node is an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxPipeline(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Builds a node from raw text; used by NodeFactory for error nodes, and leaves all members
        /// unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxPipeline(Sequence<PlainAtom> text): base(text)
        { }

        /// <summary>
        /// Always marks the node as an error, with members left unset; NodeFactory uses this
        /// overload for located error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxPipeline(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        { }

        [ExcludeFromCodeCoverage]
        protected DtsxPipeline(PlainAtom node) : base(node)
        { }

        /// <summary>
        /// Type tag shared with Builder.TypeId, so both report DtsxConstants.Pipeline.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.Pipeline;

        /// <summary>
        /// Maps a child index to its member in declaration order: indexes 0 and 10 are required and
        /// filled directly, and the others go through each Option's own Fill so that absent values
        /// are handled by Option. For example, index 10 yields Components, and index 12 or a
        /// negative index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case  0: return slot.Fill(Id);
                case  1: return this.Name.Fill(ref slot);
                case  2: return this.Version.Fill(ref slot);
                case  3: return this.Description.Fill(ref slot);
                case  4: return this.DefaultBufferMaxRows.Fill(ref slot);
                case  5: return this.EngineThreads.Fill(ref slot);
                case  6: return this.DefaultBufferSize.Fill(ref slot);
                case  7: return this.BLOBTempStoragePath.Fill(ref slot);
                case  8: return this.BufferTempStoragePath.Fill(ref slot);
                case  9: return this.RunInOptimizedMode.Fill(ref slot);
                case 10: return slot.Fill(Components);
                case 11: return this.Paths.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled by GetSlot, which runs from 0 through 11.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 12;


        /// <summary>
        /// Lazily creates and caches the NodeFactory on first access.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DtsxPipeline, DtsxPipeline.Builder> Factory => factory ?? (factory = new DtsxPipeline.NodeFactory());

        /// <summary>
        /// A null argument means "keep this node's value". The Option parameters are nullable so a
        /// caller can still clear a member: passing Option&lt;DtsxLiteral&gt;.Empty for name yields
        /// a copy without Name, while omitting name keeps the current one. Id and Components cannot
        /// be cleared this way, because null falls back to the existing value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxPipeline Copy(
            DtsxLiteral id = null,
            Option<DtsxLiteral>? name = null,
            Option<DtsxLiteral>? version = null,
            Option<DtsxLiteral>? description = null,
            Option<DtsxLiteral>? defaultBufferMaxRows = null,
            Option<DtsxLiteral>? engineThreads = null,
            Option<DtsxLiteral>? defaultBufferSize = null,
            Option<DtsxLiteral>? bLOBTempStoragePath = null,
            Option<DtsxLiteral>? bufferTempStoragePath = null,
            Option<DtsxLiteral>? runInOptimizedMode = null,
            DtsxPipelineComponents components = null,
            Option<DtsxPipelinePaths>? paths = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // Builds through the emitter rather than a constructor, so the new node is created by
            // the same path ReadFrom and Replace use.
            var newNode = DtsxEmit.Instance.CreatePipeline(
                id ?? Id,
                name != null ? name.Value : Name,
                version != null ? version.Value : Version,
                description != null ? description.Value : Description,
                defaultBufferMaxRows != null ? defaultBufferMaxRows.Value : DefaultBufferMaxRows,
                engineThreads != null ? engineThreads.Value : EngineThreads,
                defaultBufferSize != null ? defaultBufferSize.Value : DefaultBufferSize,
                bLOBTempStoragePath != null ? bLOBTempStoragePath.Value : BLOBTempStoragePath,
                bufferTempStoragePath != null ? bufferTempStoragePath.Value : BufferTempStoragePath,
                runInOptimizedMode != null ? runInOptimizedMode.Value : RunInOptimizedMode,
                components ?? Components,
                paths != null ? paths.Value : Paths
            );
            // Passes the new node and the optional token source to TrackCopy before returning it.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Applies the replacer context to each of the twelve members in slot order and builds a
        /// fresh node from the results through CreatePipeline.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => DtsxEmit.Instance.CreatePipeline(
            ctx.Apply(Id),
            ctx.Apply(Name),
            ctx.Apply(Version),
            ctx.Apply(Description),
            ctx.Apply(DefaultBufferMaxRows),
            ctx.Apply(EngineThreads),
            ctx.Apply(DefaultBufferSize),
            ctx.Apply(BLOBTempStoragePath),
            ctx.Apply(BufferTempStoragePath),
            ctx.Apply(RunInOptimizedMode),
            ctx.Apply(Components),
            ctx.Apply(Paths)
        );

        /// <summary>
        /// Supplies error nodes, either from a location or from raw text, and builders for
        /// DtsxPipeline; it is the type returned by the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<DtsxPipeline, DtsxPipeline.Builder>
        {
            protected override DtsxPipeline CreateErrorNode(ref LocationInfo location) =>
                new DtsxPipeline(ref location);

            protected override DtsxPipeline CreateErrorNode(Sequence<PlainAtom> text) =>
                new DtsxPipeline(text);

            public override Builder CreateBuilder(DtsxPipeline node) => new Builder(node);
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the composition container can discover
        /// it.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<DtsxPipeline>
        {

            public override long Key => DtsxPipeline.uniqueKey;

            /// <summary>
            /// Write order must match the read order in CreateObject exactly. Id and Components are
            /// written as plain children, and each optional member serializes itself together with
            /// its presence.
            /// </summary>
            protected override void WriteChildren(DtsxPipeline node, SerializerContext ctx)
            {
                ctx.Write(node.Id);
                node.Name.Serialize(ctx);
                node.Version.Serialize(ctx);
                node.Description.Serialize(ctx);
                node.DefaultBufferMaxRows.Serialize(ctx);
                node.EngineThreads.Serialize(ctx);
                node.DefaultBufferSize.Serialize(ctx);
                node.BLOBTempStoragePath.Serialize(ctx);
                node.BufferTempStoragePath.Serialize(ctx);
                node.RunInOptimizedMode.Serialize(ctx);
                ctx.Write(node.Components);
                node.Paths.Serialize(ctx);
            }

            /// <summary>
            /// Reads members back in the order WriteChildren wrote them and casts the two required
            /// children. The final default argument picks the protected constructor with __filler,
            /// which skips MemberValidation.
            /// </summary>
            protected override DtsxPipeline CreateObject(SerializerContext ctx) => new DtsxPipeline(
                (DtsxLiteral)ctx.Read(),
                Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx),
                Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx),
                Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx),
                Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx),
                Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx),
                Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx),
                Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx),
                Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx),
                Zenletia.Common.AST.Option<DtsxLiteral>.Read(ctx),
                (DtsxPipelineComponents)ctx.Read(),
                Zenletia.Common.AST.Option<DtsxPipelinePaths>.Read(ctx),
                default
            );
        }

        /// <summary>
        /// Mutable counterpart of DtsxPipeline: each member can hold either a direct value or a
        /// nested builder, and BuildImpl resolves them into a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxPipeline>
        {
            /// <summary>
            /// Optional members are stored as plain Member fields rather than Options; a member
            /// that was never set stands for an absent value.
            /// </summary>
            Member<DtsxLiteral> id;
            Member<DtsxLiteral> name;
            Member<DtsxLiteral> version;
            Member<DtsxLiteral> description;
            Member<DtsxLiteral> defaultBufferMaxRows;
            Member<DtsxLiteral> engineThreads;
            Member<DtsxLiteral> defaultBufferSize;
            Member<DtsxLiteral> bLOBTempStoragePath;
            Member<DtsxLiteral> bufferTempStoragePath;
            Member<DtsxLiteral> runInOptimizedMode;
            Member<DtsxPipelineComponents> components;
            Member<DtsxPipelinePaths> paths;

            /// <summary>
            /// When editing an existing node, copies Id and Components unconditionally and each
            /// optional member only when it has a value, so absent members stay unset in the
            /// builder.
            /// </summary>
            public Builder(DtsxPipeline origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.id.Value = origin.Id;
                    if (origin.Name.HasValue) name.Value = origin.Name.Value;
                    if (origin.Version.HasValue) version.Value = origin.Version.Value;
                    if (origin.Description.HasValue) description.Value = origin.Description.Value;
                    if (origin.DefaultBufferMaxRows.HasValue) defaultBufferMaxRows.Value = origin.DefaultBufferMaxRows.Value;
                    if (origin.EngineThreads.HasValue) engineThreads.Value = origin.EngineThreads.Value;
                    if (origin.DefaultBufferSize.HasValue) defaultBufferSize.Value = origin.DefaultBufferSize.Value;
                    if (origin.BLOBTempStoragePath.HasValue) bLOBTempStoragePath.Value = origin.BLOBTempStoragePath.Value;
                    if (origin.BufferTempStoragePath.HasValue) bufferTempStoragePath.Value = origin.BufferTempStoragePath.Value;
                    if (origin.RunInOptimizedMode.HasValue) runInOptimizedMode.Value = origin.RunInOptimizedMode.Value;
                    this.components.Value = origin.Components;
                    if (origin.Paths.HasValue) paths.Value = origin.Paths.Value;
                }
            }

            public override int TypeId => DtsxConstants.Pipeline;

            /// <summary>
            /// Mirrors the node's rule that Id is required: the setter throws on null instead of
            /// storing it.
            /// </summary>
            public DtsxLiteral Id
            {
                get => id.Value;
                set => id.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Id value can't be null."), this);
            }
            /// <summary>
            /// Returns a nested builder for Id, created by the given factory and attached to the id
            /// member, so edits to it are resolved when BuildImpl runs.
            /// </summary>
            public TBuilder GetIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    this.GetBuilder(factory, ref id);
            public void SetIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral =>
                id.SetBuilder(builder, this);
            /// <summary>
            /// The ref-returning lambda lets the proxy read and write the builder's id field in
            /// place rather than a copy of it.
            /// </summary>
            public MemberProxy<DtsxLiteral> GetIdSlot() =>
                CreateMemberProxy(this, builder => ref builder.id);
            /// <summary>
            /// Unlike Id, the setter accepts null, which leaves Name absent when the node is built.
            /// </summary>
            public DtsxLiteral Name
            {
                get => name.Value;
                set => name.SetValue(value, this);
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    this.GetBuilder(factory, ref name);
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral =>
                name.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetNameSlot() =>
                CreateMemberProxy(this, builder => ref builder.name);
            public DtsxLiteral Version
            {
                get => version.Value;
                set => version.SetValue(value, this);
            }
            public TBuilder GetVersionBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    this.GetBuilder(factory, ref version);
            public void SetVersionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral =>
                version.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetVersionSlot() =>
                CreateMemberProxy(this, builder => ref builder.version);
            public DtsxLiteral Description
            {
                get => description.Value;
                set => description.SetValue(value, this);
            }
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    this.GetBuilder(factory, ref description);
            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral =>
                description.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetDescriptionSlot() =>
                CreateMemberProxy(this, builder => ref builder.description);
            public DtsxLiteral DefaultBufferMaxRows
            {
                get => defaultBufferMaxRows.Value;
                set => defaultBufferMaxRows.SetValue(value, this);
            }
            public TBuilder GetDefaultBufferMaxRowsBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    this.GetBuilder(factory, ref defaultBufferMaxRows);
            public void SetDefaultBufferMaxRowsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral =>
                defaultBufferMaxRows.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetDefaultBufferMaxRowsSlot() =>
                CreateMemberProxy(this, builder => ref builder.defaultBufferMaxRows);
            public DtsxLiteral EngineThreads
            {
                get => engineThreads.Value;
                set => engineThreads.SetValue(value, this);
            }
            public TBuilder GetEngineThreadsBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    this.GetBuilder(factory, ref engineThreads);
            public void SetEngineThreadsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral =>
                engineThreads.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetEngineThreadsSlot() =>
                CreateMemberProxy(this, builder => ref builder.engineThreads);
            public DtsxLiteral DefaultBufferSize
            {
                get => defaultBufferSize.Value;
                set => defaultBufferSize.SetValue(value, this);
            }
            public TBuilder GetDefaultBufferSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    this.GetBuilder(factory, ref defaultBufferSize);
            public void SetDefaultBufferSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral =>
                defaultBufferSize.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetDefaultBufferSizeSlot() =>
                CreateMemberProxy(this, builder => ref builder.defaultBufferSize);
            public DtsxLiteral BLOBTempStoragePath
            {
                get => bLOBTempStoragePath.Value;
                set => bLOBTempStoragePath.SetValue(value, this);
            }
            public TBuilder GetBLOBTempStoragePathBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    this.GetBuilder(factory, ref bLOBTempStoragePath);
            public void SetBLOBTempStoragePathBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral =>
                bLOBTempStoragePath.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetBLOBTempStoragePathSlot() =>
                CreateMemberProxy(this, builder => ref builder.bLOBTempStoragePath);
            public DtsxLiteral BufferTempStoragePath
            {
                get => bufferTempStoragePath.Value;
                set => bufferTempStoragePath.SetValue(value, this);
            }
            public TBuilder GetBufferTempStoragePathBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    this.GetBuilder(factory, ref bufferTempStoragePath);
            public void SetBufferTempStoragePathBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral =>
                bufferTempStoragePath.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetBufferTempStoragePathSlot() =>
                CreateMemberProxy(this, builder => ref builder.bufferTempStoragePath);
            public DtsxLiteral RunInOptimizedMode
            {
                get => runInOptimizedMode.Value;
                set => runInOptimizedMode.SetValue(value, this);
            }
            public TBuilder GetRunInOptimizedModeBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : DtsxLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    this.GetBuilder(factory, ref runInOptimizedMode);
            public void SetRunInOptimizedModeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral =>
                runInOptimizedMode.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetRunInOptimizedModeSlot() =>
                CreateMemberProxy(this, builder => ref builder.runInOptimizedMode);
            /// <summary>
            /// Required like Id, so null is rejected in the setter.
            /// </summary>
            public DtsxPipelineComponents Components
            {
                get => components.Value;
                set => components.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Components value can't be null."), this);
            }
            public TBuilder GetComponentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : DtsxPipelineComponents
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    this.GetBuilder(factory, ref components);
            /// <summary>
            /// Convenience overload that uses DtsxPipelineComponents.Factory as the default
            /// factory.
            /// </summary>
            public DtsxPipelineComponents.Builder GetComponentsBuilder()
                => this.GetComponentsBuilder<DtsxPipelineComponents, DtsxPipelineComponents.Builder>(DtsxPipelineComponents.Factory);
            public void SetComponentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxPipelineComponents =>
                components.SetBuilder(builder, this);
            public MemberProxy<DtsxPipelineComponents> GetComponentsSlot() =>
                CreateMemberProxy(this, builder => ref builder.components);
            /// <summary>
            /// Optional: null is accepted and leaves Paths absent in the built node.
            /// </summary>
            public DtsxPipelinePaths Paths
            {
                get => paths.Value;
                set => paths.SetValue(value, this);
            }
            public TBuilder GetPathsBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : DtsxPipelinePaths
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    this.GetBuilder(factory, ref paths);
            public DtsxPipelinePaths.Builder GetPathsBuilder()
                => this.GetPathsBuilder<DtsxPipelinePaths, DtsxPipelinePaths.Builder>(DtsxPipelinePaths.Factory);
            public void SetPathsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxPipelinePaths =>
                paths.SetBuilder(builder, this);
            public MemberProxy<DtsxPipelinePaths> GetPathsSlot() =>
                CreateMemberProxy(this, builder => ref builder.paths);

            /// <summary>
            /// Each member takes its nested builder's result first and falls back to the stored
            /// value. With an Origin it calls Copy and wraps every optional in Option.New, so the
            /// non-null nullable arguments override the origin's values; the copy tracker token is
            /// passed along too. Without an Origin it calls the emitter directly.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override DtsxPipeline BuildImpl()
            {
                // If id.GetValue() returns null, Copy falls back to the Origin's Id, and the same
                // holds for Components.
                if (Origin != null) return Origin.Copy(
                    id.GetValue(),
                    Option.New<DtsxLiteral>(name.Builder?.Build() ?? name.Value),
                    Option.New<DtsxLiteral>(version.Builder?.Build() ?? version.Value),
                    Option.New<DtsxLiteral>(description.Builder?.Build() ?? description.Value),
                    Option.New<DtsxLiteral>(defaultBufferMaxRows.Builder?.Build() ?? defaultBufferMaxRows.Value),
                    Option.New<DtsxLiteral>(engineThreads.Builder?.Build() ?? engineThreads.Value),
                    Option.New<DtsxLiteral>(defaultBufferSize.Builder?.Build() ?? defaultBufferSize.Value),
                    Option.New<DtsxLiteral>(bLOBTempStoragePath.Builder?.Build() ?? bLOBTempStoragePath.Value),
                    Option.New<DtsxLiteral>(bufferTempStoragePath.Builder?.Build() ?? bufferTempStoragePath.Value),
                    Option.New<DtsxLiteral>(runInOptimizedMode.Builder?.Build() ?? runInOptimizedMode.Value),
                    components.Builder?.Build() ?? components.Value,
                    Option.New<DtsxPipelinePaths>(paths.Builder?.Build() ?? paths.Value),
                    this.CopyTrackerToken
                );
                // Only this branch catches ArgumentNullException from the emitter, converting it
                // through GetMissingMemberException so the error reports the missing member.
                try { return DtsxEmit.Instance.Pipeline(
                    id.GetValue(),
                    name.Builder?.Build() ?? name.Value,
                    version.Builder?.Build() ?? version.Value,
                    description.Builder?.Build() ?? description.Value,
                    defaultBufferMaxRows.Builder?.Build() ?? defaultBufferMaxRows.Value,
                    engineThreads.Builder?.Build() ?? engineThreads.Value,
                    defaultBufferSize.Builder?.Build() ?? defaultBufferSize.Value,
                    bLOBTempStoragePath.Builder?.Build() ?? bLOBTempStoragePath.Value,
                    bufferTempStoragePath.Builder?.Build() ?? bufferTempStoragePath.Value,
                    runInOptimizedMode.Builder?.Build() ?? runInOptimizedMode.Value,
                    components.Builder?.Build() ?? components.Value,
                    paths.Builder?.Build() ?? paths.Value
                ); }
                catch (System.ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }
}
