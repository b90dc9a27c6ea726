/*
 * Defines the tree node for a multiplication expression, whose three children are left operand,
 * operator and right operand, always in that order. Internal constructors reject null members and
 * then delegate to protected constructors that store members without checks; the serializer goes
 * straight to the unchecked path. Copy swaps operands but keeps the operator and records copy
 * tracking, while Replace rebuilds all three children through a replacer context. The nested
 * Builder collects operands and, at build time, either copies its origin node or creates a new
 * node through InfExprEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using AstBuilder = Snowflake.SnowConvert.InfExpr.AST.InfExprMultiply.Builder;
using ISerializerDelegate = Zenletia.Common.Serialization.ISerializerDelegate;

namespace Snowflake.SnowConvert.InfExpr.AST
{

public class InfExprMultiply: InfExprBinaryOperation
{
    public const string NodeName = "Multiply";

    /// <summary>
    /// Filled on first read of the Factory property and reused from then on.
    /// </summary>
    static NodeFactory factory;

    /// <summary>
    /// Returned by Serializer.Key as the tag for serialized Multiply nodes.
    /// </summary>
    const long uniqueKey = 639276723443498768L;

    /// <summary>
    /// Names the inherited Operator for the multiplication case.
    /// </summary>
    public InfExprOperator Multiply { get => Operator; }

    /// <summary>
    /// Validation is part of the first argument to the chained constructor, so a null member throws
    /// before the base runs; the extra default argument picks the unchecked int overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal InfExprMultiply(
        InfExprExpression left,
        InfExprOperator @operator,
        InfExprExpression right) : this(
            MemberValidation(left, @operator, right) ? left : default,
            @operator,
            right,
            default)
    {
    }

    /// <summary>
    /// Tests Left, then Operator, then Right, and throws for the first null found; e.g. with only
    /// Right null the exception names "Right". The true result exists so the call fits in a
    /// conditional expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(
        InfExprExpression left,
        InfExprOperator @operator,
        InfExprExpression right)
    {
        var name =
            (left == null ? "Left"
                : @operator == null ? "Operator"
                : right == null ? "Right"
                : default);

        if (name != null)
        {
            throw new ArgumentNullException(name, "InfExprMultiply must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Stores members without null checks; the unused int only tells this overload apart from the
    /// validating one. Deserialization comes through here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfExprMultiply(
        InfExprExpression left,
        InfExprOperator @operator,
        InfExprExpression right,
        int __filler) : base(
            left,
            @operator,
            right,
            default)
    {
    }

    /// <summary>
    /// Location-aware variant that validates members before handing off to the protected location
    /// constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal InfExprMultiply(
        InfExprExpression left,
        InfExprOperator @operator,
        InfExprExpression right,
        ref LocationInfo locationInfo) : this(
            ref locationInfo,
            MemberValidation(left, @operator, right) ? left : default,
            @operator,
            right)
    {
    }

    /// <summary>
    /// No checks here; members and location go directly to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfExprMultiply(
        ref LocationInfo locationInfo,
        InfExprExpression left,
        InfExprOperator @operator,
        InfExprExpression right) : base(
            ref locationInfo,
            left,
            @operator,
            right)
    {
    }

    /// <summary>
    /// Node with a location and error flag but no children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfExprMultiply(
        ref LocationInfo locationInfo,
        bool isError) : base(
            ref locationInfo,
            isError)
    {
    }

#pragma warning disable IDE1006
    /// <summary>
    /// Error node wrapping raw text atoms, created by NodeFactory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal InfExprMultiply(Sequence<PlainAtom> text) : base(text)
    {
    }
#pragma warning restore IDE1006

    /// <summary>
    /// Error node from a location only, with the error flag fixed at true; NodeFactory creates it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Style", "IDE1006")]
    protected internal InfExprMultiply(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected InfExprMultiply(PlainAtom node) : base(node) {}

    /// <summary>
    /// Matches the Builder's TypeId.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType { get => InfExprConstants.Multiply; }

    /// <summary>
    /// Maps a position to a child for generic traversal (0 → Left, 1 → Operator, 2 → Right) in step
    /// with SlotCount of 3.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(Left);
            case 1:
                return slot.Fill(Operator);
            case 2:
                return slot.Fill(Right);
            default:
                // Indexes below 0 or above 2 throw.
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get => 3; }



    /// <summary>
    /// Factory instance to create instances of <c>InfExprMultiply</c>.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<InfExprMultiply, Builder> Factory
    {
        get => factory ?? (factory = new NodeFactory());
    }

    /// <summary>
    /// Redirects the base class's copy request to Copy so that the result keeps the concrete
    /// InfExprMultiply type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override InfExprBinaryOperation CopyBinaryOperation(
        InfExprExpression left,
        InfExprExpression right,
        ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);



    /// <summary>
    /// Same redirection for the generic base form.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override InfExprBinaryOperation<InfExprOperator> CopyBinaryOperationʾ1(
        InfExprExpression left,
        InfExprExpression right,
        ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);


    /// <summary>
    /// Copies the current instance optionally changing the value of its members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public InfExprMultiply Copy(
        InfExprExpression left = default,
        InfExprExpression right = default,
        ICopyTrackerTokenSource trackerTokenSource = default)
    {
        // Null arguments fall back to the existing children, so Copy cannot set a child to null.
        // The operator is never replaced here.
        var result = InfExprEmit.Instance.CreateMultiply(
            left ?? Left,
            Operator,
            right ?? Right);
        // Records the relationship between this node and the copy using the given token source.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Applies the context to every child, the operator included, and skips copy tracking.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        var result = InfExprEmit.Instance.CreateMultiply(
            ctx.Apply(Left),
            ctx.Apply(Operator),
            ctx.Apply(Right));
        return result;
    }

    #region [Factory] Subclass
    /// <summary>
    /// Gives the generic Factory its error-node and builder creation for this type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory: Factory<InfExprMultiply, AstBuilder> {
        protected override InfExprMultiply CreateErrorNode(ref LocationInfo location) => new InfExprMultiply(ref location);

#pragma warning disable IDE1006
        protected override InfExprMultiply CreateErrorNode(Sequence<PlainAtom> text) => new InfExprMultiply(text);
#pragma warning restore IDE1006

        public override AstBuilder CreateBuilder(InfExprMultiply node)
            => new AstBuilder(node);
    }
    #endregion

    #region Serializer
    /// <summary>
    /// Serializer for <c>InfExprMultiply</c> compund node.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : Compound.CompoundSerializer<InfExprMultiply>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        /// <summary>
        /// Written in the order Left, Operator, Right, which CreateObject must read in the same
        /// sequence.
        /// </summary>
        protected override void WriteChildren(
            InfExprMultiply node,
            SerializerContext ctx)
        {
            ctx.Write(node.Left);
            ctx.Write(node.Operator);
            ctx.Write(node.Right);
        }

        /// <summary>
        /// Casts each read back to its child type and uses the unchecked constructor, so loaded
        /// nodes bypass MemberValidation.
        /// </summary>
        protected override InfExprMultiply CreateObject(
            SerializerContext ctx) =>
            new InfExprMultiply(
                (InfExprExpression) ctx.Read(),
                (InfExprOperator) ctx.Read(),
                (InfExprExpression) ctx.Read(),
                default);
    }
    #endregion

    #region Builder
    /// <summary>
    /// Builder for nodes of type <c>InfExprMultiply</c>.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<InfExprMultiply>
    {
        /// <summary>
        /// Each holds an operand value or a nested builder. The builder has no operator field;
        /// BuildImpl takes the operator from the origin or from InfExprEmit.Multiply.
        /// </summary>
        Member<InfExprExpression> left;
        Member<InfExprExpression> right;

        /// <summary>
        /// Initializes a new builder instance.
        /// </summary>
        public Builder(InfExprMultiply origin = default) : base(origin) {
            // Pre-filling from the origin lets a build change only the operands that were set.
            if (origin != null) {
                left.Value = origin.Left;
                right.Value = origin.Right;
            }
        }

        /// <summary>
        /// Gets the type id of this node.
        /// </summary>
        public override int TypeId { get => InfExprConstants.Multiply; }
        /// <summary>
        /// Assigning null throws, so an operand may be unset but never explicitly null.
        /// </summary>
        public InfExprExpression Left {
            [ExcludeFromCodeCoverage]
            get => left.Value;
            [ExcludeFromCodeCoverage]
            set => left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this);
        }




        /// <summary>
        /// Returns a nested builder for the left operand, created through the factory if needed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: InfExprExpression
            where TBuilder: BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder(factory, ref left);


        /// <summary>
        /// Stores a nested builder in place of the left value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: InfExprExpression =>
                left.SetBuilder(builder, this);


        /// <summary>
        /// The ref-returning lambda points the proxy at this builder's field, so updates through
        /// the proxy land here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public MemberProxy<InfExprExpression> GetLeftSlot() => CreateMemberProxy<Builder, InfExprExpression>(
            this,
            builder => ref builder.left);

        public InfExprExpression Right {
            [ExcludeFromCodeCoverage]
            get => right.Value;
            [ExcludeFromCodeCoverage]
            set => right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this);
        }




        [ExcludeFromCodeCoverage]
        public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: InfExprExpression
            where TBuilder: BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder(factory, ref right);


        [ExcludeFromCodeCoverage]
        public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: InfExprExpression =>
                right.SetBuilder(builder, this);


        [ExcludeFromCodeCoverage]
        public MemberProxy<InfExprExpression> GetRightSlot() => CreateMemberProxy<Builder, InfExprExpression>(
            this,
            builder => ref builder.right);

        /// <summary>
        /// Resulting node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override InfExprMultiply BuildImpl()
        {
            // Copying from the origin keeps its operator and passes the builder's copy tracker
            // token.
            if (Origin != null)
            {
                return Origin.Copy(
                    left.GetValue(),
                    right.GetValue(),
                    CopyTrackerToken);
            }

            // A fresh node needs both operands. If one was never set, the resulting
            // ArgumentNullException is rethrown through GetMissingMemberException.
            try
            {
                return InfExprEmit.Instance.Multiply(
                    left.GetValue(),
                    right.GetValue(),
                    Comments);
            }
            catch (ArgumentNullException orig)
            {
                throw GetMissingMemberException(orig);
            }
        }
    }
    #endregion
}

}
