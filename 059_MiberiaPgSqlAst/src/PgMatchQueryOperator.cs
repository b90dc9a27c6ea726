using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	/// <summary>
	/// MatchQueryOperator AST node
	/// </summary>
	public class PgMatchQueryOperator : PgBinaryOperatorBase
	{
        /// <summary>
        /// Name used to identify this node kind; kept apart from the type id returned by AstType
        /// and from the serializer key.
        /// </summary>
        public const string NodeName = "MatchQueryOperator";
        /// <summary>
        /// Serializer key for this node kind. It must stay unique among exported serializers and
        /// must not change, or data serialized earlier can no longer be matched to this type when
        /// read back.
        /// </summary>
        private const long uniqueKey = 639276723731959656L;
        #region Public properties
        /// <summary>
        /// Gets the operator matchquery
        /// </summary>
        public PgOperator MatchQuery
        {
            // The operator token is kept by the base class. This property only exposes it under a
            // name specific to this node.
            get { return this.Operator; }
        }
        #endregion // Public properties

        #region Protected properties

        /// <summary>
        /// Get the operand precedence
        /// </summary>
        protected override Precedence Precedence => Precedence.RelationalAndTypeTesting;

        #endregion // Protected properties

        #region ASTNode overrides

        /// <summary>
        /// Creates a new MatchQueryOperator
        /// </summary>
        /// <param name="left">NULL</param>
        /// <param name="operator">NULL</param>
        /// <param name="right">NULL</param>
         [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1031", Justification = "Generated code")]
        internal PgMatchQueryOperator(SqlExpr left, PgOperator @operator, SqlExpr right)
            : this(MemberValidation(left, @operator, right) ? left: null, @operator, right, 0)
        {
        }

        /// <summary>
        /// Checks compound node's members are not null
        /// </summary>
        private static bool MemberValidation(SqlExpr left, PgOperator @operator, SqlExpr right)
        {
            // Members are checked in slot order (Left, Operator, Right), so when several are null
            // the exception names the first one in that order.
            string oldMember = left == null  ? "Left"
                 :  @operator == null  ? "Operator"
                 :  right == null  ? "Right" : null;
            // Throws instead of returning false, so a node with a missing member is never built
            // through the validating constructors. The true result exists only so the call can sit
            // inside a constructor initializer.
            if (oldMember != null)
                throw new ArgumentNullException(oldMember, "PgMatchQueryOperator must not contain null members.");
            return true;
        }

        /// <summary>
        /// Creates a new PgMatchQueryOperator
        /// </summary>
        /// <param name="left">NULL</param>
        /// <param name="operator">NULL</param>
        /// <param name="right">NULL</param>
        protected PgMatchQueryOperator(SqlExpr left, PgOperator @operator, SqlExpr right, int __filler)
            : base(left, @operator, right, 0)
        {
        }

        /// <summary>
        /// Creates a new MatchQueryOperator
        /// </summary>
        /// <param name="left">NULL</param>
        /// <param name="operator">NULL</param>
        /// <param name="right">NULL</param>
        /// <param name="locationInfo">Ast node location information</param>
         [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1031", Justification = "Generated code")]
        internal PgMatchQueryOperator(SqlExpr left, PgOperator @operator, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
        {
        }

        /// <summary>
        /// Creates a new MatchQueryOperator
        /// </summary>
        /// <param name="left">NULL</param>
        /// <param name="operator">NULL</param>
        /// <param name="right">NULL</param>
        /// <param name="locationInfo">Node location information</param>
        protected PgMatchQueryOperator(ref LocationInfo locationInfo, SqlExpr left, PgOperator @operator, SqlExpr right)
            : base(ref locationInfo, left, @operator, right)
        {
        }

        /// <summary>
        /// Creates a new MatchQueryOperator
        /// </summary>
        /// <param name="locationInfo">Ast node location information</param>
        /// <param name="isError">Indicates whether this is a missing compound or a compound with errors</param>
        protected PgMatchQueryOperator(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates a new MatchQueryOperator
        /// </summary>
        /// <param name="text">Unparsed text</param>
        protected internal PgMatchQueryOperator(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Creates a new MatchQueryOperator
        /// </summary>
        /// <param name="locationInfo">Node location information</param>
        protected internal PgMatchQueryOperator(ref LocationInfo locationInfo)
            : this(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Creates a new MatchQueryOperator
        /// </summary>
        /// <param name="node">Plain node to reuse</param>
        protected PgMatchQueryOperator(PlainAtom node)
            : base(node)
        {}

        /// <summary>
        /// Gets the type id
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "CA2000", Justification = "Generated code")]
        protected override int AstType => PgConstants.MatchQueryOperator;

        /// <summary>
        /// Gets the given node's child at the given index
        /// </summary>
        /// <param name="index">Zero based child's slot index</param>
        /// <param name="slot">Output slot. If this method returns an ICompound slot it must be initialized with base._Slot method</param>
        /// <returns>Number of slots filled by this member, this is: 1 for ICommand, Atom and List{ICommand} and n for compounds, where n is the number of compound children</returns>
        /// <remarks>
        /// This method must be implemented by all compound node's subclasses. Each AST node should expose the node's children exposed by the grammar,
        /// they should be ordered in the order they apear in the grammar.
        /// </remarks>
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order must match the grammar order and the serializer order: 0 Left, 1
            // Operator, 2 Right. It also has to agree with SlotCount, which is 3.
            switch(index)
            {
            case 0: return slot.Fill(Left);
            case 1: return slot.Fill(this.Operator);
            case 2: return slot.Fill(Right);
            // Any index outside 0..2 is a caller error and is reported with an exception.
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets the number of children of this node
        /// </summary>
        protected override int SlotCount => 3;
		#endregion // ASTNode's overrides

        #region Factory
        /// <summary>
        /// Gets the node factory
        /// </summary>
        public static Factory<PgMatchQueryOperator, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Created lazily by the Factory getter without locking. Concurrent first access can create
        /// more than one NodeFactory, and the last assignment wins.
        /// </summary>
        private static NodeFactory factory;
        // CA1502: algorithmic complexity is irrelevant for generated code.
        // CA1506: MatchQueryOperator is a large, cohesive factory class (CreateErrorNode overloads, GetSlot dispatcher,
        // Builder, Serializer) — one per node, not per file. CA1506 counts unique types in the file, so the only option
        // would be one huge file per node; instead, scope the suppression to this nested NodeFactory class only.
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
        private class NodeFactory : Factory<PgMatchQueryOperator, Builder>
        {
            /// <summary>
            /// Creates an erroneous node
            /// </summary>
            /// <param name="location">Node location</param>
            protected override PgMatchQueryOperator CreateErrorNode(ref LocationInfo location)
            {
                // Location-only error nodes go through the constructor that passes isError = true.
                return new PgMatchQueryOperator(ref location);
            }

            /// <summary>
            /// Creates an erroneous node
            /// </summary>
            /// <param name="text">Node's unparsed text</param>
            protected override PgMatchQueryOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Keeps the unparsed source text so the erroneous span can still be reproduced.
                return new PgMatchQueryOperator(text);
            }

            /// <summary>
            /// Create a new builder to modify or create a new PgMatchQueryOperator
            /// </summary>
            /// <param name="node">NULL or node to use as origin</param>
            public override Builder CreateBuilder(PgMatchQueryOperator node)
            {
                // A null node gives an empty builder. A non-null node becomes the builder's
                // origin, and its operands are preloaded.
                return new Builder(node);
            }
        }
        #endregion // Factory

        #region Copyable
        #region ICopyable<> implementation

		/// <summary>
        /// Create a copy of this node
        /// </summary>
        /// <param name="left">Copy of <see cref="PgMatchQueryOperator.Left"/></param>
        /// <param name="right">Copy of <see cref="PgMatchQueryOperator.Right"/></param>
        protected override PgBinaryOperatorBase CopyBinaryOperatorBase(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) { return Copy(left, right, trackerTokenSource); }

        /// <summary>
        /// Create a copy of this node
        /// </summary>
        /// <param name="left">Copy of <see cref="PgMatchQueryOperator.Left"/></param>
        /// <param name="right">Copy of <see cref="PgMatchQueryOperator.Right"/></param>
         [System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "CA2000", Justification = "Generated code")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1062", Justification = "Generated code")]
        public PgMatchQueryOperator Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps this node's current operand, so Copy() with no arguments
            // duplicates both sides. The operator token is always reused.
            var result = PgEmit.Instance.CreateMatchQueryOperator(left ?? Left, this.Operator, right ?? Right);
            // Records the link between the original node and the copy on the given token source,
            // after the new node is created.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

		/// <summary>
        /// Replace the node's children with a new version
        /// </summary>
        /// <param name="ctx">Context contains the transformations needed</param>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, Replace sends the operator through the context as well, so a rewrite
            // can change the operator token.
            return PgEmit.Instance.CreateMatchQueryOperator(ctx.Apply(Left), ctx.Apply(this.Operator), ctx.Apply(Right));
        }

		#endregion ICopyable<> implementation

        #endregion // Copyable

        #region Serializer
        /// <summary>
        /// Serializer for <see cref="PgMatchQueryOperator"/>
        /// </summary>
         [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1034", Justification = "generated code")]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgMatchQueryOperator>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Gets the node's children
            /// </summary>
            protected override void WriteChildren(PgMatchQueryOperator node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The write order here must mirror the read order in CreateObject: Left, Operator,
                // Right.
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            /// <summary>
            /// Reads the node's children and creates the node
            /// </summary>
            protected override PgMatchQueryOperator CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads children in the same order they were written. The filler constructor skips
                // MemberValidation, so null children read from the stream are not rejected here.
                return new PgMatchQueryOperator((SqlExpr)ctx.Read(), (PgOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
        #endregion // Serializer

        #region Builder
        /// <summary>
        /// MatchQueryOperator builder class
        /// </summary>
        public new class Builder : CompoundBuilder<PgMatchQueryOperator>
        {
            /// <summary>
            /// Only the operands are builder members. The operator comes from the origin node or
            /// from the PgEmit factory method.
            /// </summary>
            private Member<SqlExpr> left;
            private Member<SqlExpr> right;

            /// <summary>
            /// Constructor for MatchQueryOperatorBuilder
            /// </summary>
            /// <param name="origin">Node used to initialize the builder</param>
            public Builder(PgMatchQueryOperator origin = null)
                : base(origin)
            {
                // A builder with no origin starts with empty members; BuildImpl then reports which
                // one is missing.
                if ((origin) != null)
                {
                    this.left.Value = origin.Left;
                    this.right.Value = origin.Right;

                }
            }

            /// <summary>
            /// Gets the id of the node to build
            /// </summary>
            public override int TypeId => PgConstants.MatchQueryOperator;

            /// <summary>
            /// Gets or sets matchquery's Left
            /// </summary>
            /// <exception cref="System.ArgumentNullException">trying to set a null value to Left</exception>
            public SqlExpr Left
            {
                get { return left.Value; }
                // The setter rejects null at once. A member that has never been set is only
                // detected when Build runs.
                set { left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this); }
            }

            /// <summary>
            /// Gets an <see cref="IBuilder"/> for <paramref name="left"/>
            /// </summary>
            /// <param name="factory"><see cref="IBuilderFactory{TNode, TBuilder}"/>to build new objects for <paramref name="left"/></param>
            ///  <typeparam name="TNode"><paramref name="left"/> type</typeparam>
            ///  <typeparam name="TBuilder"><see cref="IAstBuilder{TNode}"/> for <paramref name="left"/></typeparam>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.left);
            }

            /// <summary>
            /// Set the <see cref="IAstBuilder{TNode}"/> of the <see cref="PgMatchQueryOperator.Builder.Left" />
            /// </summary>
            /// <param name="builder">New <see cref="IAstBuilder{TNode}"/> of the left</param>
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
                 where TNode : SqlExpr
            {
               this.left.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member proxy to access member <see cref="PgMatchQueryOperator.Builder.Left" />
            /// </summary>
             [System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "CA2000", Justification = "Generated code")]
            public MemberProxy<SqlExpr> GetLeftSlot() { return CreateMemberProxy(this, new MemberAccessor<SqlExpr, PgMatchQueryOperator.Builder>(builder => ref builder.left)); }
            /// <summary>
            /// Gets or sets matchquery's Right
            /// </summary>
            /// <exception cref="System.ArgumentNullException">trying to set a null value to Right</exception>
            public SqlExpr Right
            {
                get { return right.Value; }
                set { right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this); }
            }

            /// <summary>
            /// Gets an <see cref="IBuilder"/> for <paramref name="right"/>
            /// </summary>
            /// <param name="factory"><see cref="IBuilderFactory{TNode, TBuilder}"/>to build new objects for <paramref name="right"/></param>
            ///  <typeparam name="TNode"><paramref name="right"/> type</typeparam>
            ///  <typeparam name="TBuilder"><see cref="IAstBuilder{TNode}"/> for <paramref name="right"/></typeparam>
            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.right);
            }

            /// <summary>
            /// Set the <see cref="IAstBuilder{TNode}"/> of the <see cref="PgMatchQueryOperator.Builder.Right" />
            /// </summary>
            /// <param name="builder">New <see cref="IAstBuilder{TNode}"/> of the right</param>
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
                 where TNode : SqlExpr
            {
               this.right.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member proxy to access member <see cref="PgMatchQueryOperator.Builder.Right" />
            /// </summary>
             [System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "CA2000", Justification = "Generated code")]
            public MemberProxy<SqlExpr> GetRightSlot() { return CreateMemberProxy(this, new MemberAccessor<SqlExpr, PgMatchQueryOperator.Builder>(builder => ref builder.right)); }
            /// <summary>
            /// Build a new instance of MatchQueryOperator
            /// </summary>
            /// <returns>New instance of MatchQueryOperator</returns>
             [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1031", Justification = "Generated code")]
             [System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "CA2000", Justification = "Generated code")]
            protected override PgMatchQueryOperator BuildImpl()
            {
                // With an origin, the build is a copy that keeps the origin's operator and
                // registers the copy through CopyTrackerToken.
                if ((Origin) != null)
                    return Origin.Copy(left.GetValue(), right.GetValue(), this.CopyTrackerToken);
                try
                {
                    // Without an origin, the operator comes from PgEmit, and any comments attached
                    // to the builder are passed along.
                    return PgEmit.Instance.MatchQueryOperator(left.GetValue(), right.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null-member failure from node creation is turned into the builder's own
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        #endregion // Builder
    }
}
