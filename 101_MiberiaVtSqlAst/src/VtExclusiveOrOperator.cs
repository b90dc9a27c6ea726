/*
 * Represents a binary exclusive-or expression node with three children, Left, Operator and Right,
 * and provides ways to create, inspect, copy, rewrite and serialize it. Creation from outside goes
 * through the Factory and the nested Builder, whose BuildImpl either copies an existing node or
 * hands the two operands and comments to VtEmit.Instance. The internal constructors reject null
 * members through MemberValidation before the base class is reached. GetSlot, Copy, Replace,
 * WriteChildren and CreateObject all handle the children in the same Left, Operator, Right order,
 * and the serialized form depends on writing and reading agreeing on that order.
 */
using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Vt.Sql.Ast;
namespace Miberia.Vt.Sql.Ast
{
    public class VtExclusiveOrOperator : VtBinaryOperatorBase
    {
        public const string NodeName = "ExclusiveOrOperator";
        /// <summary>
        /// Exposes the Operator child under an operator-specific name; it returns the same object
        /// as Operator.
        /// </summary>
        public VtOperator EXCLUSIVEOR { get { return this.Operator; } }

        /// <summary>
        /// Returns the RelationalAndTypeTesting level for every instance, whatever the operands
        /// are.
        /// </summary>
        protected override Miberia.AnsiSql.AST.Precedence Precedence
        {
            get { return Miberia.AnsiSql.AST.Precedence.RelationalAndTypeTesting; }
        }

        /// <summary>
        /// Please do not create nodes that require a semantic 
        /// check for validity using this constructor directly.
        /// Use <see cref="Ast.VtExclusiveOrOperator.Factory"/> instead.
        /// This constructor aborts if any of the provided values is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtExclusiveOrOperator(SqlExpr left, VtOperator @operator, SqlExpr right)
            : this(
                  MemberValidation(left, @operator, right) ? left : null,
                  @operator,
                  right,
                  default(int)) { }

        /// <summary>
        /// Runs inside the constructor initializers, so a null member is reported before the base
        /// constructor sees it; it either throws or returns true, which is why the callers'
        /// conditional always passes left through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr left, VtOperator @operator, SqlExpr right)
        {
            // Members are checked in Left, Operator, Right order and only the first null is named;
            // for example, a non-null left with both operator and right null yields "Operator".
            string paramName =
                 left == null ? "Left" : (
                 @operator == null ? "Operator" : (
                 right == null ? "Right" :
                 default(string)));

            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "VtExclusiveOrOperator must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Please do not create nodes that require a semantic 
        /// check for validity using this constructor directly.
        /// Use <see cref="Ast.VtExclusiveOrOperator.Factory"/> instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtExclusiveOrOperator(SqlExpr left, VtOperator @operator, SqlExpr right, int __filler)
            : base(left, @operator, right, default(int)) { }

        /// <summary>
        /// Please do not create nodes that require a semantic 
        /// check for validity using this constructor directly.
        /// Use <see cref="Ast.VtExclusiveOrOperator.Factory"/> instead.
        /// This constructor aborts if any of the provided values is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtExclusiveOrOperator(
            SqlExpr left,
            VtOperator @operator,
            SqlExpr right,
            ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(left, @operator, right) ? left : null,
                  @operator,
                  right)
        { }

        /// <summary>
        /// Please do not create nodes that require a semantic 
        /// check for validity using this constructor directly.
        /// Use <see cref="Ast.VtExclusiveOrOperator.Factory"/> instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtExclusiveOrOperator(
            ref LocationInfo locationInfo,
            SqlExpr left,
            VtOperator @operator,
            SqlExpr right)
            : base(ref locationInfo, left, @operator, right)
        { }

        /// <summary>
        /// Please do not create nodes that require a semantic 
        /// check for validity using this constructor directly.
        /// Use <see cref="Ast.VtExclusiveOrOperator.Factory"/> instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtExclusiveOrOperator(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses this for its text-based
        /// CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtExclusiveOrOperator(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Builds an error node from a location alone by passing isError as true to the base;
        /// NodeFactory uses it for location-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtExclusiveOrOperator(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected VtExclusiveOrOperator(PlainAtom node)
            : base(node) { }

        /// <summary>
        /// Same constant as the Builder's TypeId, so a node and its builder report one type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return VtConstants.ExclusiveOrOperator; } }

        /// <summary>
        /// Maps slot indices to children in the fixed order 0 Left, 1 Operator, 2 Right; the valid
        /// range must agree with SlotCount, and any other index, such as 3 or -1, throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Left);
                case 1: return slot.Fill(this.Operator);
                case 2: return slot.Fill(this.Right);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Holds the factory instance, created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<VtExclusiveOrOperator, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Lets code written against VtBinaryOperatorBase copy this node with new operands without
        /// knowing its concrete type, by forwarding to Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override VtBinaryOperatorBase CopyBinaryOperatorBase(
            SqlExpr left,
            SqlExpr right,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(left, right, trackerTokenSource);
        }

        /// <summary>
        /// A null left or right means keep this node's current child, so Copy cannot clear a child;
        /// the Operator is always carried over. Example: Copy(newLeft) yields a node with newLeft,
        /// this Operator and this Right.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtExclusiveOrOperator Copy(
            SqlExpr left = null,
            SqlExpr right = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = VtEmit.Instance.CreateExclusiveOrOperator(
                (left ?? this.Left),
                this.Operator,
                (right ?? this.Right));
            // Records the new node as a copy of this one through the token source, which stays
            // null when the caller passes none.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Unlike Copy, rewrites all three children, the Operator included, by running each through
        /// the replacer context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return VtEmit.Instance.CreateExclusiveOrOperator(
                ctx.Apply(this.Left),
                ctx.Apply(this.Operator),
                ctx.Apply(this.Right));
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so the composition container can discover it
        /// alongside the other serializers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtExclusiveOrOperator>
        {
            public override long Key => uniqueKey;

            private const long uniqueKey = 639276723730716273L;

            protected override void WriteChildren(VtExclusiveOrOperator node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            /// <summary>
            /// Reads the children back in the order WriteChildren wrote them and uses the
            /// constructor with the filler argument, which skips MemberValidation; reordering
            /// either method would cast the wrong child.
            /// </summary>
            protected override VtExclusiveOrOperator CreateObject(SerializerContext ctx)
            {
                return new VtExclusiveOrOperator(
                    (SqlExpr)ctx.Read(),
                    (VtOperator)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    default(int));
            }
        }

        /// <summary>
        /// Supplies the generic Factory with this node's two error-node constructors and with
        /// Builder instances seeded from a given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtExclusiveOrOperator, Builder>
        {
            protected override VtExclusiveOrOperator CreateErrorNode(
                ref LocationInfo location)
            {
                return new VtExclusiveOrOperator(ref location);
            }

            protected override VtExclusiveOrOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtExclusiveOrOperator(text);
            }

            public override Builder CreateBuilder(VtExclusiveOrOperator node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Holds only Left and Right; the Operator is not a builder member and comes either from
        /// the origin node or from the VtEmit.Instance call when building.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtExclusiveOrOperator>
        {
            /// <summary>
            /// Seeds the members from an origin node by assigning their Value directly, so the null
            /// checks in the Left and Right setters do not run here.
            /// </summary>
            public Builder(VtExclusiveOrOperator origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.left.Value = origin.Left;
                    this.right.Value = origin.Right;
                }
            }

            public override int TypeId => VtConstants.ExclusiveOrOperator;

            private BaseBuilder.Member<SqlExpr> left;

            public SqlExpr Left
            {
                get { return this.left.Value; }
                set
                {
                    // Rejects null with ArgumentNullException before SetValue, which also receives
                    // this builder.
                    this.left.SetValue(
                        value ?? throw new System.ArgumentNullException(
                            "value", "Left value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the Left child, obtained through the given factory and
            /// bound to the left member by reference.
            /// </summary>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SqlExpr
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.left);
            }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.left.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref lambda gives the proxy direct access to the left field, so changes made
            /// through the proxy land in this builder's own member.
            /// </summary>
            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.left);
            }
            private BaseBuilder.Member<SqlExpr> right;

            public SqlExpr Right
            {
                get { return this.right.Value; }
                set
                {
                    this.right.SetValue(
                        value ?? throw new System.ArgumentNullException(
                            "value", "Right value can't be null."), this);
                }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SqlExpr
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.right);
            }

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.right.SetBuilder(builder, this);
            }

            /// <summary>
            /// Same by-reference proxy as GetLeftSlot, bound to the right member.
            /// </summary>
            public MemberProxy<SqlExpr> GetRightSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.right);
            }

            /// <summary>
            /// With an origin, the node comes from Origin.Copy, so a member whose value is null
            /// keeps the origin's child and Comments are not passed; without one, VtEmit.Instance
            /// builds a fresh node from both members and Comments.
            /// </summary>
            protected override VtExclusiveOrOperator BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(left.GetValue(), right.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return VtEmit.Instance.ExclusiveOrOperator(
                            this.left.GetValue(),
                            this.right.GetValue(),
                            this.Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        // Hands the original ArgumentNullException to GetMissingMemberException
                        // and throws what it returns in its place.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
