/*
 * Models a multiplication expression as an immutable tree node with three children in a fixed
 * order: left operand, operator, right operand. Nodes are created through validating constructors,
 * copied with Copy, rewritten with Replace, serialized by the nested Serializer, and assembled
 * piecewise by the nested Builder. Internal constructors check for null members first and then
 * chain to protected constructors that do no checks, and deserialization uses the unchecked path
 * directly. The Builder either copies its origin node through Copy or asks InfExprEmit for a fresh
 * node. Serializer writes the children in the same order that CreateObject reads them back.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using AstBuilder = Snowflake.SnowConvert.InfExpr.AST.InfExprDiv.Builder;
using ISerializerDelegate = Zenletia.Common.Serialization.ISerializerDelegate;

namespace Snowflake.SnowConvert.InfExpr.AST
{

public class InfExprDiv: InfExprBinaryOperation
{
    public const string NodeName = "Div";

    /// <summary>
    /// Cached factory instance; the Factory property creates it on first access and returns the
    /// same instance afterward.
    /// </summary>
    static NodeFactory factory;

    /// <summary>
    /// Returned by Serializer.Key to tag serialized Div nodes.
    /// </summary>
    const long uniqueKey = 639276723443500832L;

    /// <summary>
    /// Exposes the inherited Operator under the division-specific name.
    /// </summary>
    public InfExprOperator Divide { get => Operator; }

    /// <summary>
    /// MemberValidation runs inside the first argument expression, so a null member throws before
    /// any base constructor executes; the trailing default selects the unchecked overload that
    /// takes an int.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal InfExprDiv(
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
    /// Checks members in the order Left, Operator, Right and reports only the first null one; e.g.
    /// a non-null left with a null operator and a null right throws with parameter name "Operator".
    /// It returns true only so it can be used inside a conditional expression.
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
            throw new ArgumentNullException(name, "InfExprDiv must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Unchecked constructor; the int parameter only separates this overload from the validating
    /// one with the same three node parameters. Serializer.CreateObject calls it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfExprDiv(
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
    /// Validating overload that also records a source location; the null checks run before the
    /// location-taking protected constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal InfExprDiv(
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
    /// Passes members and location straight to the base constructor without null checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfExprDiv(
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
    /// Builds a node that has only a location and an error flag and no children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfExprDiv(
        ref LocationInfo locationInfo,
        bool isError) : base(
            ref locationInfo,
            isError)
    {
    }

#pragma warning disable IDE1006
    /// <summary>
    /// Error node made from raw text atoms; NodeFactory.CreateErrorNode uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal InfExprDiv(Sequence<PlainAtom> text) : base(text)
    {
    }
#pragma warning restore IDE1006

    /// <summary>
    /// Error node made from a location alone, with the error flag always true;
    /// NodeFactory.CreateErrorNode uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [SuppressMessage("Style", "IDE1006")]
    protected internal InfExprDiv(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected InfExprDiv(PlainAtom node) : base(node) {}

    /// <summary>
    /// Same id the Builder reports as TypeId.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType { get => InfExprConstants.Div; }

    /// <summary>
    /// Exposes children by position for generic traversal: 0 is Left, 1 is Operator, 2 is Right.
    /// This range must agree with SlotCount.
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
                // Any index outside 0–2, negative ones included, is rejected.
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get => 3; }



    /// <summary>
    /// Factory instance to create instances of <c>InfExprDiv</c>.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<InfExprDiv, Builder> Factory
    {
        get => factory ?? (factory = new NodeFactory());
    }

    /// <summary>
    /// The base-class copy hooks forward to Copy, so a copy made through InfExprBinaryOperation
    /// still yields an InfExprDiv.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override InfExprBinaryOperation CopyBinaryOperation(
        InfExprExpression left,
        InfExprExpression right,
        ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);



    [ExcludeFromCodeCoverage]
    protected override InfExprBinaryOperation<InfExprOperator> CopyBinaryOperationʾ1(
        InfExprExpression left,
        InfExprExpression right,
        ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);


    /// <summary>
    /// Copies the current instance optionally changing the value of its members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public InfExprDiv Copy(
        InfExprExpression left = default,
        InfExprExpression right = default,
        ICopyTrackerTokenSource trackerTokenSource = default)
    {
        // A null argument keeps the current child, so Copy can never clear a member, and the
        // operator is always carried over unchanged; Copy() with no arguments duplicates the node.
        var result = InfExprEmit.Instance.CreateDiv(
            left ?? Left,
            Operator,
            right ?? Right);
        // Links the new node to this one through the token source.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Unlike Copy, this rewrites the operator as well and records no copy tracking.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        var result = InfExprEmit.Instance.CreateDiv(
            ctx.Apply(Left),
            ctx.Apply(Operator),
            ctx.Apply(Right));
        return result;
    }

    #region [Factory] Subclass
    /// <summary>
    /// Supplies error nodes and builders to the generic Factory base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory: Factory<InfExprDiv, AstBuilder> {
        protected override InfExprDiv CreateErrorNode(ref LocationInfo location) => new InfExprDiv(ref location);

#pragma warning disable IDE1006
        protected override InfExprDiv CreateErrorNode(Sequence<PlainAtom> text) => new InfExprDiv(text);
#pragma warning restore IDE1006

        public override AstBuilder CreateBuilder(InfExprDiv node)
            => new AstBuilder(node);
    }
    #endregion

    #region Serializer
    /// <summary>
    /// Serializer for <c>InfExprDiv</c> compund node.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : Compound.CompoundSerializer<InfExprDiv>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        /// <summary>
        /// The order Left, Operator, Right must match the reads in CreateObject.
        /// </summary>
        protected override void WriteChildren(
            InfExprDiv node,
            SerializerContext ctx)
        {
            ctx.Write(node.Left);
            ctx.Write(node.Operator);
            ctx.Write(node.Right);
        }

        /// <summary>
        /// Reads the children back in write order and calls the unchecked constructor, so no null
        /// validation runs during deserialization.
        /// </summary>
        protected override InfExprDiv CreateObject(
            SerializerContext ctx) =>
            new InfExprDiv(
                (InfExprExpression) ctx.Read(),
                (InfExprOperator) ctx.Read(),
                (InfExprExpression) ctx.Read(),
                default);
    }
    #endregion

    #region Builder
    /// <summary>
    /// Builder for nodes of type <c>InfExprDiv</c>.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<InfExprDiv>
    {
        /// <summary>
        /// Hold either a value or a nested builder for each operand. There is no operator member,
        /// so the operator comes from the origin or from InfExprEmit.Div.
        /// </summary>
        Member<InfExprExpression> left;
        Member<InfExprExpression> right;

        /// <summary>
        /// Initializes a new builder instance.
        /// </summary>
        public Builder(InfExprDiv origin = default) : base(origin) {
            // Seeding from origin means BuildImpl returns a copy in which only the members set on
            // the builder differ.
            if (origin != null) {
                left.Value = origin.Left;
                right.Value = origin.Right;
            }
        }

        /// <summary>
        /// Gets the type id of this node.
        /// </summary>
        public override int TypeId { get => InfExprConstants.Div; }
        /// <summary>
        /// The setter rejects null, so a member can be left unset but never set to null.
        /// </summary>
        public InfExprExpression Left {
            [ExcludeFromCodeCoverage]
            get => left.Value;
            [ExcludeFromCodeCoverage]
            set => left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this);
        }




        /// <summary>
        /// Gets or creates a nested builder for the left operand through the given factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: InfExprExpression
            where TBuilder: BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder(factory, ref left);


        /// <summary>
        /// Replaces any stored left value with the given nested builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: InfExprExpression =>
                left.SetBuilder(builder, this);


        /// <summary>
        /// The lambda returns a reference to this builder's own field, so writes through the proxy
        /// update this builder.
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
        protected override InfExprDiv BuildImpl()
        {
            // With an origin, the copy keeps the origin's operator and carries the copy tracker
            // token.
            if (Origin != null)
            {
                return Origin.Copy(
                    left.GetValue(),
                    right.GetValue(),
                    CopyTrackerToken);
            }

            // Without an origin, both operands must be set. A missing one surfaces as
            // ArgumentNullException, which is converted through GetMissingMemberException.
            try
            {
                return InfExprEmit.Instance.Div(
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
