/*
 * Represents a node made of two keywords, Null and Input, and nothing else. New nodes come from
 * SfEmit through Copy, Replace or the nested Builder. The internal constructors check both members
 * before storing them, while the protected ones only store them. GetSlot exposes the two children
 * in a fixed order, and the Serializer writes and reads them in that same order. The Factory is
 * created lazily and supplies error nodes and builders.
 */
namespace Miberia.SnowFlake.Sql.Ast;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

public class SfNullInput
  : SfCompound
{
  public const string NodeName = "NullInput";

  /// <summary>
  /// Both keyword fields are set only by a constructor, and the error-node constructors leave them
  /// null.
  /// </summary>
  public readonly SqlKeyword Null;
  public readonly SqlKeyword Input;
#pragma warning disable CS8618
  [ExcludeFromCodeCoverage]
  internal SfNullInput(SqlKeyword @null, SqlKeyword input)
    : this(MemberValidation(@null, input) ? @null : null, input, 0)
  {
  }

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(SqlKeyword @null, SqlKeyword input)
  {
    // Members are checked in order and only the first null is reported: if both are null, the
    // exception names Null.
    string? paramName = @null == null ? "Null" : input == null ? "Input" : null;

    if (paramName != null)
    {
      throw new System.ArgumentNullException(paramName, "SfNullInput must not contain null members.");
    }
    return true;
  }

  /// <summary>
  /// Stores the members without validation. The int parameter only tells this overload apart from
  /// the validating two-argument one.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SfNullInput(
    SqlKeyword @null, SqlKeyword input, int __filler)
    : base(0)
  {
    this.Null = @null;
    this.Input = input;
  }
#pragma warning restore CS8618

  [ExcludeFromCodeCoverage]
  internal SfNullInput(
      SqlKeyword @null, SqlKeyword input, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(@null, input) ? @null : null, input)
  {
  }

  [ExcludeFromCodeCoverage]
  protected SfNullInput(
      ref LocationInfo locationInfo, SqlKeyword @null, SqlKeyword input)
    : base(ref locationInfo, false)
  {
    this.Null = @null;
    this.Input = input;
  }
#pragma warning restore CS8618

  /// <summary>
  /// These constructors only call the base class and leave both keywords unset. NodeFactory uses
  /// the location and text overloads to build error nodes.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SfNullInput(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
  [ExcludeFromCodeCoverage]
  protected internal SfNullInput(Sequence<PlainAtom> text) : base(text) { }
  [ExcludeFromCodeCoverage]
  protected internal SfNullInput(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
  [ExcludeFromCodeCoverage]
  protected SfNullInput(PlainAtom node) : base(node) { }

  [ExcludeFromCodeCoverage]
  protected override int AstType { get { return SfConstants.NullInput; } }

  /// <summary>
  /// Index 0 is Null and index 1 is Input, and any other index throws. SlotCount must stay 2 for as
  /// long as this handles two indices.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    if (index == 0)
    {
      return slot.Fill(this.Null);
    }
    if (index == 1)
    {
      return slot.Fill(this.Input);
    }
    throw new System.ArgumentException("Index out of bounds");
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount { get { return 2; } }

  private static NodeFactory? factory;

  [ExcludeFromCodeCoverage]
  public static Factory<SfNullInput, Builder> Factory
  {
    get { return factory ?? (factory = new NodeFactory()); }
  }

  [ExcludeFromCodeCoverage]
  private class NodeFactory
    : Factory<SfNullInput, Builder>
  {
    protected override SfNullInput CreateErrorNode(
      ref LocationInfo location)
    {
      return new SfNullInput(ref location);
    }

    protected override SfNullInput CreateErrorNode(
      Sequence<PlainAtom> text)
    {
      return new SfNullInput(text);
    }

    public override Builder CreateBuilder(SfNullInput node)
    {
      return new Builder(node);
    }
  }

  [ExcludeFromCodeCoverage]
  public SfNullInput Copy(ICopyTrackerTokenSource? trackerTokenSource = null)
  {
    var result = SfEmit.Instance.CreateNullInput(Null, Input);
    base.TrackCopy(result, trackerTokenSource);
    return result;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    return SfEmit.Instance.CreateNullInput(ctx.Apply(Null), ctx.Apply(Input));
  }

  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer
    : CompoundSerializer<SfNullInput>
  {
    public override long Key { get { return SfNullInput.uniqueKey; } }
    /// <summary>
    /// Null is written before Input. CreateObject relies on this because C# evaluates its two Read
    /// calls left to right, so the first value read becomes Null.
    /// </summary>
    protected override void WriteChildren(SfNullInput node, SerializerContext ctx)
    {
      ctx.Write(node.Null);
      ctx.Write(node.Input);
    }

    protected override SfNullInput CreateObject(SerializerContext ctx)
    {
      // Goes through the storing constructor, so deserialized nodes skip MemberValidation.
      return new SfNullInput((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
    }
  }
  private const long uniqueKey = 639276724022718078L;

  [ExcludeFromCodeCoverage]
  public class Builder
    : CompoundBuilder<SfNullInput>
  {
    public Builder(SfNullInput? origin = null)
      : base(origin)
    {
    }

    public override int TypeId { get { return SfConstants.NullInput; } }

    /// <summary>
    /// With an origin, building returns a copy of it under the builder's copy tracker token.
    /// Otherwise only the collected comments go to SfEmit, and an ArgumentNullException from that
    /// call is turned into the builder's missing-member exception.
    /// </summary>
    protected override SfNullInput BuildImpl()
    {
      if (Origin != null)
      {
        return Origin.Copy(base.CopyTrackerToken);
      }

      try
      {
        return SfEmit.Instance.NullInput
        (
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
