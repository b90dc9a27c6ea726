/*
 * Holds an immutable syntax-tree node with seven children (Define and Stream keywords, a Name, an
 * On keyword, a StreamSource, a SourceName and a sequence of table options), together with the
 * code to walk, copy, rewrite, serialize and build it. The internal constructors check every child
 * for null and then hand off to protected constructors that only assign fields. The error
 * constructors used by NodeFactory leave the children unset. GetSlot, Replace and the Serializer
 * all visit the children in the same fixed order, so a change to the member list must be mirrored
 * in each of them. Builder edits only Name, StreamSource, SourceName and ConfigurationElements,
 * and produces a node either by copying its origin or through SfEmit.Instance.DefineStream.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System;



namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfDefineStream : SqlDataDefinitionLanguage {
        /// <summary>
        /// The seven readonly children are declared in the order used by slot indexes 0 to 6, by
        /// Replace and by the serializer's write and read sequence.
        /// </summary>
        public readonly SfKeyword Define;
        public readonly SfKeyword Stream;
        public readonly SqlName Name;
        public readonly SqlKeyword On;
        public readonly SfCreateStreamSource StreamSource;
        public readonly SqlName SourceName;
        public readonly Sequence<ISqlCreateTableOption> ConfigurationElements;
        public const string NodeName = "DefineStream";

        /// <summary>
        /// Set once by the static constructor from SfLanguageServices.InitToken; every instance
        /// constructor reads it, so that read has taken place before any node is built.
        /// </summary>
        private static readonly Nil InitToken;
        static SfDefineStream(){
            InitToken = SfLanguageServices.InitToken;
        }

        /// <summary>
        /// The ternary runs MemberValidation before chaining, because a constructor initializer
        /// cannot hold statements; validation returns true, so define passes through unchanged, and
        /// the trailing 0 selects the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefineStream(SfKeyword define, SfKeyword stream, SqlName name, SqlKeyword on, SfCreateStreamSource streamSource, SqlName sourceName, Sequence<ISqlCreateTableOption> configurationElements)
        : this((MemberValidation((define), (stream), (name), (on), (streamSource), (sourceName), (configurationElements))) ? (define) : (null), (stream), (name), (on), (streamSource), (sourceName), (configurationElements), 0){
        }

        /// <summary>
        /// Checks the children in declaration order and reports only the first null one. For
        /// example, if both on and sourceName are null, the ArgumentNullException names "On".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SfKeyword define, SfKeyword stream, SqlName name, SqlKeyword on, SfCreateStreamSource streamSource, SqlName sourceName, Sequence<ISqlCreateTableOption> configurationElements){
            var kind = ( (define) == null ? "Define" : 
                         (stream) == null ? "Stream" : 
                         (name) == null ? "Name" : 
                         (on) == null ? "On" : 
                         (streamSource) == null ? "StreamSource" : 
                         (sourceName) == null ? "SourceName" : 
                         (configurationElements) == null ? "ConfigurationElements" : 
                         null );
            if (kind != null)
                throw new ArgumentNullException(kind, "SfDefineStream must not contain null members.");

            return true;
        }


        /// <summary>
        /// Assigns the children without checking them; the unused __filler argument only makes this
        /// signature differ from the validating internal constructor. The serializer also calls it
        /// directly, so values read back are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefineStream(SfKeyword define, SfKeyword stream, SqlName name, SqlKeyword on, SfCreateStreamSource streamSource, SqlName sourceName, Sequence<ISqlCreateTableOption> configurationElements, int __filler)
        : base(0){
            _=InitToken;
            Define = define;
            Stream = stream;
            Name = name;
            On = on;
            StreamSource = streamSource;
            SourceName = sourceName;
            ConfigurationElements = configurationElements;
        }

        /// <summary>
        /// Same validate-then-chain step as the other internal constructor, but it keeps the source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefineStream(SfKeyword define, SfKeyword stream, SqlName name, SqlKeyword on, SfCreateStreamSource streamSource, SqlName sourceName, Sequence<ISqlCreateTableOption> configurationElements, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation((define), (stream), (name), (on), (streamSource), (sourceName), (configurationElements)) ? (define) : (null), (stream), (name), (on), (streamSource), (sourceName), (configurationElements)){
        }

        /// <summary>
        /// LocationInfo comes first here so the signature differs from the internal overload; false
        /// is passed as the base's isError flag, marking a normal node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefineStream(ref LocationInfo locationInfo, SfKeyword define, SfKeyword stream, SqlName name, SqlKeyword on, SfCreateStreamSource streamSource, SqlName sourceName, Sequence<ISqlCreateTableOption> configurationElements)
        : base(ref locationInfo, false){
            _=InitToken;
            Define = define;
            Stream = stream;
            Name = name;
            On = on;
            StreamSource = streamSource;
            SourceName = sourceName;
            ConfigurationElements = configurationElements;
        }

        /// <summary>
        /// Leaves all seven children unassigned and passes the caller's isError flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefineStream(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError){
            _=InitToken;
        }


        /// <summary>
        /// Error-node form built from raw text atoms; used by NodeFactory.CreateErrorNode, with no
        /// children assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDefineStream(Sequence<PlainAtom> text)
        : base((text)){
            _=InitToken;
        }

        /// <summary>
        /// Error-node form for a location alone; it passes true as isError and assigns no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDefineStream(ref LocationInfo locationInfo)
        : base(ref locationInfo, true){
            _=InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfDefineStream(PlainAtom node)
        : base(node){
            _=InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return SfConstants.DefineStream;
            }
        }

        /// <summary>
        /// Maps a child index to its member: for example, index 3 fills the slot with On, and index
        /// 6 lets the sequence fill the slot itself. Any index outside 0 to 6 throws
        /// ArgumentException, so this switch and SlotCount must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot){
            switch (index) {
                case 0: return slot.Fill(Define);
                case 1: return slot.Fill(Stream);
                case 2: return slot.Fill(Name);
                case 3: return slot.Fill(On);
                case 4: return slot.Fill(StreamSource);
                case 5: return slot.Fill(SourceName);
                case 6: return ConfigurationElements.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled by GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 7;
            }
        }

        /// <summary>
        /// The NodeFactory is created on first access and cached in the static field below for
        /// later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfDefineStream, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Only Name, StreamSource, SourceName and ConfigurationElements can be replaced; Define,
        /// Stream and On are always reused from this node. A null argument means "keep the current
        /// value", so Copy cannot clear a child. TrackCopy then links the new node to this one
        /// using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDefineStream Copy(SqlName name=null, SfCreateStreamSource streamSource=null, SqlName sourceName=null, Sequence<ISqlCreateTableOption> configurationElements=null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy = SfEmit.Instance.CreateDefineStream((Define), (Stream), (name ?? Name), (On), (streamSource ?? StreamSource), (sourceName ?? SourceName), (configurationElements ?? ConfigurationElements));
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SfDefineStream, Builder> {
            protected override SfDefineStream CreateErrorNode(ref LocationInfo location){
                return new SfDefineStream(ref location);
            }

            protected override SfDefineStream CreateErrorNode(Sequence<PlainAtom> text){
                return new SfDefineStream((text));
            }

            public override Builder CreateBuilder(SfDefineStream node) {
                return new Builder(node);
            }
        }


        /// <summary>
        /// Passes each of the seven children through the replacer context in slot order and
        /// rebuilds the node from the results, using the sequence overload of Apply for
        /// ConfigurationElements.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx){
            return SfEmit.Instance.CreateDefineStream(
                    ctx.Apply<SfKeyword>(Define), 
                    ctx.Apply<SfKeyword>(Stream), 
                    ctx.Apply<SqlName>(Name), 
                    ctx.Apply<SqlKeyword>(On), 
                    ctx.Apply<SfCreateStreamSource>(StreamSource), 
                    ctx.Apply<SqlName>(SourceName), 
                    ctx.Apply<ISqlCreateTableOption>(ConfigurationElements));
        }


        /// <summary>
        /// Exported as an ISerializerDelegate through System.ComponentModel.Composition, so it can
        /// be discovered by composition rather than registered by hand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<SfDefineStream> {
            /// <summary>
            /// Reports the fixed uniqueKey constant declared further down.
            /// </summary>
            public override long Key {
                get {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Write order is Define, Stream, Name, On, StreamSource, SourceName, then the options
            /// sequence; CreateObject must read in exactly this order.
            /// </summary>
            protected override void WriteChildren(SfDefineStream node, SerializerContext ctx){
                ctx.Write<SfKeyword>(node.Define);
                ctx.Write<SfKeyword>(node.Stream);
                ctx.Write<SqlName>(node.Name);
                ctx.Write<SqlKeyword>(node.On);
                ctx.Write<SfCreateStreamSource>(node.StreamSource);
                ctx.Write<SqlName>(node.SourceName);
                node.ConfigurationElements.Serialize<ISqlCreateTableOption>(ctx);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the six ctx.Read calls consume values in
            /// the order WriteChildren wrote them before the sequence is read. The filler
            /// constructor skips null validation.
            /// </summary>
            protected override SfDefineStream CreateObject(SerializerContext ctx){
                return new SfDefineStream((SfKeyword)ctx.Read(), (SfKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SfCreateStreamSource)ctx.Read(), (SqlName)ctx.Read(), Sequence<ISqlCreateTableOption>.Read(ctx), 0);
            }
        }

        private const long uniqueKey = 639314067891484924L;
        /// <summary>
        /// Ties the node to the shared SfLanguageServices instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return SfLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Exposes only four of the children for editing; Define, Stream and On are carried over by
        /// Copy when there is an origin and are otherwise left to SfEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDefineStream> {
            /// <summary>
            /// The accessors are created lazily and shared by all builders; each lambda returns a
            /// ref to the instance field, so a member proxy can read and write that field on
            /// whichever builder it is given.
            /// </summary>
            private static Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlName, Builder> nameAccessor;
            private static Zenletia.Common.AST.BaseBuilder.MemberAccessor<SfCreateStreamSource, Builder> streamSourceAccessor;
            private static Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlName, Builder> sourceNameAccessor;

            /// <summary>
            /// With an origin, it starts from that node's current values; without one, the members
            /// stay unset until assigned.
            /// </summary>
            public Builder(SfDefineStream origin = null)
                : base(origin) {
                if (origin != null) {
                    this.name.Value = origin.Name;
                    this.streamSource.Value = origin.StreamSource;
                    this.sourceName.Value = origin.SourceName;
                    this.configurationElements = origin.ConfigurationElements;
                }
            }

            public override int TypeId { 
                get {
                    return SfConstants.DefineStream;
                }
            }


            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> name;
            public SqlName Name{
                get {
                    return this.name.Value;
                }

                set {
                    // Null is rejected here, so once a Name has been set it can only be replaced,
                    // never cleared.
                    this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
                }
            }

            /// <summary>
            /// Delegates to the base GetBuilder with a ref to the name member, so the nested
            /// builder's result is stored in that member.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: SqlName {
                this.name.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlName> GetNameSlot() {
                return CreateMemberProxy(this, nameAccessor ?? (nameAccessor = new Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlName, Builder>(it => ref it.name)));
            }


            private Zenletia.Common.AST.BaseBuilder.Member<SfCreateStreamSource> streamSource;
            public SfCreateStreamSource StreamSource{
                get {
                    return this.streamSource.Value;
                }

                set {
                    this.streamSource.SetValue(value ?? throw new ArgumentNullException("value", "StreamSource value can't be null."), this);
                }
            }

            public TBuilder GetStreamSourceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SfCreateStreamSource
            where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder<SfCreateStreamSource, TNode, TBuilder>(factory, ref this.streamSource);
            }

            public void SetStreamSourceBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: SfCreateStreamSource {
                this.streamSource.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SfCreateStreamSource> GetStreamSourceSlot() {
                return CreateMemberProxy(this, streamSourceAccessor ?? (streamSourceAccessor = new Zenletia.Common.AST.BaseBuilder.MemberAccessor<SfCreateStreamSource, Builder>(it => ref it.streamSource)));
            }


            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> sourceName;
            public SqlName SourceName{
                get {
                    return this.sourceName.Value;
                }

                set {
                    // As with Name and StreamSource, the setter throws on null instead of
                    // unsetting the member.
                    this.sourceName.SetValue(value ?? throw new ArgumentNullException("value", "SourceName value can't be null."), this);
                }
            }

            public TBuilder GetSourceNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.sourceName);
            }

            public void SetSourceNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: SqlName {
                this.sourceName.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlName> GetSourceNameSlot() {
                return CreateMemberProxy(this, sourceNameAccessor ?? (sourceNameAccessor = new Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlName, Builder>(it => ref it.sourceName)));
            }


            /// <summary>
            /// Created on first access from whatever sequence is current at that moment; once it
            /// exists, BuildImpl uses its Build result in place of the raw field.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<ISqlCreateTableOption> ConfigurationElementsBuilder {
                get {
                    return configurationElementsBuilder ?? (configurationElementsBuilder = CreateSequenceBuilder<ISqlCreateTableOption>(configurationElements));
                }
            }

            private Sequence<ISqlCreateTableOption> configurationElements;
            private SequenceBuilder<ISqlCreateTableOption> configurationElementsBuilder;
            public Sequence<ISqlCreateTableOption> ConfigurationElements {
                get {
                    return this.configurationElements;
                }

                // Assigning a whole sequence marks the builder modified and discards any sequence
                // builder, so edits made through an older ConfigurationElementsBuilder do not
                // override the new value.
                set {
                    this.configurationElements = value;
                    this.SetModified();
                    this.configurationElementsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, it rebuilds through Copy, so unset members fall back to the origin's
            /// values. Without one, it asks SfEmit.Instance.DefineStream for a fresh node that also
            /// carries the builder's Comments.
            /// </summary>
            protected override SfDefineStream BuildImpl(){
                if (this.Origin != null)
                    return this.Origin.Copy(
                        this.name.GetValue(), 
                        this.streamSource.GetValue(), 
                        this.sourceName.GetValue(), 
                        this.configurationElementsBuilder?.Build() ?? this.configurationElements, 
                        this.CopyTrackerToken);
                try {
                    return SfEmit.Instance.DefineStream(
                        this.name.GetValue(), 
                        this.streamSource.GetValue(), 
                        this.sourceName.GetValue(), 
                        this.configurationElementsBuilder?.Build() ?? this.configurationElements, 
                        Comments);
                } catch (ArgumentNullException ex) {
                    // An ArgumentNullException raised while creating the node is turned into the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(ex); 
                }
            }
        }
    }
}
