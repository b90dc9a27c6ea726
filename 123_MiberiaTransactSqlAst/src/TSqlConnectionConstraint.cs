/*
 * Represents a T-SQL table constraint as a syntax tree node: a keyword, a parenthesized
 * comma-separated list of connection clauses, and an optional on-delete rule, all held in readonly
 * fields. Nodes come from the validating constructors, from the nested factory (which makes error
 * nodes), from the serializer, or from the Builder. The Builder gathers edits and then produces a
 * new node, either through Copy on its origin or through TSqlEmit. GetSlot lists the five children
 * in source order, and the serializer writes them and Replace rebuilds them in that same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;

using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using Zenletia.Common;
using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;


namespace Miberia.Transact.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class TSqlConnectionConstraint : SqlTableConstraint, ITSqlAst {
        /// <summary>
        /// The factory is made on first access and then cached in the static field declared below.
        /// </summary>
        public static Factory<TSqlConnectionConstraint, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlConnectionConstraint, Builder>
        {
            /// <summary>
            /// Makes a node flagged as an error that has only a location and no members.
            /// </summary>
            protected override TSqlConnectionConstraint CreateErrorNode(ref LocationInfo location) => new TSqlConnectionConstraint(ref location);

            protected override TSqlConnectionConstraint CreateErrorNode(Sequence<PlainAtom> text) => new TSqlConnectionConstraint(text);

            public override Builder CreateBuilder(TSqlConnectionConstraint node) => new Builder(node);
        }

        public readonly SqlKeyword Connection;
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Holds the clauses together with the commas that separate them.
        /// </summary>
        public readonly Sequence<TSqlConnectionClause, SqlComma> Connections;
        public readonly SqlPunctuator Rpar;
        /// <summary>
        /// May be empty, because the on-delete rule is optional and MemberValidation does not check
        /// it.
        /// </summary>
        public readonly Option<SqlUpdateDeleteRule> OnDelete;
        /// <summary>
        /// Every constructor reads this field. The static constructor copies it from
        /// TSqlLanguageServices, so that class's static state is set up before the first node of
        /// this type exists.
        /// </summary>
        private static readonly Nil InitToken;
        private static new TSqlConnectionConstraint.NodeFactory factory;
        /// <summary>
        /// Serializer key for this node type, returned by Serializer.Key.
        /// </summary>
        const long uniqueKey = 639276723842422180;

        static TSqlConnectionConstraint() {
            InitToken = TSqlLanguageServices.InitToken;
        }

        protected override int AstType => TSqlConstants.ConnectionConstraint;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<TSqlConnectionConstraint> {
            override public long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject. Otherwise children
            /// would be read into the wrong fields.
            /// </summary>
            protected override void WriteChildren (TSqlConnectionConstraint node, SerializerContext ctx) {
                ctx.Write(node.Connection);
                ctx.Write(node.Lpar);
                Zenletia.Common.AST.SequenceExt.Serialize<TSqlConnectionClause, SqlComma>(node.Connections, ctx);
                ctx.Write(node.Rpar);
                node.OnDelete.Serialize(ctx);
            }

            /// <summary>
            /// The trailing 0 picks the protected constructor that does not call MemberValidation.
            /// </summary>
            protected override TSqlConnectionConstraint CreateObject (SerializerContext ctx) {
                return new TSqlConnectionConstraint(
                    (SqlKeyword) ctx.Read(),
                    (SqlPunctuator) ctx.Read(),
                    Sequence<TSqlConnectionClause, SqlComma>.Read(ctx),
                    (SqlPunctuator) ctx.Read(),
                    Option<SqlUpdateDeleteRule>.Read(ctx),
                    0
                );
            }
        }

        /// <summary>
        /// Validation runs inside the constructor initializer. That is the only place it can run
        /// before the chained constructor. MemberValidation either throws or returns true, so
        /// connection passes through unchanged.
        /// </summary>
        internal TSqlConnectionConstraint (SqlKeyword connection, SqlPunctuator lpar, Sequence<TSqlConnectionClause, SqlComma> connections, SqlPunctuator rpar, Option<SqlUpdateDeleteRule> onDelete)
            : this((MemberValidation(connection, lpar, connections, rpar) ? connection : null), lpar, connections, rpar, onDelete, 0) {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation (SqlKeyword connection, SqlPunctuator lpar, Sequence<TSqlConnectionClause, SqlComma> connections, SqlPunctuator rpar) {
            // Checks members in field order, so only the first null one is named. For example, if
            // both lpar and rpar are null, the exception names "Lpar".
            string paramName;
                 if (connection == null) paramName = "Connection";
            else if (lpar == null) paramName = "Lpar";
            else if (connections == null) paramName = "Connections";
            else if (rpar == null) paramName = "Rpar";
            else paramName = null;
            if (paramName != null) {
                throw new ArgumentNullException(paramName, "TSqlConnectionConstraint must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlConnectionConstraint (SqlKeyword connection, SqlPunctuator lpar, Sequence<TSqlConnectionClause, SqlComma> connections, SqlPunctuator rpar, Option<SqlUpdateDeleteRule> onDelete, int __filler)
            : base (0) {
            _ = InitToken;
            this.Connection = connection;
            this.Lpar = lpar;
            this.Connections = connections;
            this.Rpar = rpar;
            this.OnDelete = onDelete;
        }

        internal TSqlConnectionConstraint (SqlKeyword connection, SqlPunctuator lpar, Sequence<TSqlConnectionClause, SqlComma> connections, SqlPunctuator rpar, Option<SqlUpdateDeleteRule> onDelete, ref LocationInfo locationInfo)
            : this (ref locationInfo, (MemberValidation(connection, lpar, connections, rpar) ? connection : null), lpar, connections, rpar, onDelete) {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlConnectionConstraint (ref LocationInfo locationInfo, SqlKeyword connection, SqlPunctuator lpar, Sequence<TSqlConnectionClause, SqlComma> connections, SqlPunctuator rpar, Option<SqlUpdateDeleteRule> onDelete)
            : base (ref locationInfo, false) {
            _ = InitToken;
            this.Connection = connection;
            this.Lpar = lpar;
            this.Connections = connections;
            this.Rpar = rpar;
            this.OnDelete = onDelete;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlConnectionConstraint (ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlConnectionConstraint (Sequence<PlainAtom> text)
            : base (text) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlConnectionConstraint (ref LocationInfo locationInfo)
            : base (ref locationInfo, true) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlConnectionConstraint(PlainAtom node)
            : base(node) {
            _ = InitToken;
        }

        public const string NodeName = "ConnectionConstraint";

        /// <summary>
        /// Maps indexes 0 to 4 onto the children in source order. The sequence and the option fill
        /// the slot themselves, and any other index throws ArgumentException.
        /// </summary>
        protected override int GetSlot (int index, ref Slot slot) {
            switch(index) {
                case 0: return slot.Fill(Connection);
                case 1: return slot.Fill(Lpar);
                case 2: return Connections.Fill(ref slot);
                case 3: return slot.Fill(Rpar);
                case 4: return OnDelete.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 5;

        /// <summary>
        /// A null argument keeps the current value. The onDelete parameter is a nullable Option, so
        /// null means "keep", while an explicit empty Option clears the rule. Connection, Lpar and
        /// Rpar are always taken from this node.
        /// </summary>
        public TSqlConnectionConstraint Copy (Sequence<TSqlConnectionClause, SqlComma> connections = null, Option<SqlUpdateDeleteRule>? onDelete = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = TSqlEmit.Instance.CreateConnectionConstraint(this.Connection, this.Lpar, connections ?? Connections, this.Rpar, onDelete ?? OnDelete);
            // Records the new node as a copy of this one through the optional tracker token
            // source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the context to each child in slot order and builds a fresh node from the
        /// results.
        /// </summary>
        protected override Compound Replace (ReplacerContext ctx) => TSqlEmit.Instance.CreateConnectionConstraint(
            ctx.Apply(Connection),
            ctx.Apply(Lpar),
            ctx.Apply<TSqlConnectionClause, SqlComma>(Connections),
            ctx.Apply(Rpar),
            ctx.Apply(OnDelete)
        );

        public override LanguageServices Services => TSqlLanguageServices.Instance;



        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlConnectionConstraint> {
            /// <summary>
            /// The plain sequence and its lazily created builder. BuildImpl prefers the builder
            /// when one exists.
            /// </summary>
            Sequence<TSqlConnectionClause, SqlComma> connections;
            SequenceBuilder<TSqlConnectionClause, SqlComma> connectionsBuilder;
            public SqlUpdateDeleteRule OnDelete {
                get { return onDelete.Value;  }
                set { onDelete.SetValue(value, this); }
            }
            Member<SqlUpdateDeleteRule> onDelete;

            /// <summary>
            /// With an origin, the builder starts from the origin's connections and on-delete rule.
            /// The rule is copied only when present.
            /// </summary>
            public Builder(TSqlConnectionConstraint origin = null) : base(origin) {
                if(origin != null) {
                    this.connections = origin.Connections;
                    if(origin.OnDelete.HasValue)
                        this.onDelete.Value = origin.OnDelete.Value;
                }
            }

            public override int TypeId { get => TSqlConstants.ConnectionConstraint; }

            public SequenceBuilder<TSqlConnectionClause, SqlComma> ConnectionsBuilder {
                get {
                    // Creates the sequence builder from the current connections on first use, then
                    // reuses it.
                    return (connectionsBuilder == null) ? (connectionsBuilder = CreateSequenceBuilder<TSqlConnectionClause, SqlComma>(connections)) : connectionsBuilder;
                }
            }

            public Sequence<TSqlConnectionClause, SqlComma> Connections {
                get {
                    return connections;
                }

                set {
                    connections = value;
                    SetModified();
                    // Drops any existing sequence builder so that its stale contents cannot
                    // override the newly assigned sequence in BuildImpl.
                    connectionsBuilder = null;
                }
            }

            /// <summary>
            /// Returns a builder for the on-delete rule that is tied to the onDelete member, made
            /// through the given factory.
            /// </summary>
            public TBuilder GetOnDeleteBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUpdateDeleteRule where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlUpdateDeleteRule, TNode, TBuilder>(factory, ref onDelete);
            public void SetOnDeleteBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUpdateDeleteRule => onDelete.SetBuilder(builder, this);

            /// <summary>
            /// Exposes the onDelete member by reference so that a caller can read or replace it.
            /// </summary>
            public MemberProxy<SqlUpdateDeleteRule> GetOnDeleteSlot () => CreateMemberProxy(this, m => ref m.onDelete);

            protected override TSqlConnectionConstraint BuildImpl() {
                // With an origin, the new node keeps the origin's keyword and parenthesis tokens.
                // A pending on-delete builder wins over the stored value.
                if (Origin != null) {
                    return Origin.Copy(
                        connectionsBuilder?.Build() ?? connections,
                        Option.New(onDelete.Builder?.Build() ?? onDelete.Value),
                        CopyTrackerToken
                    );
                } else try {
                    // Without an origin, the node is built from the collected members plus the
                    // builder's comments.
                    return TSqlEmit.Instance.ConnectionConstraint(
                        connectionsBuilder?.Build() ?? connections,
                        onDelete.Builder?.Build() ?? onDelete.Value,
                        this.Comments
                    );
                } catch(ArgumentNullException e) {
                    // Turns a null-member failure into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
