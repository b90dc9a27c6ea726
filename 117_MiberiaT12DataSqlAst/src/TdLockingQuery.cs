/*
 * Defines a query node made of a sequence of locking items, an optional opening parenthesis, an
 * optional inner statement and an optional closing parenthesis. Only Locking is required; the
 * other three members may be empty. Tree walking, Replace and serialization all visit the members
 * in the same order: locking, opening parenthesis, query, closing parenthesis. The builder stores
 * each parenthesis as a nullable flag rather than a token, and Copy turns that flag into a real
 * punctuator or an empty option. Every constructor reads InitToken, so the static constructor, and
 * through it TdLanguageServices, has run before any node exists.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdLockingQuery : SqlQuery, IT12DataAst
    {
        // Members
        public readonly Sequence<TdLocking> Locking;
        public readonly Option<SqlPunctuator> Lpar;
        public readonly Option<SqlStat> Query;
        public readonly Option<SqlPunctuator> Rpar;

        // Constants
        public const string NodeName = "LockingQuery";

        /// <summary>
        /// Set once in the static constructor from TdLanguageServices.InitToken. It is read by each
        /// constructor only to force that initialization.
        /// </summary>
        private static readonly Nil InitToken;

        private static NodeFactory factory;

        private const long uniqueKey = 639276723624109273L;

        /// <summary>
        /// Only Locking is checked for null; lpar, query and rpar pass through unchecked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLockingQuery(Sequence<TdLocking> locking, Option<SqlPunctuator> lpar, Option<SqlStat> query, Option<SqlPunctuator> rpar)
        :this(MemberValidation(locking) ? locking : null, lpar, query, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<TdLocking> locking) {
            var missingRequiredMemberName = locking == null ? "Locking" : null;
            if (missingRequiredMemberName != null) { throw new ArgumentNullException(missingRequiredMemberName, $"{nameof(TdLockingQuery)} must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The unused int selects this unchecked overload. The serializer calls it, so data it
        /// reads skips MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLockingQuery(Sequence<TdLocking> locking, Option<SqlPunctuator> lpar, Option<SqlStat> query, Option<SqlPunctuator> rpar, int __filler)
        : base(0)
        {
            _ = InitToken;
            Locking = locking;
            Lpar = lpar;
            Query = query;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal TdLockingQuery(Sequence<TdLocking> locking, Option<SqlPunctuator> lpar, Option<SqlStat> query, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
        :this(ref locationInfo, MemberValidation(locking) ? locking : null, lpar, query, rpar)
        {
        }

        /// <summary>
        /// Passing false to the base marks the node as a normal node, unlike the error
        /// constructors, which pass true or an isError flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLockingQuery(ref LocationInfo locationInfo, Sequence<TdLocking> locking, Option<SqlPunctuator> lpar, Option<SqlStat> query, Option<SqlPunctuator> rpar) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Locking = locking;
            Lpar = lpar;
            Query = query;
            Rpar = rpar;
        }

        /// <summary>
        /// Error nodes built here leave Locking, Lpar, Query and Rpar at their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLockingQuery(ref LocationInfo locationInfo, bool isError) 
        : base(ref locationInfo, isError) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdLockingQuery(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdLockingQuery(ref LocationInfo locationInfo) 
        : base(ref locationInfo, true) {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdLockingQuery(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.LockingQuery;

        /// <summary>
        /// Slots 0 to 3 must stay in the same order as SlotCount, Replace and the serializer; any
        /// other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                case 0: return Locking.Fill(ref slot);
                case 1: return Lpar.Fill(ref slot);
                case 2: return Query.Fill(ref slot);
                case 3: return Rpar.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        
        [ExcludeFromCodeCoverage]
        public static Factory<TdLockingQuery, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Each null argument keeps the current member. For lpar and rpar, true makes a fresh
        /// Punctuator.Lpar or Punctuator.Rpar option and false makes Option.Empty. For example,
        /// Copy(lpar: false) gives a node with no opening parenthesis while the locking, query and
        /// closing parenthesis stay as they were.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLockingQuery Copy(Sequence<TdLocking> locking = null, bool? lpar = null, Option<SqlStat>? query = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdEmit.Instance.CreateLockingQuery(locking ?? Locking, lpar.HasValue ? lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Lpar : Option.Empty : Lpar, query ?? Query, rpar.HasValue ? rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Rpar : Option.Empty : Rpar);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        /// <summary>
        /// Applies the replacer to all four members in slot order before emitting the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => TdEmit.Instance.CreateLockingQuery(ctx.Apply(Locking), ctx.Apply(Lpar), ctx.Apply(Query), ctx.Apply(Rpar));

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        static TdLockingQuery()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdLockingQuery, Builder>
        {
            protected override TdLockingQuery CreateErrorNode(ref LocationInfo location) {
                return new TdLockingQuery(ref location);
            }

            protected override TdLockingQuery CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdLockingQuery(text);
            }

            public override Builder CreateBuilder(TdLockingQuery node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdLockingQuery>
        {
            public override long Key => uniqueKey;
            
            /// <summary>
            /// The write order must match the read order in CreateObject; otherwise members would
            /// be read into the wrong types.
            /// </summary>
            protected override void WriteChildren(TdLockingQuery node, SerializerContext ctx) {
                node.Locking.Serialize(ctx);
                node.Lpar.Serialize(ctx);
                node.Query.Serialize(ctx);
                node.Rpar.Serialize(ctx);
            }

            protected override TdLockingQuery CreateObject(SerializerContext ctx)
            {
                // Reads the four members in the order they were written and goes through the
                // unchecked constructor, skipping MemberValidation.
                return new TdLockingQuery(Sequence<TdLocking>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<SqlStat>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
            }
        }

        /// <summary>
        ///Represents the multi-step construction process for instances of <see cref="TdLockingQuery" />;
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdLockingQuery>
        {
            /// <summary>
            /// Either locking or lockingBuilder supplies the sequence. If a builder exists, its
            /// Build result wins at build time.
            /// </summary>
            private Sequence<TdLocking> locking;
            private SequenceBuilder<TdLocking> lockingBuilder;
            /// <summary>
            /// A null flag means "keep the origin's parenthesis". True adds the parenthesis and
            /// false removes it when the node is built.
            /// </summary>
            private bool? lpar;
            private Member<SqlStat> query;
            private bool? rpar;

            public Builder(TdLockingQuery origin = null) : base(origin)
            {
                // A flag is set to true only when the origin has that parenthesis. Otherwise it
                // stays null, so Copy keeps the origin's empty option.
                if (origin != null)
                {
                    this.locking = origin.Locking;
                    if (origin.Lpar.HasValue)
                        this.lpar = origin.Lpar.HasValue;
                    // query keeps its default unless the origin has an inner statement.
                    if(origin.Query.HasValue)
                        this.query.Value = origin.Query.Value;
                    if (origin.Rpar.HasValue)
                        this.rpar = origin.Rpar.HasValue;
                }
            }
            public override int TypeId => TdConstants.LockingQuery;

            /// <summary>
            /// The sequence builder is created on first use from the current locking value.
            /// </summary>
            public SequenceBuilder<TdLocking> LockingBuilder => (this.lockingBuilder ?? (this.lockingBuilder = CreateSequenceBuilder<TdLocking>(this.locking)));
            
            /// <summary>
            /// The setter discards any sequence builder, so that its stale contents do not override
            /// the newly assigned sequence when BuildImpl runs.
            /// </summary>
            public Sequence<TdLocking> Locking { get => this.locking;
                set
                {
                    this.locking = value;
                    SetModified();
                    this.lockingBuilder = null;
                }
            }
            public bool? Lpar { get => this.lpar;
                set
                {
                    this.lpar = value;
                    SetModified();
                }
            }
            /// <summary>
            /// Setting Query goes through Member.SetValue with this builder. GetQueryBuilder and
            /// SetQueryBuilder instead attach a nested builder, whose Build result is used in place
            /// of the value.
            /// </summary>
            public SqlStat Query { get => this.query.Value;
                set => this.query.SetValue(value, this);
            }

            public TBuilder GetQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlStat where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.query);
            
            public void SetQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlStat => this.query.SetBuilder(builder, this);

            /// <summary>
            /// Gives callers a proxy to the query member by reference instead of through the
            /// property.
            /// </summary>
            public MemberProxy<SqlStat> GetQuerySlot() => CreateMemberProxy(this, static builder => ref builder.query);
            
            public bool? Rpar { get => this.rpar;
                set
                {
                    this.rpar = value;
                    SetModified();
                }
            }
            /// <summary>
            /// With an origin, the builder's current values go through Copy, so null parenthesis
            /// flags keep the origin's tokens and the query is wrapped with Option.New. Without an
            /// origin, TdEmit.Instance.LockingQuery receives the raw flags and comments. An
            /// ArgumentNullException, such as when Locking was never set, is rethrown as a
            /// missing-member error.
            /// </summary>
            protected override TdLockingQuery BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(this.lockingBuilder?.Build() ?? this.locking, this.lpar, Option.New(this.query.Builder?.Build() ?? this.query.Value), this.rpar, CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.LockingQuery(this.lockingBuilder?.Build() ?? this.locking, this.lpar, this.query.Builder?.Build() ?? this.query.Value, this.rpar, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
