/*
 * Supplies the machinery for the assignment node: null-checked construction, a factory for error
 * nodes and builders, a serializer, indexed child access, copying, replacement and a mutable
 * builder. Left, Operator and Right are readonly, so every change goes through Copy, Replace or
 * the Builder. Each of these ends in SsisExprEmit.Instance rather than calling a constructor
 * directly. The serializer writes the three children and reads them back in one fixed order, and
 * GetSlot exposes the same three by index.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.SsisExpr.AST;

public partial class SsisExprAssignment
{
  /// <summary>
  /// Creates error nodes, either from a source location or from raw text, and builders seeded from
  /// an existing node.
  /// </summary>
  [ExcludeFromCodeCoverage]
  private class NodeFactory: Factory<SsisExprAssignment,Builder>
  { 
    protected override SsisExprAssignment CreateErrorNode(ref LocationInfo location)
      => new SsisExprAssignment(ref location);

    protected override SsisExprAssignment CreateErrorNode(Sequence<PlainAtom> text)
      => new SsisExprAssignment(text);

    public override Builder CreateBuilder(SsisExprAssignment node)
      => new Builder(node);
  }

  [ExcludeFromCodeCoverage]
  [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
  internal class Serializer: CompoundSerializer<SsisExprAssignment>
  {
    /// <summary>
    /// Returns the uniqueKey constant declared in the other part of this class.
    /// </summary>
    public override long Key { get { return uniqueKey; } }

    protected override void WriteChildren (SsisExprAssignment node, SerializerContext ctx)
    {
      ctx.Write(node.Left);
      ctx.Write(node.Operator);
      ctx.Write(node.Right);
    }

    /// <summary>
    /// Reads the children in the order WriteChildren wrote them. C# evaluates arguments left to
    /// right, so the first Read yields Left. It uses the unchecked constructor, so no null check
    /// runs here.
    /// </summary>
    protected override SsisExprAssignment CreateObject (SerializerContext ctx)
      => new SsisExprAssignment((SsisExprExpression)ctx.Read(), (SsisExprOperator)ctx.Read(), (SsisExprExpression)ctx.Read(), 0);
  }

  private static SsisExprAssignment.NodeFactory factory;

  /// <summary>
  /// MemberValidation runs inside the chained call, so a null member throws before the base stores
  /// anything. The conditional always yields left, because validation either throws or returns
  /// true.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal SsisExprAssignment (SsisExprExpression left, SsisExprOperator @operator, SsisExprExpression right) : this (MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
  {
  }

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation (SsisExprExpression left, SsisExprOperator @operator, SsisExprExpression right)
  {
    // Checks in the order Left, Operator, Right and reports only the first null. For example, a
    // non-null left with a null operator names Operator even if right is also null.
    string name = left is null ? nameof(Left) : @operator is null ? nameof(Operator) : right is null ? nameof(Right) : null;
    if (name != null) {
      throw new ArgumentNullException(name, "SsisExprAssignment must not contain null members.");
    }

    return true;
  }

  /// <summary>
  /// The int only selects this overload, which skips MemberValidation; both the serializer and the
  /// checked constructor above end here.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SsisExprAssignment (SsisExprExpression left, SsisExprOperator @operator, SsisExprExpression right, int __filler) : base (left, @operator, right, 0)
  {
  }

  [ExcludeFromCodeCoverage]
  internal SsisExprAssignment (SsisExprExpression left, SsisExprOperator @operator, SsisExprExpression right, ref LocationInfo locationInfo) : this (ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

  [ExcludeFromCodeCoverage]
  protected SsisExprAssignment (ref LocationInfo locationInfo, SsisExprExpression left, SsisExprOperator @operator, SsisExprExpression right) : base (ref locationInfo, left, @operator, right) {}

  [ExcludeFromCodeCoverage]
  protected SsisExprAssignment (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) {}

  [ExcludeFromCodeCoverage]
  protected internal SsisExprAssignment (Sequence<PlainAtom> text) : base (text) {}

  [ExcludeFromCodeCoverage]
  protected internal SsisExprAssignment (ref LocationInfo locationInfo) : base (ref locationInfo, true) {}

  [ExcludeFromCodeCoverage]
  protected SsisExprAssignment (PlainAtom node) : base (node) {}

  [ExcludeFromCodeCoverage]
  protected override int AstType
  {
    get {
      return SsisExprConstants.Assignment;
    }
  }

  /// <summary>
  /// Maps index 0, 1 and 2 to Left, Operator and Right, matching SlotCount; any other index, such
  /// as 3, throws ArgumentException.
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
        throw new ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount
  {
    get {
      return 3;
    }
  }

  [ExcludeFromCodeCoverage]
  public static new Factory<SsisExprAssignment,Builder> Factory
  {
    get {
      // The NodeFactory is created on the first read and reused afterwards.
      return factory ?? (factory = new NodeFactory());
    }
  }

  /// <summary>
  /// Both inherited copy hooks route to the one typed Copy, so a copy made through either base
  /// reference is still an SsisExprAssignment.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override SsisExprBinaryOperation CopyBinaryOperation (SsisExprExpression left, SsisExprExpression right, ICopyTrackerTokenSource trackerTokenSource)
    => Copy(left, right, trackerTokenSource);

  [ExcludeFromCodeCoverage]
  protected override SsisExprBinaryOperation<SsisExprOperator> CopyBinaryOperationʾ1 (SsisExprExpression left, SsisExprExpression right, ICopyTrackerTokenSource trackerTokenSource)
    => Copy(left, right, trackerTokenSource);

  /// <summary>
  /// A null argument keeps the current child, so Copy() with no arguments duplicates the node.
  /// Operator is always reused, since there is no parameter to change it. TrackCopy receives the
  /// new node and the optional token source.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public SsisExprAssignment Copy(SsisExprExpression left = null, SsisExprExpression right = null, ICopyTrackerTokenSource trackerTokenSource = null)
  {
    SsisExprAssignment node = SsisExprEmit.Instance.CreateAssignment(left ?? Left, Operator, right ?? Right);
    TrackCopy(node, trackerTokenSource);
    return node;
  }

  /// <summary>
  /// Unlike Copy, this applies the context to the operator as well, so a replacer can swap it.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override Compound Replace (ReplacerContext ctx)
    => SsisExprEmit.Instance.CreateAssignment(ctx.Apply(Left), ctx.Apply(Operator), ctx.Apply(Right));

  /// <summary>
  /// Holds only Left and Right; the operator is not a builder member.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<SsisExprAssignment>
  {
    private Member<SsisExprExpression> left;
    private Member<SsisExprExpression> right;

    public Builder (SsisExprAssignment origin = null) : base (origin)
    {
      if (origin != null)
      {
        this.left.Value = origin.Left;
        this.right.Value = origin.Right;
      }
    }

    public override int TypeId
    {
      get { return SsisExprConstants.Assignment; }
    }

    public SsisExprExpression Left
    {
      get {
        return this.left.Value;
      }
      set {
        // Null is rejected here at once with an ArgumentNullException.
        this.left.SetValue(value ?? throw new System.ArgumentNullException("value", "Left value can't be null."), this);
      }
    }

    public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SsisExprExpression
      where TBuilder: BaseBuilder, IAstBuilder<TNode>
      => GetBuilder(factory, ref this.left);

    public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : SsisExprExpression
      => this.left.SetBuilder(builder, this);

    /// <summary>
    /// The static lambda returns a ref to this builder's left field, so the proxy reads and writes
    /// the builder's own member.
    /// </summary>
    public MemberProxy<SsisExprExpression> GetLeftSlot()
      => CreateMemberProxy(this, static (Builder builder) => ref builder.left);

    public SsisExprExpression Right
    {
      get {
        return this.right.Value;
      }
      set {
        this.right.SetValue(value ?? throw new System.ArgumentNullException("value", "Right value can't be null."), this);
      }
    }

    public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SsisExprExpression
      where TBuilder: BaseBuilder, IAstBuilder<TNode>
      => GetBuilder(factory, ref this.right);

    public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : SsisExprExpression
      => this.right.SetBuilder(builder, this);

    public MemberProxy<SsisExprExpression> GetRightSlot()
      => CreateMemberProxy(this, static (Builder builder) => ref builder.right);

    /// <summary>
    /// With an origin, builds by copying it, which keeps the origin's operator and records the copy
    /// under CopyTrackerToken. Without an origin, emits a new node with the builder's comments. In
    /// that case an ArgumentNullException for an unset child becomes the builder's missing-member
    /// exception.
    /// </summary>
    protected override SsisExprAssignment BuildImpl()
    {

      if (Origin != null)
      {
        return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
      }

      try
      {
        return SsisExprEmit.Instance.Assignment(left.GetValue(), right.GetValue(), Comments);
      }
      catch (ArgumentNullException exception)
      {
        throw GetMissingMemberException(exception);
      }

    }
  }
}
