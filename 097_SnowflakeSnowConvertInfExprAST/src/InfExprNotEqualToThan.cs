/*
 * Represents a not-equal comparison in the syntax tree as a left expression, an operator and a
 * right expression, stored by the InfExprBinaryOperation base. Nodes come from validating internal
 * constructors, from unvalidated protected ones used for deserialization and error nodes, from
 * Copy and Replace, or from the nested Builder. Generic traversal sees the children through
 * GetSlot as left, operator, right. Serialization writes the same three in the same order. The
 * Builder edits only the two sides: BuildImpl either copies an origin node, keeping its operator,
 * or calls InfExprEmit.NotEqualToThan with the sides and comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.InfExpr.AST
{
    public class InfExprNotEqualToThan : InfExprBinaryOperation
    {
        public const string NodeName = "NotEqualToThan";

        /// <summary>
        /// Filled on the first Factory read and reused after that.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Gives the base Operator under this node's own name; GetSlot uses it for slot 1.
        /// </summary>
        public new InfExprOperator NotEqualTo
        {
            get { return this.Operator; }
        }

        /// <summary>
        /// Validation has to sit in the initializer expression because a constructor body runs only
        /// after chaining. MemberValidation throws on any null and otherwise yields true, so left
        /// goes on unchanged to the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfExprNotEqualToThan(InfExprExpression left, InfExprOperator @operator, InfExprExpression right)
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0) { }

        /// <summary>
        /// Reports only the first null member, in Left, Operator, Right order: with all three null,
        /// the exception names "Left".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(InfExprExpression left, InfExprOperator @operator, InfExprExpression right)
        {
            var memberName = left is null ? "Left" :
                             @operator is null ? "Operator" :
                             right is null ? "Right" :
                             null;
            if (memberName is not null) throw new ArgumentNullException(memberName, "InfExprNotEqualToThan must not contain null members.");
            return true;
        }

        /// <summary>
        /// No null checks. The int parameter separates this signature from the validating internal
        /// one, and CreateObject in Serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfExprNotEqualToThan(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, int __filler)
            : base(left, @operator, right, 0) { }

        /// <summary>
        /// Checks all three members first, then passes the location by reference on to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfExprNotEqualToThan(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

        [ExcludeFromCodeCoverage]
        protected InfExprNotEqualToThan(ref LocationInfo locationInfo, InfExprExpression left, InfExprOperator @operator, InfExprExpression right)
            : base(ref locationInfo, left, @operator, right) { }

        [ExcludeFromCodeCoverage]
        protected InfExprNotEqualToThan(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal InfExprNotEqualToThan(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Location-only error node: true is passed as isError, and NodeFactory calls this for
        /// location errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfExprNotEqualToThan(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected InfExprNotEqualToThan(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => InfExprConstants.NotEqualToThan;

        /// <summary>
        /// Indexes 0, 1 and 2 give Left, NotEqualTo and Right, matching SlotCount of 3. Every other
        /// index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Left);
                case 1: return slot.Fill(NotEqualTo);
                case 2: return slot.Fill(Right);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// The null-coalescing assignment creates NodeFactory once; later reads return the cached
        /// instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<InfExprNotEqualToThan, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// These overrides let base-typed copy calls reach the typed Copy below and still return an
        /// InfExprNotEqualToThan.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override InfExprBinaryOperation CopyBinaryOperation(InfExprExpression left, InfExprExpression right, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
            => Copy(left, right, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        protected override InfExprBinaryOperation<InfExprOperator> CopyBinaryOperationʾ1(InfExprExpression left, InfExprExpression right, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
            => Copy(left, right, trackerTokenSource);

        /// <summary>
        /// A side left null keeps the existing child, so passing only right swaps the right side
        /// and keeps Left. Operator is never replaced here. TrackCopy is given the result and the
        /// token source before returning.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new InfExprNotEqualToThan Copy(
            InfExprExpression left = null,
            InfExprExpression right = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var result = InfExprEmit.Instance.CreateNotEqualToThan(
                left ?? Left,
                Operator,
                right ?? Right
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// The operator goes through ctx.Apply too, so a replacer can swap it, which Copy cannot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return InfExprEmit.Instance.CreateNotEqualToThan(ctx.Apply<InfExprExpression>(Left), ctx.Apply<InfExprOperator>(Operator), ctx.Apply<InfExprExpression>(Right));
        }

        /// <summary>
        /// Error nodes come from a location or raw text; CreateBuilder wraps an existing node in a
        /// Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfExprNotEqualToThan, Builder>
        {
            protected override InfExprNotEqualToThan CreateErrorNode(ref LocationInfo location)
                => new InfExprNotEqualToThan(ref location);

            protected override InfExprNotEqualToThan CreateErrorNode(Sequence<PlainAtom> text)
                => new InfExprNotEqualToThan(text);

            public override Builder CreateBuilder(InfExprNotEqualToThan node) =>
                new Builder(node);
        }

        /// <summary>
        /// MEF export as ISerializerDelegate; uniqueKey, exposed as Key, identifies this node
        /// type's data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<InfExprNotEqualToThan>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// CreateObject reads in this order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(InfExprNotEqualToThan node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            /// <summary>
            /// Arguments are evaluated left to right, so the reads match the write order. A
            /// different type at any position makes its cast throw.
            /// </summary>
            protected override InfExprNotEqualToThan CreateObject(SerializerContext ctx)
            {
                return new InfExprNotEqualToThan((InfExprExpression)ctx.Read(), (InfExprOperator)ctx.Read(), (InfExprExpression)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Holds left and right members only, copied from the origin when one is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<InfExprNotEqualToThan>
        {
            Member<InfExprExpression> left;
            Member<InfExprExpression> right;

            public Builder(InfExprNotEqualToThan origin = null)
            : base(origin)
            {
                if(origin is not null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId => InfExprConstants.NotEqualToThan;

            public new InfExprExpression Left
            {
                get { return left.Value; }
                // Throws ArgumentNullException for null, so this setter never stores null.
                set { left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this); }
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : InfExprExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref left);

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : InfExprExpression
                => left.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda returns the field by ref, so the proxy can read and write it
            /// without a captured builder.
            /// </summary>
            public MemberProxy<InfExprExpression> GetLeftSlot()
                => CreateMemberProxy(this, static builder => ref builder.left);

            public new InfExprExpression Right
            {
                get { return right.Value; }
                set { right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this); }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : InfExprExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref right);

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : InfExprExpression
                => right.SetBuilder(builder, this);

            public MemberProxy<InfExprExpression> GetRightSlot()
                => CreateMemberProxy(this, static builder => ref builder.right);

            /// <summary>
            /// With an origin, this copies it using this builder's sides and CopyTrackerToken, so
            /// the origin's operator carries over. Otherwise InfExprEmit builds the node from the
            /// sides and Comments, and any ArgumentNullException is rethrown as what
            /// GetMissingMemberException returns.
            /// </summary>
            protected override InfExprNotEqualToThan BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(left.GetValue(), right.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return InfExprEmit.Instance.NotEqualToThan(left.GetValue(), right.GetValue(), this.Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }

        /// <summary>
        /// Serializer key for this node type, returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723443520219L;
    }

}
