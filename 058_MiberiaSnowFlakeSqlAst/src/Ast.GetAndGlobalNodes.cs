/*
 * Defines immutable syntax-tree nodes for a Snowflake GET statement (keyword, stage name, stage
 * path segments, file and options), an abstract base for GET options, and a GLOBAL/LOCAL keyword
 * hierarchy with a concrete GLOBAL node. The concrete nodes check for null members in their
 * internal constructors. They expose their children through an indexed slot accessor. New
 * instances come from Copy, Replace, a serializer or a mutable Builder, and Copy, Replace and new
 * builds go through SfEmit.Instance. Each serializer writes children in slot order and reads them
 * back in that same order through the unvalidated filler constructor.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;

namespace Miberia.SnowFlake.Sql.Ast
{
    #region [[ Nodes ]]
    #region [[ Item Nodes ]]
    #region [[ SfGet ]]
    /// <summary>
    /// Statement node whose five children are readonly fields set once in a constructor; changing a
    /// member means producing a new node through Copy, Replace or Builder rather than mutating this
    /// one.
    /// </summary>
    public class SfGet : SqlStat, ISqlTopLevelStatement, IScriptTopLevelElement, ISfAst
    {
        public readonly SfKeyword Get;
        public readonly SfAtName Stage;
        public readonly Sequence<SfGetPathSegment> StagePath;
        public readonly ISfFile File;
        public readonly Sequence<SfGetOption> Options;
        public const string NodeName = "Get";
        /// <summary>
        /// The discard reads of this field in the SfGet constructors touch static state, so the
        /// type's static initialization, and with it the SfLanguageServices.InitToken read, has run
        /// before any node exists.
        /// </summary>
        static readonly Nil InitToken = SfLanguageServices.InitToken; // Ensures Language Services are initialized

        #region Native members
        /// <summary>
        /// Validation runs while the chained constructor's arguments are evaluated, so it happens
        /// before the base constructor; MemberValidation either returns true or throws, so the ":
        /// null" branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfGet(SfKeyword get, SfAtName stage, Sequence<SfGetPathSegment> stagePath, ISfFile file, Sequence<SfGetOption> options) : this(MemberValidation(get, stage, stagePath, file, options) ? get : null, stage, stagePath, file, options, 0) { }
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SfKeyword get, SfAtName stage, Sequence<SfGetPathSegment> stagePath, ISfFile file, Sequence<SfGetOption> options) {
            // Reports only the first null member, in declaration order; with both stage and file
            // null, the exception names "Stage". A null keyword reports NodeName, which is the
            // string "Get".
            string name =
                get == null ? NodeName :
                stage == null ? "Stage" :
                stagePath == null ? "StagePath" :
                file == null ? "File" :
                options == null ? "Options" :
                null;

            if (name != null)
                throw new ArgumentNullException(name, $"{nameof(SfGet)} must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected SfGet(SfKeyword get, SfAtName stage, Sequence<SfGetPathSegment> stagePath, ISfFile file, Sequence<SfGetOption> options, int __filler) : base(0) {
            _ = InitToken;
            this.Get = get;
            this.Stage = stage;
            this.StagePath = stagePath;
            this.File = file;
            this.Options = options;
        }
        /// <summary>
        /// Same null checks as the first internal constructor, but the node also records the given
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfGet(SfKeyword get, SfAtName stage, Sequence<SfGetPathSegment> stagePath, ISfFile file, Sequence<SfGetOption> options, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(get, stage, stagePath, file, options) ? get : null, stage, stagePath, file, options) { }
        [ExcludeFromCodeCoverage]
        protected SfGet(ref LocationInfo locationInfo, SfKeyword get, SfAtName stage, Sequence<SfGetPathSegment> stagePath, ISfFile file, Sequence<SfGetOption> options) : base(ref locationInfo) {
            _ = InitToken;
            this.Get = get;
            this.Stage = stage;
            this.StagePath = stagePath;
            this.File = file;
            this.Options = options;
        }
        [ExcludeFromCodeCoverage]
        protected SfGet(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        #endregion
        #region Errors
        [ExcludeFromCodeCoverage]
        protected internal SfGet(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal SfGet(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected SfGet(PlainAtom node) : base(node) { _ = InitToken; }
        #endregion
        #region Basic Members
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.Get; } }
        /// <summary>Node members</summary>
        /// <remarks>Don't change the order of this array, the index order must match the slot accessor</remarks>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Indices 0 to 4 follow field order and the serializer's write order. Single nodes are
            // filled through slot.Fill, and the two sequences fill the slot themselves. Any index
            // outside 0 to 4 throws, which matches SlotCount.
            switch (index) {
                case 0: return slot.Fill(Get);
                case 1: return slot.Fill(Stage);
                case 2: return StagePath.Fill(ref slot);
                case 3: return slot.Fill(File);
                case 4: return Options.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        #endregion
        #region Builders and Factory
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SfGet, Builder> Factory {
            get {
                // The factory is created on first access and the same instance is returned
                // afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Returned by Serializer.Key to tag SfGet in serialized data; it differs from the SfGlobal
        /// key further down.
        /// </summary>
        const long uniqueKey = 639276724023036515L;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfGet, Builder> {
            /// <summary>
            /// Error nodes from the factory use the error constructors, so their members are null
            /// as described there.
            /// </summary>
            protected override SfGet CreateErrorNode(ref LocationInfo location) {
                return new SfGet(ref location);
            }
            protected override SfGet CreateErrorNode(Sequence<PlainAtom> text) {
                return new SfGet(text);
            }
            public override Builder CreateBuilder(SfGet node) {
                return new Builder(node);
            }
        }
        #endregion
        #region Copy and Replace support
        [ExcludeFromCodeCoverage]
        public SfGet Copy(
            SfAtName stage = null,
            Sequence<SfGetPathSegment> stagePath = null,
            ISfFile file = null,
            Sequence<SfGetOption> options = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each null argument means "keep the current value", so Copy cannot clear a member.
            // The Get keyword is always carried over unchanged. TrackCopy then links the result to
            // this node through the optional tracker token source.
            var result = SfEmit.Instance.CreateGet(
                Get,
                stage ?? Stage,
                stagePath ?? StagePath,
                file ?? File,
                options ?? Options);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Unlike Copy, Replace passes every child through the context, including the Get
            // keyword, and does no tracking.
            return SfEmit.Instance.CreateGet(
                ctx.Apply(Get),
                ctx.Apply(Stage),
                ctx.Apply(StagePath),
                ctx.Apply(File),
                ctx.Apply(Options));
        }
        #endregion
        #region Language Services
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SfLanguageServices.Instance; } }
        #endregion

        #region Serializer
        /// <summary>Serializer type</summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<SfGet> {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SfGet node, SerializerContext ctx) {
                // Write order must stay identical to the read order in CreateObject, or
                // deserialization will cast children to the wrong types.
                ctx.Write(node.Get);
                ctx.Write(node.Stage);
                node.StagePath.Serialize(ctx);
                ctx.Write(node.File);
                node.Options.Serialize(ctx);
            }

            protected override SfGet CreateObject(SerializerContext ctx) {
                // The trailing 0 selects the filler constructor, so deserialized nodes bypass the
                // null checks of the internal constructors.
                return new SfGet(
                    (SfKeyword)ctx.Read(),
                    (SfAtName)ctx.Read(),
                    Sequence<SfGetPathSegment>.Read(ctx),
                    (ISfFile)ctx.Read(),
                    Sequence<SfGetOption>.Read(ctx),
                    0);
                
            }
        }
        #endregion
        #region Builder
        /// <summary>AST Builder for statement '<see cref="SfGet">Get</see>'</summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SfGet> {
            /// <summary>
            /// Single children are held in Member wrappers. Each sequence has both a stored value
            /// and a lazily created SequenceBuilder, and once the builder exists its result wins in
            /// BuildImpl. No field holds the Get keyword.
            /// </summary>
            private Member<SfAtName> stage;
            private Sequence<SfGetPathSegment> stagePath;
            private SequenceBuilder<SfGetPathSegment> stagePathBuilder;
            private Member<ISfFile> file;
            private Sequence<SfGetOption> options;
            private SequenceBuilder<SfGetOption> optionsBuilder;

            public Builder(SfGet origin = null) : base(origin) {
                // Seeding from the origin copies its current members; the Copy path in BuildImpl
                // later keeps the origin's Get keyword, since the builder cannot change it.
                if (origin != null) {
                    stage.Value = origin.Stage;
                    stagePath = origin.StagePath;
                    file.Value = origin.File;
                    options = origin.Options;
                }
            }
            public override int TypeId { get { return SfConstants.Get; } }
            #region Stage
        /// <summary>
        /// Rejects null with ArgumentNullException, so an absent stage can only come from never
        /// setting it on a builder created without an origin.
        /// </summary>
        public SfAtName Stage { get => stage.Value; set => stage.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Stage value can't be null."), this); }
            public TBuilder GetStageBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode: SfAtName
                where TBuilder: BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref stage);
            public void SetStageBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SfAtName => stage.SetBuilder(builder, this);
            #pragma warning disable CA2000 // CA2000: Dispose objects before losing scope
            /// <summary>
            /// The proxy reaches the private stage field through a ref-returning accessor, letting
            /// callers read or replace the member in place; CA2000 is suppressed because the proxy
            /// is handed to the caller.
            /// </summary>
            public MemberProxy<SfAtName> GetStageSlot() => CreateMemberProxy<Builder, SfAtName>(this, new MemberAccessor<SfAtName, Builder>(builder => ref builder.stage));
            #pragma warning restore CA2000
            #endregion

            #region StagePath
        /// <summary>
        /// Created on first access from whatever stagePath holds at that moment; later edits
        /// through it override the stagePath field when building.
        /// </summary>
        public SequenceBuilder<SfGetPathSegment> StagePathBuilder { get => stagePathBuilder ?? (stagePathBuilder = CreateSequenceBuilder(stagePath)); }
            public Sequence<SfGetPathSegment> StagePath {
                get => stagePath;
                set {
                    // Assigning a whole sequence drops any existing sequence builder so its
                    // earlier edits cannot override the new value; SetModified marks the builder
                    // as changed.
                    stagePath = value;
                    SetModified();
                    stagePathBuilder = null;
                }
            }
            #endregion
            #region File
        /// <summary>
        /// Same null rule as Stage: the setter throws rather than storing null.
        /// </summary>
        public ISfFile File { get => file.Value; set => file.SetValue(value ?? throw new ArgumentNullException(nameof(value), "File value can't be null."), this); }
            public TBuilder GetFileBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode: class, ISfFile
                where TBuilder: BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref file);
            public void SetFileBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: class, ISfFile => file.SetBuilder(builder, this);
            #pragma warning disable CA2000 // CA2000: Dispose objects before losing scope
            public MemberProxy<ISfFile> GetFileSlot() => CreateMemberProxy<Builder, ISfFile>(this, new MemberAccessor<ISfFile, Builder>(builder => ref builder.file));
            #pragma warning restore CA2000
            #endregion

            #region Options
        /// <summary>
        /// Same lazy pattern as StagePathBuilder, created from the current options value.
        /// </summary>
        public SequenceBuilder<SfGetOption> OptionsBuilder { get => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options)); }
            public Sequence<SfGetOption> Options {
                get => options;
                set {
                    // Clearing optionsBuilder keeps a stale builder from replacing this assigned
                    // sequence at build time.
                    options = value;
                    SetModified();
                    optionsBuilder = null;
                }
            }
            #endregion

            protected override SfGet BuildImpl() {
                // With an origin, any member the copy receives as null falls back to the origin's
                // value through Copy, and the copy keeps the tracker token.
                if (Origin != null)
                    return Origin.Copy(
                        stage: stage.GetValue(),
                        stagePath: stagePathBuilder?.Build() ?? stagePath,
                        file: file.GetValue(),
                        options: optionsBuilder?.Build() ?? options,
                        trackerTokenSource: CopyTrackerToken);
                else
                    try {
                        // Argument order here is stage, file, stagePath, options, which differs
                        // from field order. A missing required member surfaces as
                        // ArgumentNullException and is rethrown as a missing-member exception.
                        return SfEmit.Instance.Get(stage.GetValue(), file.GetValue(), stagePathBuilder?.Build() ?? stagePath, optionsBuilder?.Build() ?? options, Comments);
                    } catch (ArgumentNullException ex) {
                        throw GetMissingMemberException(ex);
                    }
            }

        }
        #endregion
    }
    #endregion
    #region [[ SfGetOption ]]
    /// <summary>
    /// Abstract base for GET option nodes; it carries no members and no InitToken read, and
    /// concrete options must supply their own slots and serialization.
    /// </summary>
    public abstract class SfGetOption : SfCompound
    {
        public new const string NodeName = "GetOption";

        #region Native members
        [ExcludeFromCodeCoverage]
        protected SfGetOption(int __filler) : base(0) { }
        [ExcludeFromCodeCoverage]
        protected SfGetOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        #endregion
        #region Errors
        [ExcludeFromCodeCoverage]
        protected SfGetOption(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected SfGetOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        [ExcludeFromCodeCoverage]
        protected SfGetOption(PlainAtom node) : base(node) { }
        #endregion
    }
    #endregion
    #region [[ SfGlobalOrLocal ]]
    /// <summary>
    /// Holds the one keyword shared by the GLOBAL and LOCAL variants; subclasses decide which
    /// keyword it is and expose it under their own name.
    /// </summary>
    public abstract class SfGlobalOrLocal : SqlCompound
    {
        public readonly SqlKeyword Keyword;
        public new const string NodeName = "GlobalOrLocal";
        #region Language Services
        static readonly Nil InitToken = SfLanguageServices.InitToken; // Ensures Language Services are initialized
        #endregion

        #region Native members
        [ExcludeFromCodeCoverage]
        protected abstract SfGlobalOrLocal CopyGlobalOrLocal(ICopyTrackerTokenSource trackerTokenSource);
        [ExcludeFromCodeCoverage]
        protected SfGlobalOrLocal(SqlKeyword keyword, int __filler) : base(0) {
            _ = InitToken;
            // Keyword is stored without null checks here; the null check is left to the
            // subclasses' internal constructors.
            this.Keyword = keyword;
        }
        [ExcludeFromCodeCoverage]
        protected SfGlobalOrLocal(ref LocationInfo locationInfo, SqlKeyword keyword) : base(ref locationInfo) {
            _ = InitToken;
            this.Keyword = keyword;
        }
        [ExcludeFromCodeCoverage]
        protected SfGlobalOrLocal(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        #endregion
        #region Errors
        [ExcludeFromCodeCoverage]
        protected SfGlobalOrLocal(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected SfGlobalOrLocal(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected SfGlobalOrLocal(PlainAtom node) : base(node) { _ = InitToken; }
        #endregion
        #region Copy and Replace support
        [ExcludeFromCodeCoverage]
        public SfGlobalOrLocal Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Callers that hold only the base type go through this virtual hook, which in SfGlobal
            // forwards to the typed Copy.
            return CopyGlobalOrLocal(trackerTokenSource);
        }
        #endregion
        #region Language Services
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SfLanguageServices.Instance; } }
        #endregion
    }
    #endregion
    #region [[ SfGlobal ]]
    /// <summary>
    /// Concrete GLOBAL node with a single child; the Global property is only another name for the
    /// inherited Keyword.
    /// </summary>
    public class SfGlobal : SfGlobalOrLocal
    {
        public new const string NodeName = "Global";
        public SqlKeyword Global { get{ return this.Keyword; } }

        #region Native members
        [ExcludeFromCodeCoverage]
        internal SfGlobal(SqlKeyword keyword) : this(MemberValidation(keyword) ? keyword : null, 0) { }
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword keyword) {
            // Keyword is the only member that can be null-checked here, so it is the only name
            // ever reported.
            string name =
                keyword == null ? "Keyword" :
                null;

            if (name != null)
                throw new ArgumentNullException(name, $"{nameof(SfGlobal)} must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected SfGlobal(SqlKeyword keyword, int __filler) : base(keyword, 0) { }
        [ExcludeFromCodeCoverage]
        internal SfGlobal(SqlKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword) ? keyword : null) { }
        [ExcludeFromCodeCoverage]
        protected SfGlobal(ref LocationInfo locationInfo, SqlKeyword keyword) : base(ref locationInfo, keyword) { }
        [ExcludeFromCodeCoverage]
        protected SfGlobal(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        #endregion
        #region Errors
        [ExcludeFromCodeCoverage]
        protected internal SfGlobal(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SfGlobal(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        [ExcludeFromCodeCoverage]
        protected SfGlobal(PlainAtom node) : base(node) { }
        #endregion
        #region Basic Members
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.Global; } }
        /// <summary>Node members</summary>
        /// <remarks>Don't change the order of this array, the index order must match the slot accessor</remarks>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Only index 0 is valid, in line with SlotCount returning 1.
            switch (index) {
                case 0: return slot.Fill(Keyword);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #endregion
        #region Builders and Factory
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SfGlobal, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Serialization tag for SfGlobal, distinct from the SfGet key.
        /// </summary>
        const long uniqueKey = 639276724023038691L;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfGlobal, Builder> {
            protected override SfGlobal CreateErrorNode(ref LocationInfo location) {
                return new SfGlobal(ref location);
            }
            protected override SfGlobal CreateErrorNode(Sequence<PlainAtom> text) {
                return new SfGlobal(text);
            }
            public override Builder CreateBuilder(SfGlobal node) {
                return new Builder(node);
            }
        }
        #endregion
        #region Copy and Replace support
        /// <summary>
        /// Overrides the base hook by forwarding to the typed Copy so the tracker token still
        /// applies.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SfGlobalOrLocal CopyGlobalOrLocal(
            ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource: trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        public SfGlobal Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Rebuilds through SfEmit.Instance.CreateGlobal with the same keyword, then records
            // the copy through TrackCopy.
            var result = SfEmit.Instance.CreateGlobal(
                Keyword);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // The context may substitute the keyword; the result is always a new SfGlobal from
            // SfEmit.
            return SfEmit.Instance.CreateGlobal(
                ctx.Apply(Keyword));
        }
        #endregion
        #region Serializer
        /// <summary>Serializer type</summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<SfGlobal> {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SfGlobal node, SerializerContext ctx) {
                // The single keyword child is written and then read back in CreateObject in the
                // same position.
                ctx.Write(node.Keyword);
            }

            protected override SfGlobal CreateObject(SerializerContext ctx) {
                // Uses the filler constructor, so a deserialized keyword is not null-checked.
                return new SfGlobal(
                    (SqlKeyword)ctx.Read(),
                    0);
                
            }
        }
        #endregion
        #region Builder
        /// <summary>AST Builder for statement '<see cref="SfGlobal">Global</see>'</summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SfGlobal> {
            /// <summary>
            /// The builder keeps no member fields, because the keyword cannot be edited through it.
            /// </summary>
            public Builder(SfGlobal origin = null) : base(origin) { }
            public override int TypeId { get { return SfConstants.Global; } }
            protected override SfGlobal BuildImpl() {
                // With an origin, building returns a tracked copy of it. Without one, only
                // Comments are passed, and SfEmit.Instance.Global supplies the node on its own.
                // Any ArgumentNullException is turned into a missing-member exception.
                if (Origin != null)
                    return Origin.Copy(trackerTokenSource: CopyTrackerToken);
                else
                    try {
                        return SfEmit.Instance.Global(Comments);
                    } catch (ArgumentNullException ex) {
                        throw GetMissingMemberException(ex);
                    }
            }

        }
        #endregion
    }
    #endregion
    #endregion
    #endregion
}
