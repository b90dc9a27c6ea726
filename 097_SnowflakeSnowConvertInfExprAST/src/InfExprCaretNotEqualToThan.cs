namespace Snowflake.SnowConvert.InfExpr.AST;


/// <summary>
/// A binary "not equal" node whose three children are Left, Operator and Right, in that fixed order
/// for slots, serialization and replacement.
/// </summary>
public class InfExprCaretNotEqualToThan : InfExprBinaryOperation
{
    public const string NodeName = "CaretNotEqualToThan";
    /// <summary>
    /// Created lazily on first access to Factory, with no locking, so two threads may each build
    /// one instance.
    /// </summary>
    private static NodeFactory factory;
    private const long uniqueKey = 639276723443521994L;

    /// <generated />
    public InfExprOperator CaretNotEqualTo => Operator;

    /// <param name="left"> Expects types: [ InfExprExpression ]. </param>
    /// <param name="operator"> Expects types: [ InfExprOperator ]. </param>
    /// <param name="right"> Expects types: [ InfExprExpression ]. </param>
    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal InfExprCaretNotEqualToThan(InfExprExpression left, InfExprOperator @operator, InfExprExpression right)
        : this(MemberValidation(left, @operator, right) ? left : default, @operator, right, 0)
    {
    }

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(InfExprExpression left, InfExprOperator @operator, InfExprExpression right)
    {
        // Checks run in order Left, Operator, Right, so with several nulls only the first one is
        // named in the exception.
        var exMessage = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : default;

        if (exMessage != default)
        {
            throw new System.ArgumentNullException(exMessage, "InfExprCaretNotEqualToThan must not contain null members.");
        }

        // Always true when it returns; it exists so validation can run inside the constructor
        // initializer before the base constructor.
        return true;
    }

    /// <summary>
    ///     This is a terrible hack in order to avoid recursive method calls. This makes the copy-constructor for all types in the third
    ///     hierarchy level use a constructor that has nothing to do with the one in the second hierarchy level.
    /// </summary>
    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected InfExprCaretNotEqualToThan(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, int __filler) : base(left, @operator, right, 0)
    {
    }

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal InfExprCaretNotEqualToThan(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : default, @operator, right)
    {
    }

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected InfExprCaretNotEqualToThan(ref Zenletia.Common.AST.LocationInfo locationInfo, InfExprExpression left, InfExprOperator @operator, InfExprExpression right)
        : base(ref locationInfo, left, @operator, right)
    {
    }

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected InfExprCaretNotEqualToThan(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    ///     Error recovery constructor. Use it for creating missing nodes resulting from errors in the source program that were corrected
    ///     by an AST builder, that assigned position information and pose them as proxies of the actual source code fragment that could
    ///     not be parsed.
    /// </summary>
    /// <returns>
    ///     An error node with the suplied error messages attached.
    /// </returns>
    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal InfExprCaretNotEqualToThan(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    ///     Error recovery constructor. Use it for creating missing nodes resulting from errors in the source program that were corrected
    ///     by an AST builder, that assigned position information and pose them as proxies of the actual source code fragment that could
    ///     not be parsed.
    /// </summary>
    /// <returns>
    ///     An error node with the suplied error messages attached.
    /// </returns>
    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal InfExprCaretNotEqualToThan(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    /// <summary>
    ///     Error recovery constructor. Use it for creating missing nodes resulting from errors in the source program that were corrected
    ///     by an AST builder, that assigned position information and pose them as proxies of the actual source code fragment that could
    ///     not be parsed.
    /// </summary>
    /// <returns>
    ///     An error node with the suplied error messages attached.
    /// </returns>
    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected InfExprCaretNotEqualToThan(Zenletia.Common.AST.PlainAtom node) : base(node)
    {
    }

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => InfExprConstants.CaretNotEqualToThan;

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        // Slot order 0 Left, 1 Operator, 2 Right must match SlotCount and the order used by the
        // serializer; any other index throws.
        return index switch
        {
            0 => slot.Fill(Left),
            1 => slot.Fill(Operator),
            2 => slot.Fill(Right),
            _ => throw new System.ArgumentException("Index out of bounds")
        };
    }

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<InfExprCaretNotEqualToThan, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override InfExprBinaryOperation CopyBinaryOperation
        (InfExprExpression left, InfExprExpression right, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        => Copy(left, right, trackerTokenSource);

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override InfExprBinaryOperation<InfExprOperator> CopyBinaryOperationʾ1
        (InfExprExpression left, InfExprExpression right, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        => Copy(left, right, trackerTokenSource);

    /// <summary>
    ///     Creates a copy of the receiver node with an optional set of replacements.
    /// </summary>
    /// <param name="left"> Expects types: [ InfExprExpression ]. </param>
    /// <param name="right"> Expects types: [ InfExprExpression ]. </param>
    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public InfExprCaretNotEqualToThan Copy
        (InfExprExpression left = default, InfExprExpression right = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
    {
        // A null argument keeps the current child, so Copy() with no arguments rebuilds an equal
        // node; the operator is never replaced here.
        var result = InfExprEmit.Instance.CreateCaretNotEqualToThan(left ?? Left, Operator, right ?? Right);
        TrackCopy(result, trackerTokenSource);

        return result;
    }

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        => InfExprEmit.Instance.CreateCaretNotEqualToThan(ctx.Apply(Left), ctx.Apply(Operator), ctx.Apply(Right));

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<InfExprCaretNotEqualToThan, Builder>
    {
        /// <summary>
        /// Error nodes built here carry location or raw text only and skip MemberValidation, so
        /// their members may be null.
        /// </summary>
        protected override InfExprCaretNotEqualToThan CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new InfExprCaretNotEqualToThan(ref location);

        protected override InfExprCaretNotEqualToThan CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new InfExprCaretNotEqualToThan(text);

        /// <generated />
        public override Builder CreateBuilder(InfExprCaretNotEqualToThan node) => new Builder(node);
    }

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<InfExprCaretNotEqualToThan>
    {
        /// <summary>
        /// This key identifies the node type in serialized data, so changing it makes previously
        /// written streams unreadable as this type.
        /// </summary>
        public override long Key => uniqueKey;

        /// <generated />
        protected override void WriteChildren(InfExprCaretNotEqualToThan node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Left);
            ctx.Write(node.Operator);
            ctx.Write(node.Right);
        }

        /// <generated />
        protected override InfExprCaretNotEqualToThan CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            => new InfExprCaretNotEqualToThan((InfExprExpression)ctx.Read(), (InfExprOperator)ctx.Read(), (InfExprExpression)ctx.Read(), 0);
    }

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<InfExprCaretNotEqualToThan>
    {
        private Zenletia.Common.AST.BaseBuilder.Member<InfExprExpression> left;
        private Zenletia.Common.AST.BaseBuilder.Member<InfExprExpression> right;

        /// <generated />
        public Builder(InfExprCaretNotEqualToThan origin = default) : base(origin)
        {
            // A builder without an origin starts with empty members, and BuildImpl then reports
            // whichever one is still unset.
            if (origin != null)
            {
                left.Value = origin.Left;
                right.Value = origin.Right;
            }
        }

        /// <generated />
        public override int TypeId => InfExprConstants.CaretNotEqualToThan;

        /// <generated />
        public InfExprExpression Left
        {
            get => left.Value;
            // Null is refused here so a missing child shows up at assignment rather than later at
            // build time.
            set => left.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Left value can't be null."), this);
        }

        public TBuilder GetLeftBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode : InfExprExpression
            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            => GetBuilder(factory, ref left);

        public void SetLeftBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode : InfExprExpression
            => left.SetBuilder(builder, this);

        /// <summary>
        /// Returns a proxy bound by reference to the left field, so writes through it change this
        /// builder's member.
        /// </summary>
        public Zenletia.Common.AST.MemberProxy<InfExprExpression> GetLeftSlot()
            => CreateMemberProxy(this, x => ref x.left);

        /// <generated />
        public InfExprExpression Right
        {
            get => right.Value;
            set => right.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Right value can't be null."), this);
        }

        public TBuilder GetRightBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode : InfExprExpression
            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            => GetBuilder(factory, ref right);

        public void SetRightBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode : InfExprExpression
            => right.SetBuilder(builder, this);

        public Zenletia.Common.AST.MemberProxy<InfExprExpression> GetRightSlot()
            => CreateMemberProxy(this, x => ref x.right);

        /// <generated />
        protected override InfExprCaretNotEqualToThan BuildImpl()
        {
            // With an origin the result is a copy that keeps the origin's operator and feeds the
            // copy tracker, instead of creating a fresh node.
            if (Origin != default)
            {
                return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
            }

            try
            {
                // The comments collected on the builder are attached only on this path, not when
                // copying from an origin.
                return InfExprEmit.Instance.CaretNotEqualToThan(left.GetValue(), right.GetValue(), Comments);
            }
            catch (System.ArgumentNullException e)
            {
                // A null child from the factory turns into a missing-member error that the builder
                // framework reports.
                throw GetMissingMemberException(e);
            }
        }
    }
}
