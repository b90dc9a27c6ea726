/*
 * Immutable syntax-tree node for a T-SQL WAITFOR statement whose body is a RECEIVE: optional
 * parentheses held by the base class, the RECEIVE keyword, an optional TOP clause, a
 * comma-separated column list, a required FROM clause, and optional INTO and WHERE clauses. Nodes
 * come from the internal constructors, which null-check the three required members, from the
 * nested Builder, or from Copy and Replace, which rebuild through TSqlEmit. GetSlot exposes the
 * eight children in a fixed order, and the nested Serializer writes and reads them in that same
 * order. Those orderings must stay in step. A lazily created NodeFactory supplies error nodes and
 * builders for this type.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlWaitForStatementReceive : TSqlWaitForStatement
    {
        /// <summary>
        /// Receive, Columns and FromClause are the required members and are checked by
        /// MemberValidation. The Option-typed fields may be empty.
        /// </summary>
        [AfterAttribute(nameof(Lpar))]
        public readonly TSqlKeyword Receive;
        public readonly Option<TSqlTopClause> TopClause;
        public readonly Sequence<SqlExpr, SqlComma> Columns;
        public readonly SqlFromClause FromClause;
        public readonly Option<SqlInto> IntoClause;
        public readonly Option<SqlWhereClause> WhereClause;
        public const string NodeName = "WaitForStatementReceive";
        /// <summary>
        /// Created on first read of the Factory property and then reused.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key, so it must stay distinct from the key of every other
        /// serialized node type.
        /// </summary>
        private const long uniqueKey = 639276723842417016L;

        /// <summary>
        /// Checks receive, then columns, then fromClause, and reports the first null by member
        /// name. For example, with receive set and columns null, it throws ArgumentNullException
        /// naming "Columns". It returns true rather than void so it can sit inside a conditional in
        /// a constructor initializer, which makes the check run before chaining to the storing
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TSqlKeyword receive, Sequence<SqlExpr, SqlComma> columns, SqlFromClause fromClause)
        {
           var error = receive == null ? nameof(Receive) : columns == null ? nameof(Columns) : fromClause == null ? nameof(FromClause) : null;
            if (error != null)
                throw new ArgumentNullException(error, $"{nameof(TSqlWaitForStatementReceive)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Because MemberValidation either throws or returns true, lpar passes through unchanged.
        /// The trailing 0 only selects the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWaitForStatementReceive(Option<SqlPunctuator> lpar, TSqlKeyword receive, Option<TSqlTopClause> topClause, Sequence<SqlExpr, SqlComma> columns, SqlFromClause fromClause, Option<SqlInto> intoClause, Option<SqlWhereClause> whereClause, Option<SqlPunctuator> rpar) : this(MemberValidation(receive, columns, fromClause) ? lpar : default, receive, topClause, columns, fromClause, intoClause, whereClause, rpar, 0) { }

        /// <summary>
        /// Same validation as the constructor above, but it forwards the caller's location info by
        /// reference to the location-aware overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWaitForStatementReceive(Option<SqlPunctuator> lpar, TSqlKeyword receive, Option<TSqlTopClause> topClause, Sequence<SqlExpr, SqlComma> columns, SqlFromClause fromClause, Option<SqlInto> intoClause, Option<SqlWhereClause> whereClause, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(receive, columns, fromClause) ? lpar : default, receive, topClause, columns, fromClause, intoClause, whereClause, rpar) { }

        /// <summary>
        /// Stores members without null checks. The int parameter only tells this signature apart
        /// from its public-facing counterpart. Serializer.CreateObject calls it directly, so
        /// deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWaitForStatementReceive(Option<SqlPunctuator> lpar, TSqlKeyword receive, Option<TSqlTopClause> topClause, Sequence<SqlExpr, SqlComma> columns, SqlFromClause fromClause, Option<SqlInto> intoClause, Option<SqlWhereClause> whereClause, Option<SqlPunctuator> rpar, int __filler)
                : base(lpar, rpar, 0)
        {
            this.Receive = receive;
            this.TopClause = topClause;
            this.Columns = columns;
            this.FromClause = fromClause;
            this.IntoClause = intoClause;
            this.WhereClause = whereClause;
        }

        /// <summary>
        /// Location-aware counterpart of the storing constructor. It also does no null checks
        /// itself and relies on callers having validated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWaitForStatementReceive(ref LocationInfo locationInfo, Option<SqlPunctuator> lpar, TSqlKeyword receive, Option<TSqlTopClause> topClause, Sequence<SqlExpr, SqlComma> columns, SqlFromClause fromClause, Option<SqlInto> intoClause, Option<SqlWhereClause> whereClause, Option<SqlPunctuator> rpar) : base(ref locationInfo, lpar, rpar)
        {
            this.Receive = receive;
            this.TopClause = topClause;
            this.Columns = columns;
            this.FromClause = fromClause;
            this.IntoClause = intoClause;
            this.WhereClause = whereClause;
        }

        /// <summary>
        /// Error-node constructors pass straight to the base and leave every member field at its
        /// default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWaitForStatementReceive(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory to build an error node from raw text atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlWaitForStatementReceive(Sequence<PlainAtom> text)
                : base(text)
        {
        }

        /// <summary>
        /// Passes isError as true to the base. NodeFactory uses it for error nodes that have only a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlWaitForStatementReceive(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlWaitForStatementReceive(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.WaitForStatementReceive; } }

        /// <summary>
        /// Maps child index 0 to 7 onto members in source order. Option and Sequence members fill
        /// through their own Fill, and required single nodes through slot.Fill. Any index outside 0
        /// to 7 throws, so this switch and SlotCount must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.Lpar.Fill(ref slot);
                case 1: return slot.Fill(this.Receive);
                case 2: return this.TopClause.Fill(ref slot);
                case 3: return this.Columns.Fill(ref slot);
                case 4: return slot.Fill(this.FromClause);
                case 5: return this.IntoClause.Fill(ref slot);
                case 6: return this.WhereClause.Fill(ref slot);
                case 7: return this.Rpar.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 8; } }

        /// <summary>
        /// Hides the base Factory with one typed to this node and its Builder. The instance is
        /// created on first access.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<TSqlWaitForStatementReceive, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Base-class copy hook that changes only the parentheses. The nulls passed to Copy mean
        /// "keep the current member".
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TSqlWaitForStatement CopyWaitForStatement(bool? lpar, bool? rpar, ICopyTrackerTokenSource trackerTokenSource)
        {
            var newLpar = lpar;
            var newRpar = rpar;
            var newTrackerTokenSource = trackerTokenSource;
            return this.Copy(newLpar, null, null, null, null, null, newRpar, newTrackerTokenSource);
        }

        /// <summary>
        /// Null for an argument keeps the current member. For lpar and rpar, true inserts a fresh
        /// punctuator and false removes it. For example, Copy(lpar: false) yields the same
        /// statement without its opening parenthesis. The nullable Option parameters let a caller
        /// tell "keep" (null) apart from "clear" (Option.Empty). Receive cannot be replaced through
        /// Copy. The result is passed to TrackCopy with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlWaitForStatementReceive Copy(bool? lpar = null, Option<TSqlTopClause>? topClause = null, Sequence<SqlExpr, SqlComma> columns = null, SqlFromClause fromClause = null, Option<SqlInto>? intoClause = null, Option<SqlWhereClause>? whereClause = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = TSqlEmit.Instance.CreateWaitForStatementReceive(lpar != null ? lpar.Value ? Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty : this.Lpar, 
							      this.Receive, 
							      (topClause != null ? topClause.Value : this.TopClause), 
							      (columns != null ? columns : this.Columns), 
							      (fromClause != null ? fromClause : this.FromClause), 
							      (intoClause != null ? intoClause.Value : this.IntoClause), 
							      (whereClause != null ? whereClause.Value : this.WhereClause), 
							      rpar != null ? rpar.Value ? Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty : this.Rpar);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        /// <summary>
        /// Runs the context over every child in slot order, including Receive, and builds a new
        /// node from the results through TSqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateWaitForStatementReceive(ctx.Apply(this.Lpar),
							       ctx.Apply(this.Receive),
							       ctx.Apply(this.TopClause),
							       ctx.Apply(this.Columns),
							       ctx.Apply(this.FromClause),
							       ctx.Apply(this.IntoClause),
							       ctx.Apply(this.WhereClause),
							       ctx.Apply(this.Rpar));
        }

        /// <summary>
        /// Private factory behind the Factory property. It creates the two kinds of error node and
        /// wraps an existing node in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlWaitForStatementReceive, Builder>
        {
            protected override TSqlWaitForStatementReceive CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlWaitForStatementReceive(ref location);
            }

            protected override TSqlWaitForStatementReceive CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlWaitForStatementReceive(text);
            }

            public override Builder CreateBuilder(TSqlWaitForStatementReceive node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate through System.ComponentModel.Composition, so a
        /// composition container can find it by type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlWaitForStatementReceive>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly. Optional
            /// members serialize their own presence, while Receive and FromClause are written as
            /// plain nodes.
            /// </summary>
            protected override void WriteChildren(TSqlWaitForStatementReceive node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Lpar.Serialize(ctx);
                ctx.Write(node.Receive);
                node.TopClause.Serialize(ctx);
                SequenceExt.Serialize(node.Columns, ctx);
                ctx.Write(node.FromClause);
                node.IntoClause.Serialize(ctx);
                node.WhereClause.Serialize(ctx);
                node.Rpar.Serialize(ctx);
            }

            /// <summary>
            /// Reads back in the order WriteChildren used and calls the filler constructor.
            /// Required members read as null are therefore not rejected here.
            /// </summary>
            protected override TSqlWaitForStatementReceive CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TSqlWaitForStatementReceive(Option<SqlPunctuator>.Read(ctx), 
				       (TSqlKeyword)ctx.Read(), 
				       Option<TSqlTopClause>.Read(ctx), 
				       Sequence<SqlExpr, SqlComma>.Read(ctx), 
				       (SqlFromClause)ctx.Read(), 
				       Option<SqlInto>.Read(ctx), 
				       Option<SqlWhereClause>.Read(ctx), 
				       Option<SqlPunctuator>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node. Each node-valued member is a Member that can hold
        /// either a finished value or a child builder. A child builder's result takes precedence at
        /// build time.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlWaitForStatementReceive>
        {
            /// <summary>
            /// Null means no parenthesis was requested. When built from an origin, null passed to
            /// Copy keeps the origin's Lpar.
            /// </summary>
            bool? lpar;
            Member<TSqlTopClause> topClause;
            Sequence<SqlExpr, SqlComma> columns;
            /// <summary>
            /// Created lazily from columns by ColumnsBuilder. When present, its result replaces
            /// columns in BuildImpl.
            /// </summary>
            SequenceBuilder<SqlExpr, SqlComma> columnsBuilder;
            Member<SqlFromClause> fromClause;
            Member<SqlInto> intoClause;
            Member<SqlWhereClause> whereClause;
            bool? rpar;

            /// <summary>
            /// Seeds the builder from an existing node. Optional members are copied only when
            /// present, so absent ones stay unset.
            /// </summary>
            public Builder(TSqlWaitForStatementReceive origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Stores true only when the origin has an opening parenthesis. Otherwise lpar
                    // stays null.
                    if (origin.Lpar.HasValue) this.lpar = origin.Lpar.HasValue;
                    if (origin.TopClause.HasValue) this.topClause.Value = origin.TopClause.Value;
                    this.columns = origin.Columns;
                    this.fromClause.Value = origin.FromClause;
                    if (origin.IntoClause.HasValue) this.intoClause.Value = origin.IntoClause.Value;
                    if (origin.WhereClause.HasValue) this.whereClause.Value = origin.WhereClause.Value;
                    if (origin.Rpar.HasValue) this.rpar = origin.Rpar.HasValue;
                }
            }

            public override int TypeId { get { return TSqlConstants.WaitForStatementReceive; } }

            public bool? Lpar { get { return lpar; } set { lpar = value; SetModified(); } }

            public TSqlTopClause TopClause { get { return topClause.Value; } set { topClause.SetValue(value, this); } }
            public TBuilder GetTopClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlTopClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.topClause);
            }

            public void SetTopClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlTopClause
            {
                this.topClause.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlTopClause> GetTopClauseSlot()
            {
                return CreateMemberProxy(this, (_this) => ref _this.topClause);
            }

            /// <summary>
            /// The first access builds a sequence builder over the current columns and keeps it.
            /// Later edits go through that builder.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> ColumnsBuilder { get { return this.columnsBuilder != null ? this.columnsBuilder : this.columnsBuilder = this.CreateSequenceBuilder(this.columns); } }
            /// <summary>
            /// Dropping columnsBuilder makes a direct assignment win over any earlier builder
            /// edits.
            /// </summary>
            public Sequence<SqlExpr, SqlComma> Columns { get { return columns; } set { columns = value; SetModified(); columnsBuilder = null; } }

            /// <summary>
            /// Rejects null at assignment because FROM is required.
            /// </summary>
            public SqlFromClause FromClause { get { return fromClause.Value; } set { fromClause.SetValue(value != null ? value : throw new System.ArgumentNullException(nameof(value), $"{nameof(FromClause)} value can't be null."), this); } }
            public TBuilder GetFromClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlFromClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.fromClause);
            }

            /// <summary>
            /// Convenience overload that uses SqlFromClause.Factory for the child builder.
            /// </summary>
            public SqlFromClause.Builder GetFromClauseBuilder()
            {
                return GetFromClauseBuilder<SqlFromClause, SqlFromClause.Builder>(SqlFromClause.Factory);
            }

            public void SetFromClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFromClause
            {
                this.fromClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlFromClause> GetFromClauseSlot()
            {
                return CreateMemberProxy(this, (_this) => ref _this.fromClause);
            }

            public SqlInto IntoClause { get { return intoClause.Value; } set { intoClause.SetValue(value, this); } }
            public TBuilder GetIntoClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlInto where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.intoClause);
            }

            /// <summary>
            /// Convenience overload that uses SqlInto.Factory for the child builder.
            /// </summary>
            public SqlInto.Builder GetIntoClauseBuilder()
            {
                return GetIntoClauseBuilder<SqlInto, SqlInto.Builder>(SqlInto.Factory);
            }

            public void SetIntoClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInto
            {
                this.intoClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlInto> GetIntoClauseSlot()
            {
                return CreateMemberProxy(this, (_this) => ref _this.intoClause);
            }

            public SqlWhereClause WhereClause { get { return whereClause.Value; } set { whereClause.SetValue(value, this); } }
            public TBuilder GetWhereClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWhereClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.whereClause);
            }

            public void SetWhereClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWhereClause
            {
                this.whereClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlWhereClause> GetWhereClauseSlot()
            {
                return CreateMemberProxy(this, (_this) => ref _this.whereClause);
            }

            /// <summary>
            /// Behaves like Lpar. True requests a closing parenthesis, and null leaves it unset or,
            /// with an origin, keeps the origin's.
            /// </summary>
            public bool? Rpar { get { return rpar; } set { rpar = value; SetModified(); } }

            /// <summary>
            /// For each member, a child builder's Build result wins over the stored value. With an
            /// origin, the node is rebuilt through Copy with the copy tracker token, keeping the
            /// original's Receive. Otherwise the node is created fresh through TSqlEmit along with
            /// the builder's comments.
            /// </summary>
            protected override TSqlWaitForStatementReceive BuildImpl()
            {
                if (base.Origin != null) return base.Origin.Copy(lpar, (topClause.Builder?.Build() ?? topClause.Value), (this.columnsBuilder?.Build() ?? this.columns), (fromClause.Builder?.Build() ?? fromClause.Value), (intoClause.Builder?.Build() ?? intoClause.Value), (whereClause.Builder?.Build() ?? whereClause.Value), rpar, this.CopyTrackerToken);

                try
                {
                    return TSqlEmit.Instance.WaitForStatementReceive(lpar, (topClause.Builder?.Build() ?? topClause.Value), (this.columnsBuilder?.Build() ?? this.columns), (fromClause.Builder?.Build() ?? fromClause.Value), (intoClause.Builder?.Build() ?? intoClause.Value), (whereClause.Builder?.Build() ?? whereClause.Value), rpar, this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // Turns a null-argument failure from TSqlEmit into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
        }
        }
    }
}
