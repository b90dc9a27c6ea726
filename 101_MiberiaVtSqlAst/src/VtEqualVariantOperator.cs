/*
 * Defines the AST node for an equal-variant binary operator, storing its operator token with a
 * left and a right operand, plus its factory, serializer and builder. Construction through the
 * internal overloads rejects a null member before the base constructor runs; deserialization and
 * error nodes use overloads that bypass that check. Traversal reads the children through GetSlot
 * in Left, Operator, Right order, matching the serializer's write and read order. New nodes,
 * whether copies, replacements or built ones, are produced through VtEmit.Instance, and existing
 * nodes are left untouched.
 */
namespace Miberia.Vt.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// AST representation of VT EqualVariantOperator.
    /// </summary>
    public class VtEqualVariantOperator : VtBinaryOperatorBase
    {
        public const string NodeName = "EqualVariantOperator";
        /// <summary>
        /// Returns the same token as Operator, under the grammar's name for it.
        /// </summary>
        public VtOperator EQUALVARIANT { get { return Operator; } }
        /// <summary>
        /// Gives the base class the multiplicative precedence level for this operator.
        /// </summary>
        protected override Precedence Precedence => Precedence.Multiplicative;
        /// <summary>
        /// The validation call sits in the chained-constructor argument so it throws before the
        /// base constructor runs; on success it yields left unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtEqualVariantOperator(SqlExpr left, VtOperator @operator, SqlExpr right) :
            this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
        {
        }

        /// <summary>
        /// Only the first null member, taken as Left, then Operator, then Right, is named in the
        /// exception; a node with a null operator and a null right reports "Operator".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlExpr left, VtOperator @operator, SqlExpr right)
        {
            var nullMemberName = left == null ? "Left"
                               : @operator == null ? "Operator"
                               : right == null ? "Right"
                               : null;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, $"{nameof(VtEqualVariantOperator)} must not contain null members.");

            return true;
        }

        /// <summary>
        /// The int parameter only selects this non-validating overload, which CreateObject relies
        /// on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtEqualVariantOperator(SqlExpr left, VtOperator @operator, SqlExpr right, int __filler) :
            base(left, @operator, right, 0)
        {
        }

        /// <summary>
        /// Same null check as the three-argument constructor, with a source location kept as well.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtEqualVariantOperator(SqlExpr left, VtOperator @operator, SqlExpr right, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtEqualVariantOperator(ref LocationInfo locationInfo, SqlExpr left, VtOperator @operator, SqlExpr right) :
             base(ref locationInfo, left, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtEqualVariantOperator(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal VtEqualVariantOperator(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Creates an error node at the given location by passing isError as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtEqualVariantOperator(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected VtEqualVariantOperator(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return VtConstants.EqualVariantOperator; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 returns Left, 1 returns Operator and 2 returns Right, agreeing with
            // SlotCount of 3; anything else throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(Left);
                case 1:
                    return slot.Fill(Operator);
                case 2:
                    return slot.Fill(Right);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Filled by the Factory getter on first access and reused afterwards.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<VtEqualVariantOperator, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Routes base-class copying to Copy so the result keeps this concrete type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override VtBinaryOperatorBase CopyBinaryOperatorBase(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) =>
            Copy(left, right, trackerTokenSource);

        /// <summary>
        /// Null arguments keep the existing children, so Copy() with no arguments gives a node with
        /// the same Left, Operator and Right.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtEqualVariantOperator Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the operands may differ from this node; the operator token is reused.
            VtEqualVariantOperator node = VtEmit.Instance.CreateEqualVariantOperator(
                left ?? Left,
                Operator,
                right ?? Right);
            // Ties the new node to this one through the token source.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to all three children, including the operator token.
            return VtEmit.Instance.CreateEqualVariantOperator(
                ctx.Apply(Left),
                ctx.Apply(Operator),
                ctx.Apply(Right));
        }

        /// <summary>
        /// Supplies error nodes from a location or from text, and builders seeded from a given
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<VtEqualVariantOperator, Builder>
        {
            protected override VtEqualVariantOperator CreateErrorNode(ref LocationInfo location)
            {
                return new VtEqualVariantOperator(ref location);
            }

            protected override VtEqualVariantOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtEqualVariantOperator(text);
            }

            public override Builder CreateBuilder(VtEqualVariantOperator node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate so composition can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtEqualVariantOperator>
        {
            const long uniqueKey = 639276723730713360L;
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Left, Operator and Right are written in this order, which CreateObject reads back in
            /// the same sequence.
            /// </summary>
            protected override void WriteChildren(VtEqualVariantOperator node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            /// <summary>
            /// The filler overload means no null check happens on deserialized members.
            /// </summary>
            protected override VtEqualVariantOperator CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new VtEqualVariantOperator((SqlExpr)ctx.Read(), (VtOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtEqualVariantOperator>
        {
            /// <summary>
            /// An origin supplies the starting operands; the builder holds no operator member, so
            /// an origin's token is kept through Copy on build.
            /// </summary>
            public Builder(VtEqualVariantOperator origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId { get { return VtConstants.EqualVariantOperator; } }

            Member<SqlExpr> left;
            public SqlExpr Left
            {
                get => left.Value;
                // A null value throws here instead of surfacing later at build time.
                set => left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
            }
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref left);
            }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                left.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy gets a reference to the left member field, so changes through it reach
            /// this builder.
            /// </summary>
            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, _ => ref _.left);
            }

            Member<SqlExpr> right;
            public SqlExpr Right
            {
                get => right.Value;
                set => right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
            }
            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref right);
            }

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                right.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetRightSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, _ => ref _.right);
            }

            /// <summary>
            /// Returns a copy of the origin with the builder's operands, or a new node when there
            /// is no origin.
            /// </summary>
            protected override VtEqualVariantOperator BuildImpl()
            {
                if (Origin is not null)
                {
                    // Going through Copy keeps the origin's operator and records the copy with
                    // CopyTrackerToken.
                    return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // With no origin, VtEmit receives the two operands and Comments.
                        return VtEmit.Instance.EqualVariantOperator(
                            left.GetValue(),
                            right.GetValue(),
                            Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // A null-argument failure from an unset operand is rethrown as the
                        // builder's missing-member exception.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }

    }
}
