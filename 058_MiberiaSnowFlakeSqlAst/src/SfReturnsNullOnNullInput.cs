/*
 * Represents a routine characteristic made of three keywords, Returns, Null and On, followed by a
 * nested SfNullInput node. The internal constructors reject any null member before the base
 * constructor runs, while the protected ones only store the members. Copy, Replace and the Builder
 * all emit new nodes through SfEmit. The Copy overload can swap in a different NullInput while
 * keeping the three keywords. The Builder has one member of its own, NullInput, which it holds
 * either as a ready value or as a child builder, and it resolves that member the same way whether
 * or not it started from an existing node.
 */
namespace Miberia.SnowFlake.Sql.Ast;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

public class SfReturnsNullOnNullInput
  : SfCompound
  , ISqlRoutineCharacteristic
{
  public const string NodeName = "ReturnsNullOnNullInput";

  public readonly SqlKeyword Returns;
  public readonly SqlKeyword Null;
  public readonly SqlKeyword On;
  public readonly SfNullInput NullInput;
#pragma warning disable CS8618
  [ExcludeFromCodeCoverage]
  internal SfReturnsNullOnNullInput(SqlKeyword returns, SqlKeyword @null, SqlKeyword on, SfNullInput nullInput)
    : this(MemberValidation(returns, @null, on, nullInput) ? returns : null, @null, on, nullInput, 0)
  {
  }

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(SqlKeyword returns, SqlKeyword @null, SqlKeyword on, SfNullInput nullInput)
  {
    // Members are checked in declaration order and only the first null is named. For example, if
    // On and NullInput are both null, the exception names On.
    string? paramName = returns == null ? "Returns" : @null == null ? "Null" : on == null ? "On" : nullInput == null ? "NullInput" : null;

    if (paramName != null)
    {
      throw new System.ArgumentNullException(paramName, "SfReturnsNullOnNullInput must not contain null members.");
    }
    return true;
  }

  /// <summary>
  /// Stores the four members without validation. The int parameter only tells this overload apart
  /// from the validating one.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SfReturnsNullOnNullInput(
    SqlKeyword returns, SqlKeyword @null, SqlKeyword on, SfNullInput nullInput, int __filler)
    : base(0)
  {
    this.Returns = returns;
    this.Null = @null;
    this.On = on;
    this.NullInput = nullInput;
  }
#pragma warning restore CS8618

  [ExcludeFromCodeCoverage]
  internal SfReturnsNullOnNullInput(
      SqlKeyword returns, SqlKeyword @null, SqlKeyword on, SfNullInput nullInput, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(returns, @null, on, nullInput) ? returns : null, @null, on, nullInput)
  {
  }

  [ExcludeFromCodeCoverage]
  protected SfReturnsNullOnNullInput(
      ref LocationInfo locationInfo, SqlKeyword returns, SqlKeyword @null, SqlKeyword on, SfNullInput nullInput)
    : base(ref locationInfo, false)
  {
    this.Returns = returns;
    this.Null = @null;
    this.On = on;
    this.NullInput = nullInput;
  }
#pragma warning restore CS8618

  [ExcludeFromCodeCoverage]
  protected SfReturnsNullOnNullInput(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
  [ExcludeFromCodeCoverage]
  protected internal SfReturnsNullOnNullInput(Sequence<PlainAtom> text) : base(text) { }
  [ExcludeFromCodeCoverage]
  protected internal SfReturnsNullOnNullInput(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
  [ExcludeFromCodeCoverage]
  protected SfReturnsNullOnNullInput(PlainAtom node) : base(node) { }

  [ExcludeFromCodeCoverage]
  protected override int AstType { get { return SfConstants.ReturnsNullOnNullInput; } }

  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    // Slots follow declaration order: 0 is Returns, 1 is Null, 2 is On and 3 is NullInput.
    // SlotCount must stay 4 to match.
    if (index == 0)
    {
      return slot.Fill(this.Returns);
    }
    if (index == 1)
    {
      return slot.Fill(this.Null);
    }
    if (index == 2)
    {
      return slot.Fill(this.On);
    }
    if (index == 3)
    {
      return slot.Fill(this.NullInput);
    }
    throw new System.ArgumentException("Index out of bounds");
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount { get { return 4; } }

  private static NodeFactory? factory;

  [ExcludeFromCodeCoverage]
  public static Factory<SfReturnsNullOnNullInput, Builder> Factory
  {
    get { return factory ?? (factory = new NodeFactory()); }
  }

  [ExcludeFromCodeCoverage]
  private class NodeFactory
    : Factory<SfReturnsNullOnNullInput, Builder>
  {
    protected override SfReturnsNullOnNullInput CreateErrorNode(
      ref LocationInfo location)
    {
      return new SfReturnsNullOnNullInput(ref location);
    }

    protected override SfReturnsNullOnNullInput CreateErrorNode(
      Sequence<PlainAtom> text)
    {
      return new SfReturnsNullOnNullInput(text);
    }

    public override Builder CreateBuilder(SfReturnsNullOnNullInput node)
    {
      return new Builder(node);
    }
  }

  /// <summary>
  /// Passing no nullInput, or null, reuses this node's NullInput, while the three keywords are
  /// always reused as they are. The result is linked to this node through TrackCopy.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public SfReturnsNullOnNullInput Copy(SfNullInput? nullInput = null, ICopyTrackerTokenSource? trackerTokenSource = null)
  {
    var result = SfEmit.Instance.CreateReturnsNullOnNullInput(Returns, Null, On, nullInput ?? NullInput);
    base.TrackCopy(result, trackerTokenSource);
    return result;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    return SfEmit.Instance.CreateReturnsNullOnNullInput(ctx.Apply(Returns), ctx.Apply(Null), ctx.Apply(On), ctx.Apply(NullInput));
  }

  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer
    : CompoundSerializer<SfReturnsNullOnNullInput>
  {
    public override long Key { get { return SfReturnsNullOnNullInput.uniqueKey; } }
    protected override void WriteChildren(SfReturnsNullOnNullInput node, SerializerContext ctx)
    {
      ctx.Write(node.Returns);
      ctx.Write(node.Null);
      ctx.Write(node.On);
      ctx.Write(node.NullInput);
    }

    protected override SfReturnsNullOnNullInput CreateObject(SerializerContext ctx)
    {
      // Reads the four children in the order WriteChildren wrote them, relying on left-to-right
      // evaluation of the Read calls. This constructor skips MemberValidation.
      return new SfReturnsNullOnNullInput((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SfNullInput)ctx.Read(), 0);
    }
  }
  private const long uniqueKey = 639276724022734294L;

  [ExcludeFromCodeCoverage]
  public class Builder
    : CompoundBuilder<SfReturnsNullOnNullInput>
  {
    /// <summary>
    /// Seeding the member from the origin means NullInput reads back the origin's child until it is
    /// replaced.
    /// </summary>
    public Builder(SfReturnsNullOnNullInput? origin = null)
      : base(origin)
    {
      if (origin != null)
      {
        nullInput.Value = origin.NullInput;
      }
    }

    public override int TypeId { get { return SfConstants.ReturnsNullOnNullInput; } }

    /// <summary>
    /// Holds NullInput either as a value or as a child builder. BuildImpl prefers the child
    /// builder's output when one is set and falls back to the value otherwise.
    /// </summary>
    private BaseBuilder.Member<SfNullInput> nullInput;

    public SfNullInput NullInput
    {
      get { return nullInput.Value; }
      // A null value is rejected with an ArgumentNullException for the parameter value.
      set { nullInput.SetValue(value ?? throw new System.ArgumentNullException("value", "NullInput value can't be null."), this); }
    }

    public TBuilder GetNullInputBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
    where TNode : SfNullInput
    where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SfNullInput, TNode, TBuilder>(factory, ref nullInput);
    }

    public void SetNullInputBuilder<TNode>(IAstBuilder<TNode> builder)
    where TNode : SfNullInput
    {
      nullInput.SetBuilder(builder, this);
    }

    /// <summary>
    /// The ref-returning lambda gives the proxy the builder's own field rather than a copy of its
    /// current value.
    /// </summary>
    public MemberProxy<SfNullInput> GetNullInputSlot()
    {
      return CreateMemberProxy<Builder, SfNullInput>(this, (Builder builder) => ref builder.nullInput);
    }

    protected override SfReturnsNullOnNullInput BuildImpl()
    {
      // With an origin, the result is the origin's Copy with the resolved NullInput. Returns, Null
      // and On therefore come from the origin, while NullInput may differ.
      if (Origin != null)
      {
        return Origin.Copy((this.nullInput.Builder?.Build()) ?? this.nullInput.Value, base.CopyTrackerToken);
      }

      // Without an origin, only the resolved NullInput and the collected comments go to SfEmit. An
      // ArgumentNullException from that call is rethrown as the builder's missing-member
      // exception.
      try
      {
        return SfEmit.Instance.ReturnsNullOnNullInput
        (
          (this.nullInput.Builder?.Build()) ?? this.nullInput.Value,
          base.Comments
        );
      }
      catch (System.ArgumentNullException ex)
      {
        throw GetMissingMemberException(ex);
      }
    }
  }
}
