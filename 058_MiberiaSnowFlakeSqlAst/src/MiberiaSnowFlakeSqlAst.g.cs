namespace Miberia.SnowFlake.Sql.Ast
{
    using MiberiaAnsiSqlAst = global::Miberia.AnsiSql.AST;
    using ZenletiaAST = global::Zenletia.Common.AST;
    using AST = global::Zenletia.Common.AST;

    /// <summary>
    /// Internal representation of 'CreateStream' element.</summary>
    public class SfCreateStream : MiberiaAnsiSqlAst.SqlDataDefinitionLanguage, MiberiaAnsiSqlAst.ISqlReferencingElement, MiberiaAnsiSqlAst.ISqlNamedElement, ZenletiaAST.ICompound 
    {
        // Name: Create, Type: SqlKeyword, Index: 0
        public readonly MiberiaAnsiSqlAst.SqlKeyword Create;
        // Name: OrReplace, Type: Option`SqlOrReplace, Index: 1
        public readonly ZenletiaAST.Option<MiberiaAnsiSqlAst.SqlOrReplace> OrReplace;
        // Name: Stream, Type: SfKeyword, Index: 2
        public readonly SfKeyword Stream;
        // Name: IfNotExists, Type: Option`SqlIfNotExists, Index: 3
        public readonly ZenletiaAST.Option<MiberiaAnsiSqlAst.SqlIfNotExists> IfNotExists;
        // Name: Name, Type: SqlName, Index: 4
        public readonly MiberiaAnsiSqlAst.SqlName Name;
        // Name: CopyGrants, Type: Option`SfCopyGrants, Index: 5
        public readonly ZenletiaAST.Option<SfCopyGrants> CopyGrants;
        // Name: On, Type: SqlKeyword, Index: 6
        public readonly MiberiaAnsiSqlAst.SqlKeyword On;
        // Name: StreamSource, Type: SfCreateStreamSource, Index: 7
        public readonly SfCreateStreamSource StreamSource;
        // Name: SourceName, Type: SqlName, Index: 8
        public readonly MiberiaAnsiSqlAst.SqlName SourceName;
        // Name: AtBeforeTimeTravel, Type: Option`SfAtBeforeTimeTravel, Index: 9
        public readonly ZenletiaAST.Option<SfAtBeforeTimeTravel> AtBeforeTimeTravel;
        // Name: ConfigurationElements, Type: Sequence`ISqlCreateTableOption, Index: 10
        public readonly ZenletiaAST.Sequence<MiberiaAnsiSqlAst.ISqlCreateTableOption> ConfigurationElements;

        public const string NodeName = "CreateStream";

        private static readonly global::Zenletia.Common.Nil InitToken = Miberia.SnowFlake.Sql.Ast.SfLanguageServices.InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// Returns the Kind of the element.
        /// </summary>
        public MiberiaAnsiSqlAst.ElementKind GetElementKind()
        {
            return MiberiaAnsiSqlAst.ElementKind.UnknownObject;
        }

        /// <summary>
        /// Returns the element name.
        /// </summary>
        public MiberiaAnsiSqlAst.ISqlName GetName()
        {
            return this.Name;
        }

        /// <summary>
        /// Constructor for creating an new immutable node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfCreateStream(
            MiberiaAnsiSqlAst.SqlKeyword create
            , ZenletiaAST.Option<MiberiaAnsiSqlAst.SqlOrReplace> orReplace
            , SfKeyword stream
            , ZenletiaAST.Option<MiberiaAnsiSqlAst.SqlIfNotExists> ifNotExists
            , MiberiaAnsiSqlAst.SqlName name
            , ZenletiaAST.Option<SfCopyGrants> copyGrants
            , MiberiaAnsiSqlAst.SqlKeyword on
            , SfCreateStreamSource streamSource
            , MiberiaAnsiSqlAst.SqlName sourceName
            , ZenletiaAST.Option<SfAtBeforeTimeTravel> atBeforeTimeTravel
            , ZenletiaAST.Sequence<MiberiaAnsiSqlAst.ISqlCreateTableOption> configurationElements
        ) : this(
            MemberValidation( create, stream, name, on, streamSource, sourceName, configurationElements )? create : null
            , orReplace
            , stream
            , ifNotExists
            , name
            , copyGrants
            , on
            , streamSource
            , sourceName
            , atBeforeTimeTravel
            , configurationElements
            , 0
        )
        {
        }

        /// <summary>
        /// Validates members which should not be null and throws <see cref="System.ArgumentNullException" /> exception if fails.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(
            MiberiaAnsiSqlAst.SqlKeyword create
            , SfKeyword stream
            , MiberiaAnsiSqlAst.SqlName name
            , MiberiaAnsiSqlAst.SqlKeyword on
            , SfCreateStreamSource streamSource
            , MiberiaAnsiSqlAst.SqlName sourceName
            , ZenletiaAST.Sequence<MiberiaAnsiSqlAst.ISqlCreateTableOption> configurationElements
        )
        {
            string name_of_null_member
            = create == null ? "Create"
            : stream == null ? "Stream"
            : name == null ? "Name"
            : on == null ? "On"
            : streamSource == null ? "StreamSource"
            : sourceName == null ? "SourceName"
            : configurationElements == null ? "ConfigurationElements"
            : default(string);
            if (name_of_null_member != null) throw new System.ArgumentNullException( name_of_null_member, "SfCreateStream must not contain null members.");
            return true;
        }

        /// <summary>
        /// Node constructor (for internal use only).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfCreateStream(
            MiberiaAnsiSqlAst.SqlKeyword create
            , ZenletiaAST.Option<MiberiaAnsiSqlAst.SqlOrReplace> orReplace
            , SfKeyword stream
            , ZenletiaAST.Option<MiberiaAnsiSqlAst.SqlIfNotExists> ifNotExists
            , MiberiaAnsiSqlAst.SqlName name
            , ZenletiaAST.Option<SfCopyGrants> copyGrants
            , MiberiaAnsiSqlAst.SqlKeyword on
            , SfCreateStreamSource streamSource
            , MiberiaAnsiSqlAst.SqlName sourceName
            , ZenletiaAST.Option<SfAtBeforeTimeTravel> atBeforeTimeTravel
            , ZenletiaAST.Sequence<MiberiaAnsiSqlAst.ISqlCreateTableOption> configurationElements
            , int __filler
        ) : base(0)
        {
            _ = InitToken;
            this.Create = create;
            this.OrReplace = orReplace;
            this.Stream = stream;
            this.IfNotExists = ifNotExists;
            this.Name = name;
            this.CopyGrants = copyGrants;
            this.On = on;
            this.StreamSource = streamSource;
            this.SourceName = sourceName;
            this.AtBeforeTimeTravel = atBeforeTimeTravel;
            this.ConfigurationElements = configurationElements;
        }

        /// <summary>
        /// Constructor for creating a new immutable node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfCreateStream(
            MiberiaAnsiSqlAst.SqlKeyword create
            , ZenletiaAST.Option<MiberiaAnsiSqlAst.SqlOrReplace> orReplace
            , SfKeyword stream
            , ZenletiaAST.Option<MiberiaAnsiSqlAst.SqlIfNotExists> ifNotExists
            , MiberiaAnsiSqlAst.SqlName name
            , ZenletiaAST.Option<SfCopyGrants> copyGrants
            , MiberiaAnsiSqlAst.SqlKeyword on
            , SfCreateStreamSource streamSource
            , MiberiaAnsiSqlAst.SqlName sourceName
            , ZenletiaAST.Option<SfAtBeforeTimeTravel> atBeforeTimeTravel
            , ZenletiaAST.Sequence<MiberiaAnsiSqlAst.ISqlCreateTableOption> configurationElements
            , ref ZenletiaAST.LocationInfo locationInfo
        ) : this(
            ref locationInfo
            , MemberValidation( create, stream, name, on, streamSource, sourceName, configurationElements )? create : null
            , orReplace
            , stream
            , ifNotExists
            , name
            , copyGrants
            , on
            , streamSource
            , sourceName
            , atBeforeTimeTravel
            , configurationElements
        )
        {
        }

        /// <summary>
        /// Node constructor (for internal use only).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfCreateStream(
            ref ZenletiaAST.LocationInfo locationInfo
            , MiberiaAnsiSqlAst.SqlKeyword create
            , ZenletiaAST.Option<MiberiaAnsiSqlAst.SqlOrReplace> orReplace
            , SfKeyword stream
            , ZenletiaAST.Option<MiberiaAnsiSqlAst.SqlIfNotExists> ifNotExists
            , MiberiaAnsiSqlAst.SqlName name
            , ZenletiaAST.Option<SfCopyGrants> copyGrants
            , MiberiaAnsiSqlAst.SqlKeyword on
            , SfCreateStreamSource streamSource
            , MiberiaAnsiSqlAst.SqlName sourceName
            , ZenletiaAST.Option<SfAtBeforeTimeTravel> atBeforeTimeTravel
            , ZenletiaAST.Sequence<MiberiaAnsiSqlAst.ISqlCreateTableOption> configurationElements
        ) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Create = create;
            this.OrReplace = orReplace;
            this.Stream = stream;
            this.IfNotExists = ifNotExists;
            this.Name = name;
            this.CopyGrants = copyGrants;
            this.On = on;
            this.StreamSource = streamSource;
            this.SourceName = sourceName;
            this.AtBeforeTimeTravel = atBeforeTimeTravel;
            this.ConfigurationElements = configurationElements;
        }

        /// <summary>
        /// Node constructor (for internal use only).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfCreateStream(
            ref ZenletiaAST.LocationInfo locationInfo
            , bool isError
        ) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Constructor for error-nodes (for internal use only).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfCreateStream(ZenletiaAST.Sequence<ZenletiaAST.PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Constructor for error-nodes (for internal use only).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfCreateStream( ref ZenletiaAST.LocationInfo locationInfo ) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Constructor for error-nodes (for internal use only).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfCreateStream(ZenletiaAST.PlainAtom node) : base(node) {
            _ = InitToken;
        }

        /// <summary>
        /// Returns the node type identifier.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.CreateStream; } }

        /// <summary>
        /// Returns the particular child node at the specified index.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref ZenletiaAST.Slot slot)
        {
            switch (index) {
            case 0: return slot.Fill(this.Create);
            case 1: return this.OrReplace.Fill(ref slot);
            case 2: return slot.Fill(this.Stream);
            case 3: return this.IfNotExists.Fill(ref slot);
            case 4: return slot.Fill(this.Name);
            case 5: return this.CopyGrants.Fill(ref slot);
            case 6: return slot.Fill(this.On);
            case 7: return slot.Fill(this.StreamSource);
            case 8: return slot.Fill(this.SourceName);
            case 9: return this.AtBeforeTimeTravel.Fill(ref slot);
            case 10: return this.ConfigurationElements.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Returns the number of the child in the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 11; } }

        /// <summary>
        /// Returns the factory object, which is associated with this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static ZenletiaAST.Factory<SfCreateStream,SfCreateStream.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Creates a copy of this node, replacing the given members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfCreateStream Copy(
            ZenletiaAST.Option<MiberiaAnsiSqlAst.SqlOrReplace>? orReplace = default
            , ZenletiaAST.Option<MiberiaAnsiSqlAst.SqlIfNotExists>? ifNotExists = default
            , MiberiaAnsiSqlAst.SqlName name = null
            , ZenletiaAST.Option<SfCopyGrants>? copyGrants = default
            , SfCreateStreamSource streamSource = null
            , MiberiaAnsiSqlAst.SqlName sourceName = null
            , ZenletiaAST.Option<SfAtBeforeTimeTravel>? atBeforeTimeTravel = default
            , ZenletiaAST.Sequence<MiberiaAnsiSqlAst.ISqlCreateTableOption> configurationElements = null
            , global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            SfCreateStream copy = SfEmit.Instance.CreateCreateStream(
                this.Create
                , orReplace.HasValue ? orReplace.Value : this.OrReplace
                , this.Stream
                , ifNotExists.HasValue ? ifNotExists.Value : this.IfNotExists
                , name ?? this.Name
                , copyGrants.HasValue ? copyGrants.Value : this.CopyGrants
                , this.On
                , streamSource ?? this.StreamSource
                , sourceName ?? this.SourceName
                , atBeforeTimeTravel.HasValue ? atBeforeTimeTravel.Value : this.AtBeforeTimeTravel
                , configurationElements ?? this.ConfigurationElements
            );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Creates a new node with the children replaced by the given context.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override ZenletiaAST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateCreateStream(
                ctx.Apply<MiberiaAnsiSqlAst.SqlKeyword>(this.Create)
                , ctx.Apply<MiberiaAnsiSqlAst.SqlOrReplace>(this.OrReplace)
                , ctx.Apply<SfKeyword>(this.Stream)
                , ctx.Apply<MiberiaAnsiSqlAst.SqlIfNotExists>(this.IfNotExists)
                , ctx.Apply<MiberiaAnsiSqlAst.SqlName>(this.Name)
                , ctx.Apply<SfCopyGrants>(this.CopyGrants)
                , ctx.Apply<MiberiaAnsiSqlAst.SqlKeyword>(this.On)
                , ctx.Apply<SfCreateStreamSource>(this.StreamSource)
                , ctx.Apply<MiberiaAnsiSqlAst.SqlName>(this.SourceName)
                , ctx.Apply<SfAtBeforeTimeTravel>(this.AtBeforeTimeTravel)
                , ctx.Apply<MiberiaAnsiSqlAst.ISqlCreateTableOption>(this.ConfigurationElements)
            );
        }

        /// <summary>
        /// Returns the language services associated with this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override ZenletiaAST.LanguageServices Services { get { return SfLanguageServices.Instance; } }

        /// <summary>
        /// Factory for creating new <see cref="SfCreateStream" /> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : ZenletiaAST.Factory<SfCreateStream,SfCreateStream.Builder>
        {
            /// <summary>
            /// Creates an new error node with a location information.
            /// </summary>
            protected override SfCreateStream CreateErrorNode(ref ZenletiaAST.LocationInfo location)
            {
                return new SfCreateStream(ref location);
            }
            /// <summary>
            /// Creates an new error node with a set of children.
            /// </summary>
            protected override SfCreateStream CreateErrorNode(ZenletiaAST.Sequence<ZenletiaAST.PlainAtom> text)
            {
                return new SfCreateStream(text);
            }
            /// <summary>
            /// Creates an new builder associated with a node.
            /// </summary>
            public override SfCreateStream.Builder CreateBuilder(SfCreateStream node) {
                return new SfCreateStream.Builder(node);
            }
        }

        /// <summary>
        /// Serializer object for writing and reading <see cref="SfCreateStream" /> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : ZenletiaAST.Compound.CompoundSerializer<SfCreateStream>
        {
            public override long Key {
                get { return SfCreateStream.uniqueKey; }
            }
            protected override void WriteChildren(SfCreateStream node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Create);
                node.OrReplace.Serialize(ctx);
                ctx.Write(node.Stream);
                node.IfNotExists.Serialize(ctx);
                ctx.Write(node.Name);
                node.CopyGrants.Serialize(ctx);
                ctx.Write(node.On);
                ctx.Write(node.StreamSource);
                ctx.Write(node.SourceName);
                node.AtBeforeTimeTravel.Serialize(ctx);
                node.ConfigurationElements.Serialize(ctx);
            }
            protected override SfCreateStream CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SfCreateStream(
                    (MiberiaAnsiSqlAst.SqlKeyword)ctx.Read()
                    , ZenletiaAST.Option<MiberiaAnsiSqlAst.SqlOrReplace>.Read(ctx)
                    , (SfKeyword)ctx.Read()
                    , ZenletiaAST.Option<MiberiaAnsiSqlAst.SqlIfNotExists>.Read(ctx)
                    , (MiberiaAnsiSqlAst.SqlName)ctx.Read()
                    , ZenletiaAST.Option<SfCopyGrants>.Read(ctx)
                    , (MiberiaAnsiSqlAst.SqlKeyword)ctx.Read()
                    , (SfCreateStreamSource)ctx.Read()
                    , (MiberiaAnsiSqlAst.SqlName)ctx.Read()
                    , ZenletiaAST.Option<SfAtBeforeTimeTravel>.Read(ctx)
                    , ZenletiaAST.Sequence<MiberiaAnsiSqlAst.ISqlCreateTableOption>.Read(ctx)
                    , 0
                );
            }
        }
        private const long uniqueKey = 639276724022783530L;

        /// <summary>
        /// Returns an instance of <see cref="Builder" /> class for creating new <see cref="SfCreateStream" /> nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : ZenletiaAST.CompoundBuilder<SfCreateStream>
        {
            public Builder(SfCreateStream origin = null) : base(origin) {
                if (origin != null) {
                    if (origin.OrReplace.HasValue) this.orReplace.Value = origin.OrReplace.Value;
                    if (origin.IfNotExists.HasValue) this.ifNotExists.Value = origin.IfNotExists.Value;
                    this.name.Value = origin.Name;
                    if (origin.CopyGrants.HasValue) this.copyGrants.Value = origin.CopyGrants.Value;
                    this.streamSource.Value = origin.StreamSource;
                    this.sourceName.Value = origin.SourceName;
                    if (origin.AtBeforeTimeTravel.HasValue) this.atBeforeTimeTravel.Value = origin.AtBeforeTimeTravel.Value;
                    this.configurationElements = origin.ConfigurationElements;
                }
            }

            public override int TypeId { get { return SfConstants.CreateStream; } }

            /// <summary>
            /// Gets or set the <c>OrReplace</c> member.
            /// </summary>
            public MiberiaAnsiSqlAst.SqlOrReplace OrReplace { 
                get { return this.orReplace.Value; }
                set { this.orReplace.SetValue(value, this); }
            }

            /// <summary>
            /// Returns an instance of sub-builder for <c>OrReplace</c> member.
            /// </summary>
            public TBuilder GetOrReplaceBuilder<TNode, TBuilder>( ZenletiaAST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : MiberiaAnsiSqlAst.SqlOrReplace
                where TBuilder : ZenletiaAST.BaseBuilder, ZenletiaAST.IAstBuilder<TNode>
            { return GetBuilder( factory, ref this.orReplace ); }

            /// <summary>
            /// Set the builder instance of a <c>OrReplace</c> member.
            /// </summary>
            public void SetOrReplaceBuilder<TNode>(ZenletiaAST.IAstBuilder<TNode> builder)
                where TNode : MiberiaAnsiSqlAst.SqlOrReplace
            { this.orReplace.SetBuilder(builder, this); }

            /// <summary>
            /// Returns a proxy object for use with a <c>with</c> statement for the <c>OrReplace</c> member.
            /// </summary>
            public ZenletiaAST.MemberProxy< MiberiaAnsiSqlAst.SqlOrReplace > GetOrReplaceSlot()
            {
                return CreateMemberProxy(
                    this
                    , [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] (Builder builder) => ref builder.orReplace
                );
            }

            /// <summary>
            /// Gets or set the <c>IfNotExists</c> member.
            /// </summary>
            public MiberiaAnsiSqlAst.SqlIfNotExists IfNotExists { 
                get { return this.ifNotExists.Value; }
                set { this.ifNotExists.SetValue(value, this); }
            }

            /// <summary>
            /// Returns an instance of sub-builder for <c>IfNotExists</c> member.
            /// </summary>
            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>( ZenletiaAST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : MiberiaAnsiSqlAst.SqlIfNotExists
                where TBuilder : ZenletiaAST.BaseBuilder, ZenletiaAST.IAstBuilder<TNode>
            { return GetBuilder( factory, ref this.ifNotExists ); }

            /// <summary>
            /// Set the builder instance of a <c>IfNotExists</c> member.
            /// </summary>
            public void SetIfNotExistsBuilder<TNode>(ZenletiaAST.IAstBuilder<TNode> builder)
                where TNode : MiberiaAnsiSqlAst.SqlIfNotExists
            { this.ifNotExists.SetBuilder(builder, this); }

            /// <summary>
            /// Returns a proxy object for use with a <c>with</c> statement for the <c>IfNotExists</c> member.
            /// </summary>
            public ZenletiaAST.MemberProxy< MiberiaAnsiSqlAst.SqlIfNotExists > GetIfNotExistsSlot()
            {
                return CreateMemberProxy(
                    this
                    , [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] (Builder builder) => ref builder.ifNotExists
                );
            }

            /// <summary>
            /// Gets or set the <c>Name</c> member.
            /// </summary>
            public MiberiaAnsiSqlAst.SqlName Name {
                get { return this.name.Value; }
                set { this.name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this); }
            }

            /// <summary>
            /// Returns an instance of sub-builder for <c>Name</c> member.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>( ZenletiaAST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : MiberiaAnsiSqlAst.SqlName
                where TBuilder : ZenletiaAST.BaseBuilder, ZenletiaAST.IAstBuilder<TNode>
            { return GetBuilder( factory, ref this.name ); }

            /// <summary>
            /// Set the builder instance of a <c>Name</c> member.
            /// </summary>
            public void SetNameBuilder<TNode>(ZenletiaAST.IAstBuilder<TNode> builder)
                where TNode : MiberiaAnsiSqlAst.SqlName
            { this.name.SetBuilder(builder, this); }

            /// <summary>
            /// Returns a proxy object for use with a <c>with</c> statement for the <c>Name</c> member.
            /// </summary>
            public ZenletiaAST.MemberProxy< MiberiaAnsiSqlAst.SqlName > GetNameSlot()
            {
                return CreateMemberProxy(
                    this
                    , [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] (Builder builder) => ref builder.name
                );
            }

            /// <summary>
            /// Gets or set the <c>CopyGrants</c> member.
            /// </summary>
            public SfCopyGrants CopyGrants { 
                get { return this.copyGrants.Value; }
                set { this.copyGrants.SetValue(value, this); }
            }

            /// <summary>
            /// Returns an instance of sub-builder for <c>CopyGrants</c> member.
            /// </summary>
            public TBuilder GetCopyGrantsBuilder<TNode, TBuilder>( ZenletiaAST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SfCopyGrants
                where TBuilder : ZenletiaAST.BaseBuilder, ZenletiaAST.IAstBuilder<TNode>
            { return GetBuilder( factory, ref this.copyGrants ); }

            /// <summary>
            /// Set the builder instance of a <c>CopyGrants</c> member.
            /// </summary>
            public void SetCopyGrantsBuilder<TNode>(ZenletiaAST.IAstBuilder<TNode> builder)
                where TNode : SfCopyGrants
            { this.copyGrants.SetBuilder(builder, this); }

            /// <summary>
            /// Returns a proxy object for use with a <c>with</c> statement for the <c>CopyGrants</c> member.
            /// </summary>
            public ZenletiaAST.MemberProxy< SfCopyGrants > GetCopyGrantsSlot()
            {
                return CreateMemberProxy(
                    this
                    , [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] (Builder builder) => ref builder.copyGrants
                );
            }

            /// <summary>
            /// Gets or set the <c>StreamSource</c> member.
            /// </summary>
            public SfCreateStreamSource StreamSource {
                get { return this.streamSource.Value; }
                set { this.streamSource.SetValue(value ?? throw new System.ArgumentNullException("value", "StreamSource value can't be null."), this); }
            }

            /// <summary>
            /// Returns an instance of sub-builder for <c>StreamSource</c> member.
            /// </summary>
            public TBuilder GetStreamSourceBuilder<TNode, TBuilder>( ZenletiaAST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SfCreateStreamSource
                where TBuilder : ZenletiaAST.BaseBuilder, ZenletiaAST.IAstBuilder<TNode>
            { return GetBuilder( factory, ref this.streamSource ); }

            /// <summary>
            /// Set the builder instance of a <c>StreamSource</c> member.
            /// </summary>
            public void SetStreamSourceBuilder<TNode>(ZenletiaAST.IAstBuilder<TNode> builder)
                where TNode : SfCreateStreamSource
            { this.streamSource.SetBuilder(builder, this); }

            /// <summary>
            /// Returns a proxy object for use with a <c>with</c> statement for the <c>StreamSource</c> member.
            /// </summary>
            public ZenletiaAST.MemberProxy< SfCreateStreamSource > GetStreamSourceSlot()
            {
                return CreateMemberProxy(
                    this
                    , [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] (Builder builder) => ref builder.streamSource
                );
            }

            /// <summary>
            /// Gets or set the <c>SourceName</c> member.
            /// </summary>
            public MiberiaAnsiSqlAst.SqlName SourceName {
                get { return this.sourceName.Value; }
                set { this.sourceName.SetValue(value ?? throw new System.ArgumentNullException("value", "SourceName value can't be null."), this); }
            }

            /// <summary>
            /// Returns an instance of sub-builder for <c>SourceName</c> member.
            /// </summary>
            public TBuilder GetSourceNameBuilder<TNode, TBuilder>( ZenletiaAST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : MiberiaAnsiSqlAst.SqlName
                where TBuilder : ZenletiaAST.BaseBuilder, ZenletiaAST.IAstBuilder<TNode>
            { return GetBuilder( factory, ref this.sourceName ); }

            /// <summary>
            /// Set the builder instance of a <c>SourceName</c> member.
            /// </summary>
            public void SetSourceNameBuilder<TNode>(ZenletiaAST.IAstBuilder<TNode> builder)
                where TNode : MiberiaAnsiSqlAst.SqlName
            { this.sourceName.SetBuilder(builder, this); }

            /// <summary>
            /// Returns a proxy object for use with a <c>with</c> statement for the <c>SourceName</c> member.
            /// </summary>
            public ZenletiaAST.MemberProxy< MiberiaAnsiSqlAst.SqlName > GetSourceNameSlot()
            {
                return CreateMemberProxy(
                    this
                    , [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] (Builder builder) => ref builder.sourceName
                );
            }

            /// <summary>
            /// Gets or set the <c>AtBeforeTimeTravel</c> member.
            /// </summary>
            public SfAtBeforeTimeTravel AtBeforeTimeTravel { 
                get { return this.atBeforeTimeTravel.Value; }
                set { this.atBeforeTimeTravel.SetValue(value, this); }
            }

            /// <summary>
            /// Returns an instance of sub-builder for <c>AtBeforeTimeTravel</c> member.
            /// </summary>
            public TBuilder GetAtBeforeTimeTravelBuilder<TNode, TBuilder>( ZenletiaAST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SfAtBeforeTimeTravel
                where TBuilder : ZenletiaAST.BaseBuilder, ZenletiaAST.IAstBuilder<TNode>
            { return GetBuilder( factory, ref this.atBeforeTimeTravel ); }

            /// <summary>
            /// Set the builder instance of a <c>AtBeforeTimeTravel</c> member.
            /// </summary>
            public void SetAtBeforeTimeTravelBuilder<TNode>(ZenletiaAST.IAstBuilder<TNode> builder)
                where TNode : SfAtBeforeTimeTravel
            { this.atBeforeTimeTravel.SetBuilder(builder, this); }

            /// <summary>
            /// Returns a proxy object for use with a <c>with</c> statement for the <c>AtBeforeTimeTravel</c> member.
            /// </summary>
            public ZenletiaAST.MemberProxy< SfAtBeforeTimeTravel > GetAtBeforeTimeTravelSlot()
            {
                return CreateMemberProxy(
                    this
                    , [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] (Builder builder) => ref builder.atBeforeTimeTravel
                );
            }

            /// <summary>
            /// Returns an instance of Builder for <c>ConfigurationElements</c> member.
            /// </summary>
            public ZenletiaAST.SequenceBuilder< MiberiaAnsiSqlAst.ISqlCreateTableOption > ConfigurationElementsBuilder
                { get { return configurationElementsBuilder ?? (configurationElementsBuilder = CreateSequenceBuilder(configurationElements)); } }

            /// <summary>
            /// Gets or set the <c>ConfigurationElements</c> member.
            /// </summary>
            public ZenletiaAST.Sequence< MiberiaAnsiSqlAst.ISqlCreateTableOption > ConfigurationElements {
                get { return configurationElements; }
                set { configurationElements = value; SetModified(); configurationElementsBuilder = null; }
            }

            /// <summary>
            /// Creates an instance of <see cref="SfCreateStream" /> node by using the members of the initialized builder object.
            /// </summary>
            protected override SfCreateStream BuildImpl()
            {
                if (Origin != null) {
                    return Origin.Copy(
                        ZenletiaAST.Option.New( this.orReplace.Builder?.Build() ?? this.orReplace.Value )
                        , ZenletiaAST.Option.New( this.ifNotExists.Builder?.Build() ?? this.ifNotExists.Value )
                        , name: this.name.GetValue()
                        , ZenletiaAST.Option.New( this.copyGrants.Builder?.Build() ?? this.copyGrants.Value )
                        , streamSource: this.streamSource.GetValue()
                        , sourceName: this.sourceName.GetValue()
                        , ZenletiaAST.Option.New( this.atBeforeTimeTravel.Builder?.Build() ?? this.atBeforeTimeTravel.Value )
                        , configurationElements: this.configurationElementsBuilder?.Build() ?? this.configurationElements
                        , CopyTrackerToken
                    );
                }

                try {
                    return SfEmit.Instance.CreateStream(
                        name.GetValue()
                        , streamSource.GetValue()
                        , sourceName.GetValue()
                        , this.orReplace.Builder?.Build() ?? this.orReplace.Value
                        , this.ifNotExists.Builder?.Build() ?? this.ifNotExists.Value
                        , this.copyGrants.Builder?.Build() ?? this.copyGrants.Value
                        , this.atBeforeTimeTravel.Builder?.Build() ?? this.atBeforeTimeTravel.Value
                        , this.configurationElementsBuilder?.Build() ?? this.configurationElements
                        , this.Comments
                    );
                }
                catch (System.ArgumentNullException x) {
                    throw GetMissingMemberException(x);
                }
            }

            private ZenletiaAST.BaseBuilder.Member< MiberiaAnsiSqlAst.SqlOrReplace > orReplace;
            private ZenletiaAST.BaseBuilder.Member< MiberiaAnsiSqlAst.SqlIfNotExists > ifNotExists;
            private ZenletiaAST.BaseBuilder.Member< MiberiaAnsiSqlAst.SqlName > name;
            private ZenletiaAST.BaseBuilder.Member< SfCopyGrants > copyGrants;
            private ZenletiaAST.BaseBuilder.Member< SfCreateStreamSource > streamSource;
            private ZenletiaAST.BaseBuilder.Member< MiberiaAnsiSqlAst.SqlName > sourceName;
            private ZenletiaAST.BaseBuilder.Member< SfAtBeforeTimeTravel > atBeforeTimeTravel;
            ZenletiaAST.Sequence< MiberiaAnsiSqlAst.ISqlCreateTableOption > configurationElements;
            ZenletiaAST.SequenceBuilder< MiberiaAnsiSqlAst.ISqlCreateTableOption > configurationElementsBuilder;
        }
    }
}
