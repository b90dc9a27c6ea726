// Added: the first commit uses this node class (HvEmit.CreateDivExpr, HvConstants.DivExpr, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in
// the form of its sibling HvBitwiseExpr.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// Node for Hive's integer division `a DIV b`, a binary operation with three children: Left,
    /// the DIV operator token and Right. Its constructors, slots, serializer, copy, replace and
    /// builder all handle them in that same order.
    /// </summary>
    [Category("Operator", false)]
    [GrammarElement("DIV")]
    public class HvDivExpr : HvBinaryOperation
    {
        public const string NodeName = "DivExpr";

        /// <summary>
        /// Returned as the Serializer's Key, so serialized data written by this node's serializer
        /// is routed back to it when read.
        /// </summary>
        private const long uniqueKey = 639276723799000010L;
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Integer division (DIV) binds like the other multiplicative operators. This decides where parentheses are needed when the tree is printed or rewritten.
        /// </summary>
        protected override Miberia.AnsiSql.AST.Precedence Precedence { get { return AnsiSql.AST.Precedence.Multiplicative; } }
        
        /// <summary>
        /// MemberValidation runs inside the chained call, so a null child throws before the base
        /// constructor sees it. With left null the exception names "Left"; with only div null it
        /// names "Operator".
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvDivExpr(SqlExpr left, HvOperator div, SqlExpr right) : this(MemberValidation(left, div, right) ? left : null, div, right, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr left, HvOperator div, SqlExpr right) {
            // Checks left, then div, then right, so only the first null member is reported.
            var paramName = left == null ? nameof(Left) : div == null ? nameof(Operator) : right == null ? nameof(Right) : null;
            if (paramName != null) {
                throw new ArgumentNullException(paramName, "HvDivExpr must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only tells this overload apart from the validating one with the same
        /// three children. It skips the null check, which the serializer's CreateObject relies on
        /// when it rebuilds a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvDivExpr(SqlExpr left, HvOperator div, SqlExpr right, int __filler) : base(left, div, right, 0) { }

        /// <summary>
        /// Same validation as the three-child constructor, but the node also keeps the supplied
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvDivExpr(SqlExpr left, HvOperator div, SqlExpr right, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(left, div, right) ? left : null, div, right) { }

        [ExcludeFromCodeCoverage]
        protected HvDivExpr(ref LocationInfo locationInfo, SqlExpr left, HvOperator div, SqlExpr right) : base(ref locationInfo, left, div, right) { }

        /// <summary>
        /// Builds an error node at a location. The factory's location-only overload below passes
        /// isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvDivExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node made from raw text; NodeFactory.CreateErrorNode uses it when the input could
        /// not be parsed as this expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvDivExpr(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal HvDivExpr(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        
        [ExcludeFromCodeCoverage]
        protected HvDivExpr(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvConstants.DivExpr; } }


        /// <summary>
        /// Index 0 is Left, 1 is the operator and 2 is Right, matching SlotCount of 3. Any other
        /// index, such as 3, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Left);
                case 1: return slot.Fill(this.Operator);
                case 2: return slot.Fill(Right);

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Returns the node factory, which creates error nodes and builders for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<HvDivExpr, Builder> Factory
        {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Lets code that works on any HvBinaryOperation copy this node; the operator is kept,
        /// because Copy takes no operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override HvBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) {
            return Copy(left, right, trackerTokenSource);
        }

        /// <summary>
        /// Instantiates a copy of this HvDivExpr with the supplied changes.
        /// </summary>
        /// <param name="left">A AnsiSql.AST.SqlExpr value if the copy should be changed, or null to keep the original.</param>
        /// <param name="right">A AnsiSql.AST.SqlExpr value if the copy should be changed, or null to keep the original.</param>
        [ExcludeFromCodeCoverage]
        public HvDivExpr Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null argument keeps the current child, so Copy() with no arguments rebuilds the
            // node with the same three children. The node goes through HvEmit, like nodes built
            // from scratch.
            var copy = HvEmit.Instance.CreateDivExpr(left ?? Left, this.Operator, right ?? Right);
            // Records the copy against this node using the token source, which may be null.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, Replace also passes the operator through the context, so a replacer can
            // swap the DIV token too.
            return HvEmit.Instance.CreateDivExpr(ctx.Apply(Left), ctx.Apply(this.Operator), ctx.Apply(Right));
        }

        #region Node builders

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvDivExpr, Builder> {
            protected override HvDivExpr CreateErrorNode(ref LocationInfo location) {
                return new HvDivExpr(ref location);
            }

            protected override HvDivExpr CreateErrorNode(Sequence<PlainAtom> text) {
                return new HvDivExpr(text);
            }

            public override Builder CreateBuilder(HvDivExpr node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<HvDivExpr> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// This write order must match the three reads in CreateObject; changing one without
            /// the other would misplace the children.
            /// </summary>
            protected override void WriteChildren(HvDivExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            protected override HvDivExpr CreateObject(SerializerContext ctx) {
                // Uses the filler constructor, so a node is rebuilt from the stream without the
                // null check.
                return new HvDivExpr((SqlExpr)ctx.Read(), (HvOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder for HvDivExpr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<HvDivExpr> {
            #region Builder Members

            Member<SqlExpr> left;
            Member<SqlExpr> right;

            /// <summary>
            /// Instantiates a new Builder which will create a HvDivExpr containing the supplied members.
            /// </summary>
            public Builder(HvDivExpr origin = null) : base(origin)
            {
                // Starting from an existing node copies only Left and Right. The operator is not a
                // builder member, so BuildImpl takes it from Origin or leaves it to HvEmit.
                if(origin != null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId { get { return HvConstants.DivExpr; } }

            public new SqlExpr Left
            {
                get { return left.Value; }
                // Rejects null at once, so a missing child shows up where it is set rather than at
                // build time.
                set { left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this); }
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref left);
            }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                left.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                // The proxy reaches the left field by ref, so writes through it change this
                // builder's member.
                return CreateMemberProxy(this, builder => ref builder.left);
            }

            public new SqlExpr Right
            {
                get { return right.Value; }
                set { right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this); }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref right);
            }

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                right.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetRightSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.right);
            }

            #endregion

            [ExcludeFromCodeCoverage]
            protected override HvDivExpr BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy with the builder's current
                // children, keeping the origin's operator and tracking the copy with
                // CopyTrackerToken.
                if(Origin != null) {
                    return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, HvEmit makes a fresh node from the two children and
                        // the builder's comments.
                        return HvEmit.Instance.DivExpr(left.GetValue(), right.GetValue(), Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // A child that was never set arrives as ArgumentNullException and is
                        // reported as the builder's missing-member error.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }

        #endregion
    }
}
