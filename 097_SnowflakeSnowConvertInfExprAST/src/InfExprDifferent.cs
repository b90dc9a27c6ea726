namespace Snowflake.SnowConvert.InfExpr.AST;


/// <summary>
/// A binary "not equal" node whose three children are Left, Operator and Right, in that fixed order
/// for slots, serialization and replacement.
/// </summary>
public class InfExprDifferent : InfExprBinaryOperation
{
    public const string NodeName = "Different";
    /// <summary>
    /// Set lazily by Factory without locking, so concurrent first use can create more than one
    /// instance.
    /// </summary>
    private static NodeFactory factory;
    private const long uniqueKey = 639276723443523791L;

    /// <generated />
    public InfExprOperator Different => Operator;

    /// <param name="left"> Expects types: [ InfExprExpression ]. </param>
    /// <param name="operator"> Expects types: [ InfExprOperator ]. </param>
    /// <param name="right"> Expects types: [ InfExprExpression ]. </param>
    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal InfExprDifferent(InfExprExpression left, InfExprOperator @operator, InfExprExpression right)
        : this(MemberValidation(left, @operator, right) ? left : default, @operator, right, 0)
    {
    }

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(InfExprExpression left, InfExprOperator @operator, InfExprExpression right)
    {
        // Only the first null in the order Left, Operator, Right is named in the exception.
        var exMessage = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : default;

        if (exMessage != default)
        {
            throw new System.ArgumentNullException(exMessage, "InfExprDifferent must not contain null members.");
        }

        // Returning true lets this call sit inside the constructor initializer, so the check runs
        // before the base constructor.
        return true;
    }

    /// <summary>
    ///     This is a terrible hack in order to avoid recursive method calls. This makes the copy-constructor for all types in the third
    ///     hierarchy level use a constructor that has nothing to do with the one in the second hierarchy level.
    /// </summary>
    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected InfExprDifferent(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, int __filler) : base(left, @operator, right, 0)
    {
    }

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal InfExprDifferent(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : default, @operator, right)
    {
    }

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected InfExprDifferent(ref Zenletia.Common.AST.LocationInfo locationInfo, InfExprExpression left, InfExprOperator @operator, InfExprExpression right)
        : base(ref locationInfo, left, @operator, right)
    {
    }

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected InfExprDifferent(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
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
    protected internal InfExprDifferent(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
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
    protected internal InfExprDifferent(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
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
    protected InfExprDifferent(Zenletia.Common.AST.PlainAtom node) : base(node)
    {
    }

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => InfExprConstants.Different;

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        // Slot order 0 Left, 1 Operator, 2 Right must match SlotCount and the serializer; any
        // other index throws.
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
    public static Zenletia.Common.AST.Factory<InfExprDifferent, Builder> Factory => factory ?? (factory = new NodeFactory());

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
    public InfExprDifferent Copy
        (InfExprExpression left = default, InfExprExpression right = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
    {
        // A null argument keeps the current child, so Copy() with no arguments rebuilds an equal
        // node; the operator always carries over.
        var result = InfExprEmit.Instance.CreateDifferent(left ?? Left, Operator, right ?? Right);
        TrackCopy(result, trackerTokenSource);

        return result;
    }

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        => InfExprEmit.Instance.CreateDifferent(ctx.Apply(Left), ctx.Apply(Operator), ctx.Apply(Right));

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<InfExprDifferent, Builder>
    {
        /// <summary>
        /// These error nodes skip member validation and may have null children.
        /// </summary>
        protected override InfExprDifferent CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new InfExprDifferent(ref location);

        protected override InfExprDifferent CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new InfExprDifferent(text);

        /// <generated />
        public override Builder CreateBuilder(InfExprDifferent node) => new Builder(node);
    }

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<InfExprDifferent>
    {
        /// <summary>
        /// This key ties serialized data to this node type and must stay distinct from the keys of
        /// other node types.
        /// </summary>
        public override long Key => uniqueKey;

        /// <generated />
        protected override void WriteChildren(InfExprDifferent node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Left);
            ctx.Write(node.Operator);
            ctx.Write(node.Right);
        }

        /// <generated />
        protected override InfExprDifferent CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            => new InfExprDifferent((InfExprExpression)ctx.Read(), (InfExprOperator)ctx.Read(), (InfExprExpression)ctx.Read(), 0);
    }

    /// <generated />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<InfExprDifferent>
    {
        private Zenletia.Common.AST.BaseBuilder.Member<InfExprExpression> left;
        private Zenletia.Common.AST.BaseBuilder.Member<InfExprExpression> right;

        /// <generated />
        public Builder(InfExprDifferent origin = default) : base(origin)
        {
            // Without an origin both members stay unset until they are assigned or built.
            if (origin != null)
            {
                left.Value = origin.Left;
                right.Value = origin.Right;
            }
        }

        /// <generated />
        public override int TypeId => InfExprConstants.Different;

        /// <generated />
        public InfExprExpression Left
        {
            get => left.Value;
            // Rejects null at assignment so the error points at the caller that set it.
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
        /// The proxy refers to the left field itself, so edits through it update this builder.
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
        protected override InfExprDifferent BuildImpl()
        {
            // Rebuilding from an origin copies it, keeping its operator and recording the copy,
            // instead of creating a new node.
            if (Origin != default)
            {
                return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
            }

            try
            {
                // Builder comments are attached only when the node is created fresh, not on the
                // origin copy path.
                return InfExprEmit.Instance.Different(left.GetValue(), right.GetValue(), Comments);
            }
            catch (System.ArgumentNullException e)
            {
                // Turns a null member into the framework's missing-member error.
                throw GetMissingMemberException(e);
            }
        }
    }
}
