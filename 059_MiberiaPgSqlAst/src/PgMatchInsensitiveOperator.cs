using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	/// <summary>
	/// MatchInsensitiveOperator AST node
	/// </summary>
	public class PgMatchInsensitiveOperator : PgBinaryOperatorBase
	{
        /// <summary>
        /// Name used to identify this node kind; kept apart from the type id returned by AstType
        /// and from the serializer key.
        /// </summary>
        public const string NodeName = "MatchInsensitiveOperator";
        /// <summary>
        /// Serializer key for this node kind. It must stay unique among exported serializers and
        /// must not change, or data serialized earlier can no longer be matched to this type when
        /// read back.
        /// </summary>
        private const long uniqueKey = 639276723731957648L;
        #region Public properties
        /// <summary>
        /// Gets the operator matchinsensitive
        /// </summary>
        public PgOperator MatchInsensitive
        {
            // The operator token is kept by the base class. This property only exposes it under a
            // name specific to this node and adds no state of its own.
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
        /// Creates a new MatchInsensitiveOperator
        /// </summary>
        /// <param name="left">NULL</param>
        /// <param name="operator">NULL</param>
        /// <param name="right">NULL</param>
         [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1031", Justification = "Generated code")]
        internal PgMatchInsensitiveOperator(SqlExpr left, PgOperator @operator, SqlExpr right)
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
                throw new ArgumentNullException(oldMember, "PgMatchInsensitiveOperator must not contain null members.");
            // Always true when reached; the caller's conditional expression never picks its null
            // branch.
            return true;
        }

        /// <summary>
        /// Creates a new PgMatchInsensitiveOperator
        /// </summary>
        /// <param name="left">NULL</param>
        /// <param name="operator">NULL</param>
        /// <param name="right">NULL</param>
        protected PgMatchInsensitiveOperator(SqlExpr left, PgOperator @operator, SqlExpr right, int __filler)
            : base(left, @operator, right, 0)
        {
        }

        /// <summary>
        /// Creates a new MatchInsensitiveOperator
        /// </summary>
        /// <param name="left">NULL</param>
        /// <param name="operator">NULL</param>
        /// <param name="right">NULL</param>
        /// <param name="locationInfo">Ast node location information</param>
         [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1031", Justification = "Generated code")]
        internal PgMatchInsensitiveOperator(SqlExpr left, PgOperator @operator, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
        {
        }

        /// <summary>
        /// Creates a new MatchInsensitiveOperator
        /// </summary>
        /// <param name="left">NULL</param>
        /// <param name="operator">NULL</param>
        /// <param name="right">NULL</param>
        /// <param name="locationInfo">Node location information</param>
        protected PgMatchInsensitiveOperator(ref LocationInfo locationInfo, SqlExpr left, PgOperator @operator, SqlExpr right)
            : base(ref locationInfo, left, @operator, right)
        {
        }

        /// <summary>
        /// Creates a new MatchInsensitiveOperator
        /// </summary>
        /// <param name="locationInfo">Ast node location information</param>
        /// <param name="isError">Indicates whether this is a missing compound or a compound with errors</param>
        protected PgMatchInsensitiveOperator(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates a new MatchInsensitiveOperator
        /// </summary>
        /// <param name="text">Unparsed text</param>
        protected internal PgMatchInsensitiveOperator(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Creates a new MatchInsensitiveOperator
        /// </summary>
        /// <param name="locationInfo">Node location information</param>
        protected internal PgMatchInsensitiveOperator(ref LocationInfo locationInfo)
            : this(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Creates a new MatchInsensitiveOperator
        /// </summary>
        /// <param name="node">Plain node to reuse</param>
        protected PgMatchInsensitiveOperator(PlainAtom node)
            : base(node)
        {}

        /// <summary>
        /// Gets the type id
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "CA2000", Justification = "Generated code")]
        protected override int AstType => PgConstants.MatchInsensitiveOperator;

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
            // Slot order must match the grammar order and the order used by the serializer: 0
            // Left, 1 Operator, 2 Right. It also has to agree with SlotCount, which is 3.
            switch(index)
            {
            // Left is filled from the base class's view of the left operand. Error nodes built
            // from a location or from unparsed text may have no operands.
            case 0: return slot.Fill(Left);
            case 1: return slot.Fill(this.Operator);
            case 2: return slot.Fill(Right);
            // Any index outside 0..2 is a caller error and is reported with an exception rather
            // than an empty slot.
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
        public static Factory<PgMatchInsensitiveOperator, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Created lazily by the Factory getter without locking. Concurrent first access can create
        /// more than one NodeFactory, and the last assignment wins.
        /// </summary>
        private static NodeFactory factory;
        // CA1502: algorithmic complexity is irrelevant for generated code.
        // CA1506: MatchInsensitiveOperator is a large, cohesive factory class (CreateErrorNode overloads, GetSlot dispatcher,
        // Builder, Serializer) — one per node, not per file. CA1506 counts unique types in the file, so the only option
        // would be one huge file per node; instead, scope the suppression to this nested NodeFactory class only.
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
        private class NodeFactory : Factory<PgMatchInsensitiveOperator, Builder>
        {
            /// <summary>
            /// Creates an erroneous node
            /// </summary>
            /// <param name="location">Node location</param>
            protected override PgMatchInsensitiveOperator CreateErrorNode(ref LocationInfo location)
            {
                // Location-only error nodes go through the constructor that passes isError = true.
                return new PgMatchInsensitiveOperator(ref location);
            }

            /// <summary>
            /// Creates an erroneous node
            /// </summary>
            /// <param name="text">Node's unparsed text</param>
            protected override PgMatchInsensitiveOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Keeps the unparsed source text so the erroneous span can still be reproduced.
                return new PgMatchInsensitiveOperator(text);
            }

            /// <summary>
            /// Create a new builder to modify or create a new PgMatchInsensitiveOperator
            /// </summary>
            /// <param name="node">NULL or node to use as origin</param>
            public override Builder CreateBuilder(PgMatchInsensitiveOperator node)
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
        /// <param name="left">Copy of <see cref="PgMatchInsensitiveOperator.Left"/></param>
        /// <param name="right">Copy of <see cref="PgMatchInsensitiveOperator.Right"/></param>
        protected override PgBinaryOperatorBase CopyBinaryOperatorBase(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) { return Copy(left, right, trackerTokenSource); }

        /// <summary>
        /// Create a copy of this node
        /// </summary>
        /// <param name="left">Copy of <see cref="PgMatchInsensitiveOperator.Left"/></param>
        /// <param name="right">Copy of <see cref="PgMatchInsensitiveOperator.Right"/></param>
         [System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "CA2000", Justification = "Generated code")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1062", Justification = "Generated code")]
        public PgMatchInsensitiveOperator Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps this node's current operand, so Copy() with no arguments
            // duplicates both sides. The operator token is always reused, because a caller cannot
            // replace it through Copy.
            var result = PgEmit.Instance.CreateMatchInsensitiveOperator(left ?? Left, this.Operator, right ?? Right);
            // Records the link between the original node and the copy on the given token source.
            // This runs only after the new node exists.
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
            return PgEmit.Instance.CreateMatchInsensitiveOperator(ctx.Apply(Left), ctx.Apply(this.Operator), ctx.Apply(Right));
        }

		#endregion ICopyable<> implementation

        #endregion // Copyable

        #region Serializer
        /// <summary>
        /// Serializer for <see cref="PgMatchInsensitiveOperator"/>
        /// </summary>
         [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1034", Justification = "generated code")]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgMatchInsensitiveOperator>
        {
            /// <summary>
            /// Returns the class constant, so the key written on save and the key looked up on load
            /// come from the same place.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Gets the node's children
            /// </summary>
            protected override void WriteChildren(PgMatchInsensitiveOperator node, Zenletia.Common.Serialization.SerializerContext ctx)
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
            protected override PgMatchInsensitiveOperator CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads children in the same order they were written. The filler constructor skips
                // MemberValidation, so null children read from the stream are not rejected here.
                return new PgMatchInsensitiveOperator((SqlExpr)ctx.Read(), (PgOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
        #endregion // Serializer

        #region Builder
        /// <summary>
        /// MatchInsensitiveOperator builder class
        /// </summary>
        public new class Builder : CompoundBuilder<PgMatchInsensitiveOperator>
        {
            /// <summary>
            /// Only the operands are builder members. The operator is not editable through the
            /// builder and comes from the origin node or from the PgEmit factory method.
            /// </summary>
            private Member<SqlExpr> left;
            private Member<SqlExpr> right;

            /// <summary>
            /// Constructor for MatchInsensitiveOperatorBuilder
            /// </summary>
            /// <param name="origin">Node used to initialize the builder</param>
            public Builder(PgMatchInsensitiveOperator origin = null)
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
            public override int TypeId => PgConstants.MatchInsensitiveOperator;

            /// <summary>
            /// Gets or sets matchinsensitive's Left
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
                // Returns a nested builder for the left operand, kept in the same member storage
                // as Left.
                return GetBuilder(factory, ref this.left);
            }

            /// <summary>
            /// Set the <see cref="IAstBuilder{TNode}"/> of the <see cref="PgMatchInsensitiveOperator.Builder.Left" />
            /// </summary>
            /// <param name="builder">New <see cref="IAstBuilder{TNode}"/> of the left</param>
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
                 where TNode : SqlExpr
            {
               this.left.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member proxy to access member <see cref="PgMatchInsensitiveOperator.Builder.Left" />
            /// </summary>
             [System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "CA2000", Justification = "Generated code")]
            public MemberProxy<SqlExpr> GetLeftSlot() { return CreateMemberProxy(this, new MemberAccessor<SqlExpr, PgMatchInsensitiveOperator.Builder>(builder => ref builder.left)); }
            /// <summary>
            /// Gets or sets matchinsensitive's Right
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
            /// Set the <see cref="IAstBuilder{TNode}"/> of the <see cref="PgMatchInsensitiveOperator.Builder.Right" />
            /// </summary>
            /// <param name="builder">New <see cref="IAstBuilder{TNode}"/> of the right</param>
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
                 where TNode : SqlExpr
            {
               this.right.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member proxy to access member <see cref="PgMatchInsensitiveOperator.Builder.Right" />
            /// </summary>
             [System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "CA2000", Justification = "Generated code")]
            public MemberProxy<SqlExpr> GetRightSlot() { return CreateMemberProxy(this, new MemberAccessor<SqlExpr, PgMatchInsensitiveOperator.Builder>(builder => ref builder.right)); }
            /// <summary>
            /// Build a new instance of MatchInsensitiveOperator
            /// </summary>
            /// <returns>New instance of MatchInsensitiveOperator</returns>
             [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1031", Justification = "Generated code")]
             [System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "CA2000", Justification = "Generated code")]
            protected override PgMatchInsensitiveOperator BuildImpl()
            {
                // With an origin, the build is a copy that keeps the origin's operator and
                // registers the copy through CopyTrackerToken.
                if ((Origin) != null)
                    return Origin.Copy(left.GetValue(), right.GetValue(), this.CopyTrackerToken);
                try
                {
                    // Without an origin, the operator comes from PgEmit, and any comments attached
                    // to the builder are passed along.
                    return PgEmit.Instance.MatchInsensitiveOperator(left.GetValue(), right.GetValue(), this.Comments);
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
