/*
 * Holds an immutable syntax node for a T-SQL DROP DATABASE statement: two keyword atoms, an
 * optional if-exists clause and a comma-separated sequence of names. The node exposes these four
 * children through numbered slots, rebuilds itself through TSqlEmit for copies and replacements,
 * and writes or reads them through the nested Serializer. The nested Builder is the mutable side:
 * it starts from an existing node or from nothing, collects the optional clause and the name list,
 * and produces a new node in BuildImpl. The slot, write and read orders all list the children the
 * same way: Drop, Database, IfExists, DatabaseNames.
 */
namespace Miberia.Transact.Sql.Ast {
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    
    public class TSqlDropDatabase : SqlDataDefinitionLanguage, ITSqlAst {

        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Database;
        public readonly Option<SqlIfNotExists> IfExists;
        public readonly Sequence<SqlName, SqlComma> DatabaseNames;

        public const string NodeName = "DropDatabase";
        private static readonly Nil InitToken;
        /// <summary>
        /// Created on first read of Factory and then reused for every later call.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key so that serialized data can be matched back to this
        /// node type.
        /// </summary>
        private const long uniqueKey = 639283858058951035L;

        [ExcludeFromCodeCoverage]
        /// <summary>Initializes a new instance of the <see cref="TSqlDropDatabase"/> class.</summary>
        /// <param name="drop">Drop atom.</param>
        /// <param name="database">Database atom.</param>
        /// <param name="ifExists">IfExists. May be null.</param>
        /// <param name="databaseNames">DatabaseNames.</param>
        internal TSqlDropDatabase(SqlKeyword drop, SqlKeyword database, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> databaseNames)
            : this((MemberValidation(drop, database, databaseNames) ? drop : null), database, ifExists, databaseNames, 0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword database, Sequence<SqlName, SqlComma> databaseNames) {
            String memberName = 
                drop == null ? "Drop" :
                database == null ? "Database" :
                databaseNames == null ? "DatabaseNames" :
                null;
            if (memberName != null) {
                throw new ArgumentNullException(memberName, "TSqlDropDatabase must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDropDatabase(SqlKeyword drop, SqlKeyword database, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> databaseNames, int __filler)
            : base(0) {
            var init = InitToken;
            Drop = drop;
            Database = database;
            IfExists = ifExists;
            DatabaseNames = databaseNames;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlDropDatabase(SqlKeyword drop, SqlKeyword database, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> databaseNames, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(drop, database, databaseNames) ? drop : null), database, ifExists, databaseNames) {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDropDatabase(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword database, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> databaseNames)
            : base(ref locationInfo, false) {
            var init = InitToken;
            Drop = drop;
            Database = database;
            IfExists = ifExists;
            DatabaseNames = databaseNames;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDropDatabase(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
            var init = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlDropDatabase(Sequence<PlainAtom> text)
            : base(text) {
            var init = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlDropDatabase(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
            var init = InitToken;
        }

        /// <summary>Single node error.</summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDropDatabase(PlainAtom node)
            : base(node) {
            var init = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                // Must match the Builder's TypeId so both sides report the same node kind.
                return TSqlConstants.DropDatabase;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Slot order is fixed: for example index 2 fills from IfExists, which may be empty,
            // and index 4 or a negative index throws. It must stay in step with SlotCount and with
            // the Serializer's write order.
            switch (index) {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Database);
                case 2: return IfExists.Fill(ref slot);
                case 3: return DatabaseNames.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 4;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlDropDatabase, Builder> Factory {
            get {
                return (factory ?? (factory = new NodeFactory()));
            }
        }

        [ExcludeFromCodeCoverage]
        public TSqlDropDatabase Copy(Option<SqlIfNotExists>? ifExists = null, Sequence<SqlName, SqlComma> databaseNames = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy = TSqlEmit.Instance.CreateDropDatabase(Drop, Database, ifExists.HasValue ? ifExists.Value : IfExists, databaseNames ?? DatabaseNames);
            // Links the new node to this one through the optional tracker token source.
            TrackCopy(copy, trackerTokenSource);
            return copy	;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Each child passes through the replacer context before a fresh node is emitted, so
            // replacements anywhere below this node yield a new node rather than changing this
            // one.
            return TSqlEmit.Instance.CreateDropDatabase(ctx.Apply(Drop), ctx.Apply(Database), ctx.Apply(IfExists), ctx.Apply(DatabaseNames));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services {
            get {
                return TSqlLanguageServices.Instance;
            }
        }

        /// <summary>
        /// InitToken is read in every instance constructor, which ties node creation to this
        /// initializer taking its value from TSqlLanguageServices.
        /// </summary>
        static TSqlDropDatabase() {
            InitToken = TSqlLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlDropDatabase, Builder> {
            protected override TSqlDropDatabase CreateErrorNode(ref LocationInfo location) {
                return new TSqlDropDatabase(ref location);
            }

            protected override TSqlDropDatabase CreateErrorNode(Sequence<PlainAtom> text) {
                return new TSqlDropDatabase(text);
            }

            public override Builder CreateBuilder(TSqlDropDatabase node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlDropDatabase> {
            public override long Key {
                get {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Write order must match the read order in CreateObject, or deserialized children land
            /// in the wrong members.
            /// </summary>
            protected override void WriteChildren(TSqlDropDatabase node, SerializerContext ctx) {
                ctx.Write(node.Drop);
                ctx.Write(node.Database);
                node.IfExists.Serialize(ctx);
                node.DatabaseNames.Serialize(ctx);
            }

            protected override TSqlDropDatabase CreateObject(SerializerContext ctx) {
                // Rebuilds through the unvalidated constructor, so null members are not rejected
                // here.
                return new TSqlDropDatabase((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), Zenletia.Common.AST.Sequence<SqlName, SqlComma>.Read(ctx), 0);
            }
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDropDatabase> {

            /// <summary>
            /// Holds either a finished clause or a nested builder for it; BuildImpl prefers the
            /// builder when one is set.
            /// </summary>
            private Member<SqlIfNotExists> ifExists;

            private Sequence<SqlName, SqlComma> databaseNames = null;
            /// <summary>
            /// Created lazily from databaseNames and discarded whenever DatabaseNames is assigned,
            /// so the most recent assignment wins.
            /// </summary>
            private SequenceBuilder<SqlName, SqlComma> databaseNamesBuilder = null;

            public override int TypeId {
                get {
                    return TSqlConstants.DropDatabase;
                }
            }

            public Builder(TSqlDropDatabase origin = null)
                : base(origin) {
                // An empty IfExists on the origin leaves the member unset; DatabaseNames is shared
                // with the origin until it is replaced or edited through DatabaseNamesBuilder.
                if (origin != null) {
                    if (origin.IfExists.HasValue) {
                        ifExists.Value = origin.IfExists.Value;
                    }
                    databaseNames = origin.DatabaseNames;
                }
            }

            public SqlIfNotExists IfExists { 
                get {
                    return ifExists.Value;
                }
                set {
                    ifExists.SetValue(value, this);
                }
            }

            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref ifExists);
            }

            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists {
                ifExists.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
            {
                // The proxy reaches the builder's ifExists field by reference, so edits through it
                // change this builder.
                return CreateMemberProxy<Builder, SqlIfNotExists>(this, obj => ref obj.ifExists);
            }

            public SequenceBuilder<SqlName, SqlComma> DatabaseNamesBuilder { 
                get {
                    // Seeded from the current databaseNames on first access; later edits go
                    // through this builder until DatabaseNames is set again.
                    return (databaseNamesBuilder ?? (databaseNamesBuilder = CreateSequenceBuilder<SqlName, SqlComma>(databaseNames))); 
                }
            }

            public Sequence<SqlName, SqlComma> DatabaseNames {
                get {
                    return databaseNames;
                }
                set {
                    databaseNames = value;
                    SetModified();
                    // Dropping the builder keeps BuildImpl from overriding the newly assigned
                    // sequence with stale builder contents.
                    databaseNamesBuilder = null;
                }
            }

            protected override TSqlDropDatabase BuildImpl() {
                if (Origin != null) {
                    // The clause is wrapped in a non-null Option, so Copy always takes the
                    // builder's clause instead of keeping the origin's; Drop and Database still
                    // come from the origin.
                    return Origin.Copy((Option<SqlIfNotExists>?)Option.New(ifExists.Builder != null ? ifExists.Builder.Build() : ifExists.Value), (databaseNamesBuilder != null ? databaseNamesBuilder.Build() : databaseNames), CopyTrackerToken);
                } else {
                    try {
                        // With no origin, the emitter supplies the keyword atoms and the builder
                        // supplies the clause, names and Comments.
                        return TSqlEmit.Instance.DropDatabase(ifExists.Builder != null ? ifExists.Builder.Build() : ifExists.Value, (databaseNamesBuilder != null ? databaseNamesBuilder.Build() : databaseNames), Comments);
                    } catch (ArgumentNullException exc) {
                        // A null-argument failure from the emitter is turned into the builder's
                        // missing-member exception.
                        throw GetMissingMemberException(exc);
                    }
                }
            }
        }
    }
}
