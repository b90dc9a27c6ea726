//------------------------------------------------
//THIS IS A GENERATED FILE. DO NOT MODIFY IT
//------------------------------------------------

using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using DiagnosticsCodeAnalysis = System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {

    /// <summary>
    /// A node for an ON COMMIT clause of CREATE TABLE, made of two keywords and a commit action. It
    /// implements the create-table option, create-table property and DDL option interfaces, so it
    /// can stand wherever any of those is expected. Its three children are exposed through the
    /// slot, serializer, copy and replace members below, all in the same order: On, Commit,
    /// CommitAction.
    /// </summary>
    public class SqlCreateTableOnCommit : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption {

        public readonly SqlKeyword On;

        public readonly SqlKeyword Commit;

        /// <summary>
        /// Typed by interface, so any node implementing ISqlCommitAction can fill it. It is the
        /// only child that Copy and the Builder let a caller change; the two keywords are always
        /// carried over from the node being copied.
        /// </summary>
        public readonly ISqlCommitAction CommitAction;

        public const string NodeName = "CreateTableOnCommit";


        /// <summary>
        /// Validating entry point. MemberValidation runs inside the constructor-initializer, so the
        /// null check happens before any field is set. It never returns false; it either returns
        /// true or throws. So the conditional always passes on through to the unchecked
        /// constructor.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCreateTableOnCommit(SqlKeyword on, SqlKeyword commit, ISqlCommitAction commitAction) : this(MemberValidation(on, commit, commitAction) ? on : null, commit, commitAction, 0) { }

        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword on, SqlKeyword commit, ISqlCommitAction commitAction) {
            // Members are checked in slot order and only the first null is reported. For example,
            // if both commit and commitAction are null, the exception names "Commit".
            string emptyMemberName = on == null ? "On" : commit == null ? "Commit" : commitAction == null ? "CommitAction" : null;
            if (emptyMemberName != null)
                throw new ArgumentNullException(emptyMemberName, "SqlCreateTableOnCommit must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor that assigns the members as given. The unused int parameter only
        /// separates its signature from the validating constructor that has the same three leading
        /// parameters. Serializer.CreateObject calls it directly, so deserialized nodes bypass
        /// MemberValidation.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateTableOnCommit(SqlKeyword on, SqlKeyword commit, ISqlCommitAction commitAction, int __filler) : base(0) {
            this.On = on;
            this.Commit = commit;
            this.CommitAction = commitAction;
        }

        /// <summary>
        /// Same validation as the constructor above, but it also records a source location. It
        /// chains to the protected location constructor, which passes isError false to the base.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCreateTableOnCommit(SqlKeyword on, SqlKeyword commit, ISqlCommitAction commitAction, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(on, commit, commitAction) ? on : null, commit, commitAction) { }

        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateTableOnCommit(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword on, SqlKeyword commit, ISqlCommitAction commitAction) : base(ref locationInfo, false) {
            this.On = on;
            this.Commit = commit;
            this.CommitAction = commitAction;
        }

        /// <summary>
        /// Lets derived types choose the error flag themselves; the constructors in this class pass
        /// false for real nodes and true for error nodes.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateTableOnCommit(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text; NodeFactory.CreateErrorNode uses it for the text case.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCreateTableOnCommit(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node that has only a location and no children, created by
        /// NodeFactory.CreateErrorNode. The base receives isError true.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCreateTableOnCommit(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateTableOnCommit(PlainAtom node) : base(node) { }

        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.CreateTableOnCommit; } }

        /// <summary>
        /// Maps a child index to its member for generic traversal. Indexes 0 to 2 follow the
        /// declaration order, and any other index throws ArgumentException. This must agree with
        /// SlotCount, and its order matches WriteChildren and Replace.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(On);
                case 1: return slot.Fill(Commit);
                case 2: return slot.Fill(CommitAction);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Backing field for Factory, filled on first access and then reused.
        /// </summary>
        private static NodeFactory factory;

        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlCreateTableOnCommit, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Supplies error nodes through the two error constructors, and Builders that start from an
        /// existing node.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCreateTableOnCommit, Builder> {

            protected override SqlCreateTableOnCommit CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new SqlCreateTableOnCommit(ref location); }

            protected override SqlCreateTableOnCommit CreateErrorNode(Sequence<PlainAtom> text) { return new SqlCreateTableOnCommit(text); }

            public override Builder CreateBuilder(SqlCreateTableOnCommit node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported to MEF as an ISerializerDelegate, so it is found through composition rather
        /// than called by name. It is keyed by uniqueKey.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCreateTableOnCommit> {

            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the three children in slot order, and CreateObject must read them back in
            /// exactly this order.
            /// </summary>
            protected override void WriteChildren(SqlCreateTableOnCommit node, SerializerContext ctx) {
                ctx.Write(node.On);
                ctx.Write(node.Commit);
                ctx.Write(node.CommitAction);
            }

            protected override SqlCreateTableOnCommit CreateObject(SerializerContext ctx) {
                // C# evaluates arguments left to right, so the three Read calls consume On, Commit
                // and CommitAction in the order WriteChildren wrote them. The casts throw
                // InvalidCastException if the stream holds a different type at that position.
                return new SqlCreateTableOnCommit((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (ISqlCommitAction)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Returned as this serializer's Key; it is specific to this node type and separate from
        /// the one used by SqlCreateTableStart.
        /// </summary>
        private const long uniqueKey = 639276723485399447L;

        /// <summary>
        /// A null commitAction means "keep the current one", so this method cannot clear the commit
        /// action. On and Commit are always reused. The new node is built through SqlEmit.Instance
        /// and then registered with TrackCopy, using the optional tracker token source.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        public SqlCreateTableOnCommit Copy(ISqlCommitAction commitAction = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            SqlCreateTableOnCommit copy = SqlEmit.Instance.CreateCreateTableOnCommit(On, Commit, commitAction ?? this.CommitAction);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with ctx applied to each child, in slot order. The result comes from
        /// SqlEmit.Instance, so the factory's validation applies to the replaced children.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return
            SqlEmit.Instance.CreateCreateTableOnCommit(
                ctx.Apply(this.On), 
                ctx.Apply(this.Commit), 
                ctx.Apply(this.CommitAction)
            );

        }

        /// <summary>
        /// Mutable builder for the node. Only the commit action is a member here; the On and Commit
        /// keywords have no builder state.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCreateTableOnCommit> {

            /// <summary>
            /// Held by value and reached through ref in GetCommitActionSlot, so a proxy writes to
            /// this field itself and not to a copy.
            /// </summary>
            private Member<ISqlCommitAction> commitAction;

            /// <summary>
            /// With an origin, the builder starts from the origin's commit action, so BuildImpl can
            /// pass it to Copy unchanged if the caller never sets it.
            /// </summary>
            public Builder(SqlCreateTableOnCommit origin = null) : base(origin) {
                if (origin != null){
                                commitAction.Value = origin.CommitAction;
                }
            }

            public override int TypeId { get { return SqlConstants.CreateTableOnCommit; } }

            public ISqlCommitAction CommitAction { 
                get { return this.commitAction.Value; } 
                // Null is rejected here with ArgumentNullException, so an explicit value, once
                // set, is never null.
                set { this.commitAction.SetValue(value ?? throw new ArgumentNullException("value", "CommitAction value can't be null."), this); } 
            }

            /// <summary>
            /// Returns a nested builder for the commit action, created through factory and held in
            /// the commitAction member, so its result is used when this builder builds.
            /// </summary>
            public TBuilder GetCommitActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : class, ISqlCommitAction 
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                    return ((IBaseBuilder)this).GetBuilder(factory, ref this.commitAction);
            }

            /// <summary>
            /// Attaches an existing builder as the source of the commit action; the member keeps it
            /// alongside any plain value.
            /// </summary>
            public void SetCommitActionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlCommitAction {
                this.commitAction.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gives access to the commitAction member by reference, so a proxy reads and writes
            /// this builder's field directly.
            /// </summary>
            public MemberProxy<ISqlCommitAction> GetCommitActionSlot() {
                return BaseBuilder.CreateMemberProxy(this, builder => ref builder.commitAction);
            }

            /// <summary>
            /// Two paths. With an origin, the node is copied, and because Copy treats a null commit
            /// action as "keep", an unset member still yields the origin's value. Without an
            /// origin, SqlEmit.Instance builds a new node from the commit action and the builder's
            /// comments.
            /// </summary>
            protected override SqlCreateTableOnCommit BuildImpl() {
                if (this.Origin != null) {
                    return this.Origin.Copy(
                        this.commitAction.GetValue(),
                        this.CopyTrackerToken
                    );
                } else {
                    try {
                        return SqlEmit.Instance.CreateTableOnCommit(
                            this.commitAction.GetValue(),
                            this.Comments
                        );
                    } catch (ArgumentNullException e) {
                        // A missing member surfaces from the factory as ArgumentNullException. It
                        // is rethrown through GetMissingMemberException, which receives the
                        // original exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The leading part of a CREATE TABLE statement. The base type holds OrReplace, TableScope,
    /// Table and IfNotExists, and this type adds the Create keyword. The five children go through
    /// slots, serialization and Replace in this order: Create, OrReplace, TableScope, Table,
    /// IfNotExists. The Create and Table keywords are required, and the other three are Options
    /// that may be empty.
    /// </summary>
    public class SqlCreateTableStart : SqlCreateTableStartBase {

        /// <summary>
        /// Required keyword; it carries Compound.FirstAttribute and is slot 0.
        /// </summary>
        [Compound.FirstAttribute]
        public readonly SqlKeyword Create;

        public const string NodeName = "CreateTableStart";


        /// <summary>
        /// Routes a copy made through the base type to this type's Copy, so the result is still a
        /// SqlCreateTableStart with its Create keyword kept.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlCreateTableStartBase CopyCreateTableStartBase(Option<SqlOrReplace>? orReplace, Option<SqlTableScope>? tableScope, Option<SqlIfNotExists>? ifNotExists, ICopyTrackerTokenSource trackerTokenSource) {
            return this.Copy(orReplace, tableScope, ifNotExists, trackerTokenSource);
        }

        /// <summary>
        /// Each optional part is a nullable Option. Leaving it null (the default) keeps the current
        /// value, while any non-null Option, including an empty one, replaces it. This lets a
        /// caller clear an optional part. Create and Table are never changed by copying.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        public SqlCreateTableStart Copy(Option<SqlOrReplace>? orReplace = default(Option<SqlOrReplace>? ), Option<SqlTableScope>? tableScope = default(Option<SqlTableScope>? ), Option<SqlIfNotExists>? ifNotExists = default(Option<SqlIfNotExists>? ), ICopyTrackerTokenSource trackerTokenSource = null) {
            return this.CopyCreateTableStart(orReplace, tableScope, ifNotExists, trackerTokenSource);
        }

        /// <summary>
        /// Virtual, so derived types can change how copies are made. For example, Copy(tableScope:
        /// x) with x non-null uses x.Value and keeps OrReplace and IfNotExists from this node. The
        /// copy then goes through TrackCopy.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected virtual SqlCreateTableStart CopyCreateTableStart(Option<SqlOrReplace>? orReplace, Option<SqlTableScope>? tableScope, Option<SqlIfNotExists>? ifNotExists, ICopyTrackerTokenSource trackerTokenSource) {
            SqlCreateTableStart copy = SqlEmit.Instance.CreateCreateTableStart(this.Create, orReplace.HasValue ? orReplace.Value : this.OrReplace, tableScope.HasValue ? tableScope.Value : this.TableScope, this.Table, ifNotExists.HasValue ? ifNotExists.Value : this.IfNotExists);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }


        /// <summary>
        /// Validates only create and table, since the three Options may be empty. The check runs in
        /// the constructor-initializer, before the base constructor.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCreateTableStart(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SqlTableScope> tableScope, SqlKeyword table, Option<SqlIfNotExists> ifNotExists) : this(MemberValidation(create, table) ? create : null, orReplace, tableScope, table, ifNotExists, 0) { }

        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword table) {
            // Create is checked before Table, so if both are null the exception names "Create".
            string emptyMemberName = create == null ? "Create" : table == null ? "Table" : null;
            if (emptyMemberName != null)
                throw new ArgumentNullException(emptyMemberName, "SqlCreateTableStart must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor; the trailing int only separates its signature from the validating
        /// one. Deserialization calls it directly.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateTableStart(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SqlTableScope> tableScope, SqlKeyword table, Option<SqlIfNotExists> ifNotExists, int __filler) : base(orReplace, tableScope, table, ifNotExists, 0) {
            this.Create = create;
        }

        /// <summary>
        /// Validating constructor that also records a source location, passed by ref to the base.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCreateTableStart(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SqlTableScope> tableScope, SqlKeyword table, Option<SqlIfNotExists> ifNotExists, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, table) ? create : null, orReplace, tableScope, table, ifNotExists) { }

        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateTableStart(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword create, Option<SqlOrReplace> orReplace, Option<SqlTableScope> tableScope, SqlKeyword table, Option<SqlIfNotExists> ifNotExists) : base(ref locationInfo, orReplace, tableScope, table, ifNotExists) {
            this.Create = create;
        }

        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateTableStart(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCreateTableStart(Sequence<PlainAtom> text) : base(text) { }

        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCreateTableStart(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCreateTableStart(PlainAtom node) : base(node) { }

        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.CreateTableStart; } }

        /// <summary>
        /// Optional children fill the slot through their Option's own Fill, while the required
        /// keywords use slot.Fill directly. Indexes outside 0 to 4 throw ArgumentException. The
        /// order must match SlotCount, WriteChildren and Replace.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Create);
                case 1: return OrReplace.Fill(ref slot);
                case 2: return TableScope.Fill(ref slot);
                case 3: return slot.Fill(Table);
                case 4: return IfNotExists.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// Backing field for Factory, created on first access and then reused.
        /// </summary>
        private static NodeFactory factory;

        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlCreateTableStart, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Applies ctx to all five children in slot order, including each Option, and rebuilds the
        /// node through SqlEmit.Instance.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return
            SqlEmit.Instance.CreateCreateTableStart(
                ctx.Apply(this.Create), 
                ctx.Apply(this.OrReplace), 
                ctx.Apply(this.TableScope), 
                ctx.Apply(this.Table), 
                ctx.Apply(this.IfNotExists)
            );

        }

        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCreateTableStart, Builder> {

            protected override SqlCreateTableStart CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new SqlCreateTableStart(ref location); }

            protected override SqlCreateTableStart CreateErrorNode(Sequence<PlainAtom> text) { return new SqlCreateTableStart(text); }

            public override Builder CreateBuilder(SqlCreateTableStart node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported to MEF as an ISerializerDelegate and identified by uniqueKey.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCreateTableStart> {

            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Options write themselves through Serialize, so an empty one is still recorded and
            /// keeps the following positions aligned.
            /// </summary>
            protected override void WriteChildren(SqlCreateTableStart node, SerializerContext ctx) {
                ctx.Write(node.Create);
                node.OrReplace.Serialize(ctx);
                node.TableScope.Serialize(ctx);
                ctx.Write(node.Table);
                node.IfNotExists.Serialize(ctx);
            }

            protected override SqlCreateTableStart CreateObject(SerializerContext ctx) {
                // Arguments are evaluated left to right, matching the write order: Create, three
                // Option reads interleaved with Table, and IfNotExists last.
                return new SqlCreateTableStart((SqlKeyword)ctx.Read(), Option<SqlOrReplace>.Read(ctx), Option<SqlTableScope>.Read(ctx), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), 0);
            }
        }

        private const long uniqueKey = 639276723485401231L;

        /// <summary>
        /// Builder covering only the three optional parts; the Create and Table keywords have no
        /// builder members.
        /// </summary>
        [DiagnosticsCodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCreateTableStart> {

            private Member<SqlOrReplace> orReplace;

            private Member<SqlTableScope> tableScope;

            private Member<SqlIfNotExists> ifNotExists;

            /// <summary>
            /// Seeds only the parts that are present in the origin, so an empty Option leaves that
            /// member unset.
            /// </summary>
            public Builder(SqlCreateTableStart origin = null) : base(origin) {
                if (origin != null){
                                if (origin.OrReplace.HasValue) {
                                    orReplace.Value = origin.OrReplace.Value;
                                }
                                if (origin.TableScope.HasValue) {
                                    tableScope.Value = origin.TableScope.Value;
                                }
                                if (origin.IfNotExists.HasValue) {
                                    ifNotExists.Value = origin.IfNotExists.Value;
                                }
                }
            }

            public override int TypeId { get { return SqlConstants.CreateTableStart; } }

            public SqlOrReplace OrReplace { 
                get { return this.orReplace.Value; } 
                // Unlike the commit action setter above, the setters here accept null, which
                // leaves the part absent.
                set { this.orReplace.SetValue(value, this); } 
            }

            public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : SqlOrReplace 
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                    return ((IBaseBuilder)this).GetBuilder(factory, ref this.orReplace);
            }

            public void SetOrReplaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrReplace {
                this.orReplace.SetBuilder(builder, this);
            }

            public MemberProxy<SqlOrReplace> GetOrReplaceSlot() {
                return BaseBuilder.CreateMemberProxy(this, builder => ref builder.orReplace);
            }
            
            public SqlTableScope TableScope { 
                get { return this.tableScope.Value; } 
                set { this.tableScope.SetValue(value, this); } 
            }

            public TBuilder GetTableScopeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : SqlTableScope 
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                    return ((IBaseBuilder)this).GetBuilder(factory, ref this.tableScope);
            }

            public void SetTableScopeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTableScope {
                this.tableScope.SetBuilder(builder, this);
            }

            public MemberProxy<SqlTableScope> GetTableScopeSlot() {
                return BaseBuilder.CreateMemberProxy(this, builder => ref builder.tableScope);
            }
            
            public SqlIfNotExists IfNotExists { 
                get { return this.ifNotExists.Value; } 
                set { this.ifNotExists.SetValue(value, this); } 
            }

            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : SqlIfNotExists 
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                    return ((IBaseBuilder)this).GetBuilder(factory, ref this.ifNotExists);
            }

            public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists {
                this.ifNotExists.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot() {
                return BaseBuilder.CreateMemberProxy(this, builder => ref builder.ifNotExists);
            }

            /// <summary>
            /// For each part, a nested builder wins: its Build result is used, and the stored Value
            /// is the fallback when there is no builder or Build returns null. With an origin,
            /// every part is wrapped in Option.New, so Copy receives a value for all three and
            /// takes them from the builder; the constructor's seeding is what carries unchanged
            /// parts over from the origin.
            /// </summary>
            protected override SqlCreateTableStart BuildImpl() {
                if (this.Origin != null) {
                    return this.Origin.Copy(
                        Option.New(this.orReplace.Builder?.Build()
                        ?? this.orReplace.Value),
                        Option.New(this.tableScope.Builder?.Build()
                        ?? this.tableScope.Value),
                        Option.New(this.ifNotExists.Builder?.Build()
                        ?? this.ifNotExists.Value),
                        this.CopyTrackerToken
                    );
                } else {
                    // Without an origin, the three resolved parts and the comments go to
                    // SqlEmit.Instance.CreateTableStart.
                    try {
                        return SqlEmit.Instance.CreateTableStart(
                            this.orReplace.Builder?.Build()
                            ?? this.orReplace.Value,
                            this.tableScope.Builder?.Build()
                            ?? this.tableScope.Value,
                            this.ifNotExists.Builder?.Build()
                            ?? this.ifNotExists.Value,
                            this.Comments
                        );
                    } catch (ArgumentNullException e) {
                        // A missing member reported by the factory as ArgumentNullException is
                        // rethrown through GetMissingMemberException.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
