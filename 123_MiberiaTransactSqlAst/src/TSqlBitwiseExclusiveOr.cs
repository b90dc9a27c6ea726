namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Marks the node as an operator whose grammar token is "^".
    /// </summary>
    [Category("Operator", true, false)]
    [GrammarElement("^", false, true)]
    /// <summary>
    /// Node defining: BitwiseExclusiveOr
    /// </summary>
    public class TSqlBitwiseExclusiveOr : TSqlCalculationOperation, ITSqlBitwiseOperation
    {
        /// <summary>
        /// The name of the node type
        /// </summary>
        public const string NodeName = "BitwiseExclusiveOr";

        #region Construction

        /// <summary>
        /// Constructs a new <see cref="TSqlBitwiseExclusiveOr"/> instance.
        /// </summary>
        /// <param name="left">Left</param>
        /// <param name="operator">Operator</param>
        /// <param name="right">Right</param>
        [ExcludeFromCodeCoverage]
        internal TSqlBitwiseExclusiveOr(SqlExpr left, TSqlOperator @operator, SqlExpr right)
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, __filler: 0)
        {
        }

        /// <summary>
        /// Checks Left, then Operator, then Right, and throws for the first null one. It returns
        /// true so the call can sit inside the constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr left, TSqlOperator @operator, SqlExpr right)
        {
            string error = null;
            if (left == null)
                error = "Left";
            else if (@operator == null)
                error = "Operator";
            else if (right == null)
                error = "Right";
            if (error != null)
            {
                // The member name is passed as the parameter name, which identifies the missing
                // operand.
                throw new ArgumentNullException(error, "TSqlBitwiseExclusiveOr must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Constructs a new <see cref="TSqlBitwiseExclusiveOr"/> instance.
        /// </summary>
        /// <param name="left">Left</param>
        /// <param name="operator">Operator</param>
        /// <param name="right">Right</param>
        [ExcludeFromCodeCoverage]
        protected TSqlBitwiseExclusiveOr(SqlExpr left, TSqlOperator @operator, SqlExpr right, int __filler)
            : base(left, @operator, right, 0)
        {
        }

        #endregion Construction

        #region LocatedConstruction

        /// <summary>
        /// Constructs a new <see cref="TSqlBitwiseExclusiveOr"/> instance.
        /// </summary>
        /// <param name="left">Left</param>
        /// <param name="operator">Operator</param>
        /// <param name="right">Right</param>
        [ExcludeFromCodeCoverage]
        internal TSqlBitwiseExclusiveOr(SqlExpr left, TSqlOperator @operator, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
        {
        }

        /// <summary>
        /// Constructs a new <see cref="TSqlBitwiseExclusiveOr"/> instance.
        /// </summary>
        /// <param name="left">Left</param>
        /// <param name="operator">Operator</param>
        /// <param name="right">Right</param>
        [ExcludeFromCodeCoverage]
        protected TSqlBitwiseExclusiveOr(ref LocationInfo locationInfo, SqlExpr left, TSqlOperator @operator, SqlExpr right)
            : base(ref locationInfo, left, @operator, right)
        {
        }

        #endregion LocatedConstruction

        #region Error constructors

        /// <summary>
        /// Error constructors leave Left, Operator and Right unset. Callers must handle null
        /// members on error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlBitwiseExclusiveOr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlBitwiseExclusiveOr(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always builds an error node, because isError is passed as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlBitwiseExclusiveOr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlBitwiseExclusiveOr(PlainAtom node)
            : base(node)
        {
        }

        #endregion Error constructors

        #region AstNode implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.BitwiseExclusiveOr;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots are Left = 0, Operator = 1, Right = 2. This must stay in step with SlotCount,
            // WriteChildren and CreateObject.
            switch (index)
            {
                case 0: return slot.Fill(Left);
                case 1: return slot.Fill(Operator);
                case 2: return slot.Fill(Right);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        #endregion AstNode implementation

        #region Factory

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlBitwiseExclusiveOr>
        {
            public Builder(TSqlBitwiseExclusiveOr origin = null) : base(origin)
            {
                // Preloads the operands from the origin so the getters return the current values
                // before any edit. The builder has no Operator member, so the operator always
                // comes from the origin or the emitter.
                if (origin != null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId
            {
                get { return TSqlConstants.BitwiseExclusiveOr; }
            }

            Member<SqlExpr> left;

            public SqlExpr Left
            {
                get
                {
                    return left.Value;
                }
                set
                {
                    // Null is rejected here. Clearing an operand can only happen by replacing it,
                    // not by assigning null.
                    left.SetValue(
											value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."),
											this
									);
                }
            }

            /// <summary>
            /// Opens (if not opened before) and provides the builder associated with the <see cref="TSqlBitwiseExclusiveOr.Left"/> member.
            /// </summary>
            /// <typeparam name="TNode"></typeparam>
            /// <typeparam name="TBuilder"></typeparam>
            /// <param name="factory">The factory of builders types used to create the builder, if one is not already open.</param>
            /// <returns>The builder instance associated with the <see cref="TSqlBitwiseExclusiveOr.Left"/> member.</returns>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Reuses an already open builder for Left if there is one. Otherwise the given
                // factory creates it.
                return GetBuilder(factory, ref left);
            }

            /// <summary>
            /// Close the builder associated with the <see cref="TSqlBitwiseExclusiveOr.Left"/> member and set the resulting node as the value of the member.
            /// </summary>
            /// <typeparam name="TNode"></typeparam>
            /// <param name="builder">The builder whose resulting node is to be set as the value of the <see cref="TSqlBitwiseExclusiveOr.Left"/> member.</param>
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
            {
                // Binding a child builder means its result becomes Left when this builder builds.
                left.SetBuilder(builder, this);
            }

            /// <summary>
            /// Creates a member-access proxy to be used to access Left member directly.
            /// </summary>
            /// <returns>The member-access proxy for <see cref="TSqlBitwiseExclusiveOr.Left"/>.</returns>
            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                // The proxy keeps a ref accessor to the field rather than a copy. Writes through
                // it therefore reach this builder's member.
                return CreateMemberProxy(this,
                    (TSqlBitwiseExclusiveOr.Builder builder) => ref builder.left
                );
            }

            Member<SqlExpr> right;

            public SqlExpr Right
            {
                get
                {
                    return right.Value;
                }
                set
                {
                    right.SetValue(
											value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."),
											this
									);
                }
            }

            /// <summary>
            /// Opens (if not opened before) and provides the builder associated with the <see cref="TSqlBitwiseExclusiveOr.Right"/> member.
            /// </summary>
            /// <typeparam name="TNode"></typeparam>
            /// <typeparam name="TBuilder"></typeparam>
            /// <param name="factory">The factory of builders types used to create the builder, if one is not already open.</param>
            /// <returns>The builder instance associated with the <see cref="TSqlBitwiseExclusiveOr.Right"/> member.</returns>
            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Same open-or-reuse behaviour as for Left, applied to the Right member.
                return GetBuilder(factory, ref right);
            }

            /// <summary>
            /// Close the builder associated with the <see cref="TSqlBitwiseExclusiveOr.Right"/> member and set the resulting node as the value of the member.
            /// </summary>
            /// <typeparam name="TNode"></typeparam>
            /// <param name="builder">The builder whose resulting node is to be set as the value of the <see cref="TSqlBitwiseExclusiveOr.Right"/> member.</param>
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
            {
                right.SetBuilder(builder, this);
            }

            /// <summary>
            /// Creates a member-access proxy to be used to access Right member directly.
            /// </summary>
            /// <returns>The member-access proxy for <see cref="TSqlBitwiseExclusiveOr.Right"/>.</returns>
            public MemberProxy<SqlExpr> GetRightSlot()
            {
                // The proxy holds a ref to the right field so that edits go straight into the
                // builder.
                return CreateMemberProxy(this,
                    (TSqlBitwiseExclusiveOr.Builder builder) => ref builder.right
                );
            }


            protected override TSqlBitwiseExclusiveOr BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Copies the origin with the builder's current operands, so edits to Left or
                    // Right are kept. The origin's operator token is reused.
                    return this.Origin.Copy(
											left.GetValue(),
											right.GetValue(),
											CopyTrackerToken
									);
                }
                else
                {
                    try
                    {
                        // Without an origin, the emitter supplies the operator. If an operand was
                        // never set, the emitter's ArgumentNullException is rethrown as a
                        // missing-member error.
                        return TSqlEmit.Instance.BitwiseExclusiveOr(
														left.GetValue(),
														right.GetValue(),
														comments: Comments
												);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlBitwiseExclusiveOr, Builder>
        {
            protected override TSqlBitwiseExclusiveOr CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlBitwiseExclusiveOr(ref location);
            }

            protected override TSqlBitwiseExclusiveOr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlBitwiseExclusiveOr(text);
            }

            public override Builder CreateBuilder(TSqlBitwiseExclusiveOr node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Lazy initialization without a lock. A race can create more than one factory, and the
        /// last assignment is the one kept.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlBitwiseExclusiveOr, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        /// <summary>
        /// Gives the operator token under the operator's own name. It is the same object as
        /// Operator.
        /// </summary>
        public TSqlOperator BitwiseExclusiveOr
        {
            get
            {
                return Operator;
            }
        }

        #region Copy/Replace

        [ExcludeFromCodeCoverage]
        protected override TSqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Both base copy hooks send the call to Copy, so every copy path goes through one
            // implementation.
            return Copy(left, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override TSqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }

        /// <summary>
        /// Creates a copy of this node.
        /// </summary>
        /// <param name="trackerTokenSource">
        /// If provided, changes applied to the string representation
        /// of this node before copying will be reflected in the result,
        /// Otherwise the text representation of the result node will
        /// be the sum of the text representation of its children tokens.
        /// </param>
        /// <returns>The node copy.</returns>
        [ExcludeFromCodeCoverage]
        public TSqlBitwiseExclusiveOr Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep this node's operand". Because of that, passing null can
            // never clear an operand. For example, Copy(x) gives x ^ this.Right with the original
            // operator.
            var result = TSqlEmit.Instance.CreateBitwiseExclusiveOr(
                left ?? this.Left,
                Operator,
                right ?? this.Right
            );
            // If a token source is given, text edits made to this node before the copy carry over.
            // Otherwise the copy's text is built from its children.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Creates a copy of this node.
        /// </summary>
        /// <returns>The node copy.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, the replacer also applies to the operator token.
            return TSqlEmit.Instance.CreateBitwiseExclusiveOr(
                ctx.Apply(Left),
                ctx.Apply(Operator),
                ctx.Apply(Right)
            );
        }

        #endregion

        #region Precedence

        /// <summary>
        /// The base class uses this precedence when comparing this node with other operators.
        /// </summary>
        protected override Precedence Precedence
        {
            get
            {
                return (Precedence)5;
            }
        }

        #endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TSqlBitwiseExclusiveOr>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TSqlBitwiseExclusiveOr node, SerializerContext ctx)
            {
                // Write order is Left, Operator, Right. CreateObject reads in exactly that order.
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            protected override TSqlBitwiseExclusiveOr CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads match the write order.
                // This path skips null validation.
                return new TSqlBitwiseExclusiveOr((SqlExpr)ctx.Read(), (TSqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), __filler: 0);
            }
        }

        /// <summary>
        /// Serialized type key for this node. Changing it makes existing serialized trees
        /// unreadable here.
        /// </summary>
        const long uniqueKey = 639276723842111010;

        #endregion
    }
}
