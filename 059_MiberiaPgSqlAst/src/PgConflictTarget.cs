/*
 * Defines an immutable syntax-tree node for a PostgreSQL conflict target, which holds three
 * optional children: an index expression, a where clause and an on-constraint clause. Constructors
 * either take the children, with or without location info, or build error nodes from a location or
 * from text. Generic traversal reaches the children through GetSlot and SlotCount in the fixed
 * order 0, 1, 2, and the nested Serializer writes and reads them in that same order. The mutable
 * Builder is seeded from an existing node or starts empty, takes a value or a nested builder for
 * each child, and then either copies its origin or emits a fresh node through PgEmit. Copy and
 * Replace always return new nodes built by PgEmit and never change this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Pg.Sql.Ast
{
    public class PgConflictTarget : PgCompound
    {
        /// <summary>
        /// Passes 0 as the filler argument, which selects the protected overload that sets the
        /// children without any location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgConflictTarget(Option<PgIndexExpressionName> indexExpr, Option<Miberia.AnsiSql.AST.SqlWhereClause> @where, Option<PgOnConstraintClause> onConstraintClause) : this(indexExpr, @where, onConstraintClause, 0) { }

        /// <summary>
        /// Moves the ref location argument to the front so the call reaches the location-aware
        /// protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgConflictTarget(Option<PgIndexExpressionName> indexExpr, Option<Miberia.AnsiSql.AST.SqlWhereClause> @where, Option<PgOnConstraintClause> onConstraintClause, ref LocationInfo locationInfo) : this(ref locationInfo, indexExpr, @where, onConstraintClause) { }

        /// <summary>
        /// The int __filler parameter is never read in the body; it only gives this overload a
        /// signature distinct from the public internal one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgConflictTarget(Option<PgIndexExpressionName> indexExpr, Option<Miberia.AnsiSql.AST.SqlWhereClause> @where, Option<PgOnConstraintClause> onConstraintClause, int __filler)
            : base(0)
        {
            this.IndexExpr = indexExpr;
            this.Where = @where;
            this.OnConstraintClause = onConstraintClause;
        } // constructor

        [ExcludeFromCodeCoverage]
        protected PgConflictTarget(ref LocationInfo locationInfo, Option<PgIndexExpressionName> indexExpr, Option<Miberia.AnsiSql.AST.SqlWhereClause> @where, Option<PgOnConstraintClause> onConstraintClause)
            : base(ref locationInfo, false)
        {
            this.IndexExpr = indexExpr;
            this.Where = @where;
            this.OnConstraintClause = onConstraintClause;
        } // constructor

        [ExcludeFromCodeCoverage]
        protected PgConflictTarget(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        } // constructor

        [ExcludeFromCodeCoverage]
        protected internal PgConflictTarget(Sequence<PlainAtom> text)
            : base(text)
        {
        } // constructor

        /// <summary>
        /// Passes true as the error flag, so this overload always builds an error node with no
        /// children set; NodeFactory uses it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgConflictTarget(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        } // constructor

        [ExcludeFromCodeCoverage]
        protected PgConflictTarget(PlainAtom node)
            : base(node)
        {
        } // constructor

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PgConstants.ConflictTarget; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The index order here (IndexExpr, Where, OnConstraintClause) matches SlotCount and
            // the serializer order, so the same position refers to the same child everywhere.
            switch (index)
            {
                case 0:
                    return this.IndexExpr.Fill(ref slot);
                case 1:
                    return this.Where.Fill(ref slot);
                case 2:
                    return this.OnConstraintClause.Fill(ref slot);
                default:
                    // Any index outside 0..2 throws, so callers must stay below SlotCount.
                    throw new ArgumentException("Index out of bounds");
            }
        } // method GetSlot

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases in GetSlot; a larger value would make traversal hit
            // the throwing default branch.
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgConflictTarget, Builder>
        {
            /// <summary>
            /// Both overrides build error nodes, one from a location and one from raw text, using
            /// the matching constructors.
            /// </summary>
            protected override PgConflictTarget CreateErrorNode(ref LocationInfo location)
            {
                return new PgConflictTarget(ref location);
            }
            protected override PgConflictTarget CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgConflictTarget(text);
            }

            /// <summary>
            /// The new builder starts with the given node as its origin, so BuildImpl will produce
            /// a copy of it.
            /// </summary>
            public override Builder CreateBuilder(PgConflictTarget node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgConflictTarget>
        {
            /// <summary>
            /// Returns the fixed constant uniqueKey, declared further down the class.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the three children in slot order; CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(PgConflictTarget node, SerializerContext ctx)
            {
                node.IndexExpr.Serialize(ctx);
                node.Where.Serialize(ctx);
                node.OnConstraintClause.Serialize(ctx);
            }

            protected override PgConflictTarget CreateObject(SerializerContext ctx)
            {
                // Reads in the same order WriteChildren wrote; swapping two reads would assign
                // data to the wrong child.
                Option<PgIndexExpressionName> indexExpr = Option<PgIndexExpressionName>.Read(ctx);
                Option<Miberia.AnsiSql.AST.SqlWhereClause> @where = Option<Miberia.AnsiSql.AST.SqlWhereClause>.Read(ctx);
                Option<PgOnConstraintClause> onConstraintClause = Option<PgOnConstraintClause>.Read(ctx);
                // Uses the filler constructor, so a node read back by this serializer gets no
                // location info from this code.
                return new PgConflictTarget(indexExpr, @where, onConstraintClause, 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgConflictTarget>
        {
            /// <summary>
            /// Each Member can hold a plain value or a nested builder; BuildImpl prefers the
            /// builder when one is set.
            /// </summary>
            Member<PgIndexExpressionName> indexExpr;
            Member<Miberia.AnsiSql.AST.SqlWhereClause> @where;
            Member<PgOnConstraintClause> onConstraintClause;

            public Builder(PgConflictTarget origin = null)
                : base(origin)
            {
                // A null origin leaves all three members at their defaults. Otherwise only the
                // children present in the origin are copied, and absent ones stay unset.
                if (origin is not null)
                {
                    if (origin.IndexExpr.HasValue)
                        this.indexExpr.Value = origin.IndexExpr.Value;
                    if (origin.Where.HasValue)
                        this.@where.Value = origin.Where.Value;
                    if (origin.OnConstraintClause.HasValue)
                        this.onConstraintClause.Value = origin.OnConstraintClause.Value;
                }
            }

            public override int TypeId
            {
                get { return PgConstants.ConflictTarget; }
            }

            public PgIndexExpressionName IndexExpr
            {
                get { return this.indexExpr.Value; }
                set { this.indexExpr.SetValue(value, this); }
            }
            public TBuilder GetIndexExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgIndexExpressionName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the field by reference, so the shared helper can store the builder it
                // gets or creates directly in this member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PgIndexExpressionName, TNode, TBuilder>(factory, ref this.indexExpr);
            }
            public void SetIndexExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PgIndexExpressionName
            {
                this.indexExpr.SetBuilder(builder, this);
            }
            public MemberProxy<PgIndexExpressionName> GetIndexExprSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's own
                // indexExpr field instead of a copy.
                return CreateMemberProxy<Builder, PgIndexExpressionName>(this, member => ref member.indexExpr);
            }

            public Miberia.AnsiSql.AST.SqlWhereClause Where
            {
                get { return this.@where.Value; }
                set { this.@where.SetValue(value, this); }
            }
            public TBuilder GetWhereBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlWhereClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same pattern as GetIndexExprBuilder, applied to the where member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlWhereClause, TNode, TBuilder>(factory, ref this.@where);
            }
            public void SetWhereBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlWhereClause
            {
                this.@where.SetBuilder(builder, this);
            }
            public MemberProxy<Miberia.AnsiSql.AST.SqlWhereClause> GetWhereSlot()
            {
                // Gives the proxy direct ref access to the where field of this builder.
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlWhereClause>(this, member => ref member.@where);
            }

            public PgOnConstraintClause OnConstraintClause
            {
                get { return this.onConstraintClause.Value; }
                set { this.onConstraintClause.SetValue(value, this); }
            }
            public TBuilder GetOnConstraintClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PgOnConstraintClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same pattern as the other getters, applied to the on-constraint member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PgOnConstraintClause, TNode, TBuilder>(factory, ref this.onConstraintClause);
            }
            public void SetOnConstraintClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PgOnConstraintClause
            {
                this.onConstraintClause.SetBuilder(builder, this);
            }
            public MemberProxy<PgOnConstraintClause> GetOnConstraintClauseSlot()
            {
                // Gives the proxy direct ref access to the onConstraintClause field of this
                // builder.
                return CreateMemberProxy<Builder, PgOnConstraintClause>(this, member => ref member.onConstraintClause);
            }

            /// <summary>
            /// For each child, a nested builder's Build result wins over the stored value, because
            /// the value is used only when Builder is null. Example: if the origin had where W and
            /// a where builder now yields W2, the result holds W2. With an origin, each child is
            /// wrapped by Option.New and passed to Copy together with CopyTrackerToken, so the new
            /// node is tracked as a copy.
            /// </summary>
            protected override PgConflictTarget BuildImpl()
            {
                if (Origin is not null)
                    return Origin.Copy(
                        Zenletia.Common.AST.Option.New(indexExpr.Builder?.Build() ?? indexExpr.Value),
                        Zenletia.Common.AST.Option.New(@where.Builder?.Build() ?? @where.Value),
                        Zenletia.Common.AST.Option.New(onConstraintClause.Builder?.Build() ?? onConstraintClause.Value),
                        CopyTrackerToken);
                // Without an origin, a fresh node is emitted from the raw child values.
                try
                {
                    return PgEmit.Instance.ConflictTarget(
                        indexExpr.Builder?.Build() ?? indexExpr.Value,
                        @where.Builder?.Build() ?? @where.Value,
                        onConstraintClause.Builder?.Build() ?? onConstraintClause.Value);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from the emit call is converted by
                    // GetMissingMemberException and rethrown, so a missing member reaches the
                    // caller as that exception instead.
                    throw GetMissingMemberException(e);
                }
            }
        } // class Builder

        public const string NodeName="ConflictTarget";
        /// <summary>
        /// Created on first access to the Factory property and then reused.
        /// </summary>
        static NodeFactory factory;
        const long uniqueKey = 639276723732030435L;

        /// <summary>
        /// Each child is an Option, so a node can lack any of the three; GetSlot, the serializer
        /// and the Builder all check or carry that absence.
        /// </summary>
        public readonly Option<PgIndexExpressionName> IndexExpr;
        public readonly Option<Miberia.AnsiSql.AST.SqlWhereClause> Where;
        public readonly Option<PgOnConstraintClause> OnConstraintClause;

        [ExcludeFromCodeCoverage]
        public static Factory<PgConflictTarget,Builder> Factory
        {
            // Creates the NodeFactory on first access and returns the same instance on later
            // calls.
            get {return factory ??(factory=new NodeFactory()); }
        } //Factory property.

        [ExcludeFromCodeCoverage]
        public PgConflictTarget Copy(Option<PgIndexExpressionName>? indexExpr = default, Option<Miberia.AnsiSql.AST.SqlWhereClause>? @where = default, Option<PgOnConstraintClause>? onConstraintClause = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A parameter left at default keeps this node's current child, while a supplied Option
            // replaces that child; the original node is not modified.
            var newNode = PgEmit.Instance.CreateConflictTarget(indexExpr.HasValue ? indexExpr.Value : IndexExpr, @where.HasValue ? @where.Value : Where, onConstraintClause.HasValue ? onConstraintClause.Value : OnConstraintClause);
            // Hands the new node and the optional token source to TrackCopy before the copy is
            // returned.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs the replacer context over each child in slot order and builds a new node from
            // the results.
            return PgEmit.Instance.CreateConflictTarget(ctx.Apply(IndexExpr), ctx.Apply(Where), ctx.Apply(OnConstraintClause));
        }
    } // class PgConflictTarget
} // namespace Miberia.Pg.Sql.Ast
