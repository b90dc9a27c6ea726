/*
 * Defines the syntax tree node for an equals comparison: a left expression, an operator and a
 * right expression, all held by the InfExprBinaryOperation base. The internal constructors
 * validate all three members, while the serializer and the error-node paths use protected
 * overloads that do no null checks. Traversal sees the children as slots 0 to 2 in left, operator,
 * right order, and the serializer writes and reads them in that same order. The Builder keeps only
 * left and right, so the operator comes from the origin node on copy and is not passed to
 * InfExprEmit.EqualsThan otherwise.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.InfExpr.AST
{
    public class InfExprEqualsThan : InfExprBinaryOperation
    {
        public const string NodeName = "EqualsThan";

        /// <summary>
        /// Cached NodeFactory, created on the first read of Factory and shared by every caller
        /// after that.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// MemberValidation runs inside the this(...) initializer because no statement can run
        /// before constructor chaining. It either throws or returns true, so left passes through
        /// unchanged. The trailing 0 selects the unvalidated protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfExprEqualsThan(InfExprExpression left, InfExprOperator @operator, InfExprExpression right)
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0) { }

        /// <summary>
        /// Checks Left, then Operator, then Right, and throws ArgumentNullException naming the
        /// first null one; with a null operator and a null right it reports "Operator". It returns
        /// true only so that it can sit in an initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(InfExprExpression left, InfExprOperator @operator, InfExprExpression right)
        {
            var memberName = left is null ? "Left" :
                             @operator is null ? "Operator" :
                             right is null ? "Right" :
                             null;
            if (memberName is not null) throw new ArgumentNullException(memberName, "InfExprEqualsThan must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated overload; the int only tells it apart from the internal constructor that
        /// takes the same three nodes. The serializer calls it directly, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfExprEqualsThan(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, int __filler)
            : base(left, @operator, right, 0) { }

        /// <summary>
        /// Validates the same way as the first constructor, then forwards the location by reference
        /// to the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfExprEqualsThan(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

        [ExcludeFromCodeCoverage]
        protected InfExprEqualsThan(ref LocationInfo locationInfo, InfExprExpression left, InfExprOperator @operator, InfExprExpression right)
            : base(ref locationInfo, left, @operator, right) { }

        [ExcludeFromCodeCoverage]
        protected InfExprEqualsThan(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal InfExprEqualsThan(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Error node at a location, made by passing true as isError; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfExprEqualsThan(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected InfExprEqualsThan(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => InfExprConstants.EqualsThan;

        /// <summary>
        /// Slot 1 is read through Equals, which returns Operator. Any index outside 0 to 2,
        /// negatives included, throws, so callers must stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Left);
                case 1: return slot.Fill(Equals);
                case 2: return slot.Fill(Right);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Lazily creates the factory; new hides the base Factory so callers get one typed for this
        /// node and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<InfExprEqualsThan, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Declared new, so through this type it hides the inherited Equals member and gives the
        /// operator instead.
        /// </summary>
        public new InfExprOperator Equals
        {
            get { return Operator; }
        }

        /// <summary>
        /// Both base copy hooks forward to the typed Copy, so copying through a base type still
        /// yields this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override InfExprBinaryOperation CopyBinaryOperation(InfExprExpression left, InfExprExpression right, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
            => Copy(left, right, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        protected override InfExprBinaryOperation<InfExprOperator> CopyBinaryOperationʾ1(InfExprExpression left, InfExprExpression right, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
            => Copy(left, right, trackerTokenSource);

        /// <summary>
        /// Null arguments fall back to the current children, so Copy() keeps both sides and Copy(x)
        /// replaces only the left. The operator is reused as is, and TrackCopy registers the new
        /// node with the token source before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new InfExprEqualsThan Copy(
            InfExprExpression left = null,
            InfExprExpression right = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var result = InfExprEmit.Instance.CreateEqualsThan(
                left ?? Left,
                Operator,
                right ?? Right
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, this sends the operator as well as both sides through the replacer context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return InfExprEmit.Instance.CreateEqualsThan(ctx.Apply<InfExprExpression>(Left), ctx.Apply<InfExprOperator>(Operator), ctx.Apply<InfExprExpression>(Right));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfExprEqualsThan, Builder>
        {
            protected override InfExprEqualsThan CreateErrorNode(ref LocationInfo location)
                => new InfExprEqualsThan(ref location);

            protected override InfExprEqualsThan CreateErrorNode(Sequence<PlainAtom> text)
                => new InfExprEqualsThan(text);

            public override Builder CreateBuilder(InfExprEqualsThan node) =>
                new Builder(node);
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; Key returns uniqueKey to tie stored data
        /// to this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<InfExprEqualsThan>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(InfExprEqualsThan node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the three Read calls get the children in
            /// the order WriteChildren wrote them. The casts throw if other node types sit at those
            /// positions.
            /// </summary>
            protected override InfExprEqualsThan CreateObject(SerializerContext ctx)
            {
                return new InfExprEqualsThan((InfExprExpression)ctx.Read(), (InfExprOperator)ctx.Read(), (InfExprExpression)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable builder for the two sides only; given an origin, it starts from that node's Left
        /// and Right.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<InfExprEqualsThan>
        {
            Member<InfExprExpression> left;
            Member<InfExprExpression> right;

            public Builder(InfExprEqualsThan origin = null)
            : base(origin)
            {
                if(origin is not null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId => InfExprConstants.EqualsThan;

            public new InfExprExpression Left
            {
                get { return left.Value; }
                // Null throws ArgumentNullException here instead of being stored.
                set { left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this); }
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : InfExprExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref left);

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : InfExprExpression
                => left.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda returns a ref to the field, so the proxy works on the builder's
            /// own storage without capturing it.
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
            /// With an origin, this copies it: the origin's operator is kept and the copy is
            /// tracked with CopyTrackerToken. Without one, it asks InfExprEmit for a node from
            /// left, right and Comments, and turns an ArgumentNullException into the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override InfExprEqualsThan BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(left.GetValue(), right.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return InfExprEmit.Instance.EqualsThan(left.GetValue(), right.GetValue(), this.Comments);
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
        private const long uniqueKey = 639276723443518481L;
    }

}
