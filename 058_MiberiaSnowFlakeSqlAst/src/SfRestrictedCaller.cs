/*
 * Represents a caller node with two keywords. The first is Keyword, which the SfCallerOrOwner base
 * class stores and which can also be read as Caller. The second is Restricted, which is stored
 * here. The internal constructors reject null members before any base constructor runs, while the
 * protected ones only store them, and the error-node constructors leave the members unset. Copy,
 * Replace and the Builder produce nodes through SfEmit, and CopyCallerOrOwner sends copies
 * requested through the base type back into Copy. GetSlot and the Serializer both handle Keyword
 * first and Restricted second.
 */
namespace Miberia.SnowFlake.Sql.Ast;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

public class SfRestrictedCaller
  : SfCallerOrOwner
{
  public const string NodeName = "RestrictedCaller";
  /// <summary>
  /// Caller returns the Keyword held by the base class; this class stores only Restricted itself.
  /// </summary>
  public SfKeyword Caller { get { return Keyword; } }
  [Compound.First]
  public readonly SfKeyword Restricted;
#pragma warning disable CS8618
  /// <summary>
  /// The validation call sits in the constructor initializer, so a null member throws before the
  /// base constructor receives keyword. The ternary always forwards keyword, because
  /// MemberValidation returns true or throws.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal SfRestrictedCaller(SfKeyword keyword, SfKeyword restricted)
    : this(MemberValidation(keyword, restricted) ? keyword : null, restricted, 0)
  {
  }

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(SfKeyword keyword, SfKeyword restricted)
  {
    // Keyword is checked first, so if both members are null the exception names Keyword.
    string? paramName = keyword == null ? "Keyword" : restricted == null ? "Restricted" : null;

    if (paramName != null)
    {
      throw new System.ArgumentNullException(paramName, "SfRestrictedCaller must not contain null members.");
    }
    return true;
  }

  /// <summary>
  /// Unlike Restricted, keyword is handed to the base class to store. The int parameter only
  /// selects this non-validating overload.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SfRestrictedCaller(
    SfKeyword keyword, SfKeyword restricted, int __filler)
    : base(keyword, 0)
  {
    this.Restricted = restricted;
  }
#pragma warning restore CS8618

  [ExcludeFromCodeCoverage]
  internal SfRestrictedCaller(
      SfKeyword keyword, SfKeyword restricted, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(keyword, restricted) ? keyword : null, restricted)
  {
  }

  [ExcludeFromCodeCoverage]
  protected SfRestrictedCaller(
      ref LocationInfo locationInfo, SfKeyword keyword, SfKeyword restricted)
    : base(ref locationInfo, keyword)
  {
    this.Restricted = restricted;
  }
#pragma warning restore CS8618

  [ExcludeFromCodeCoverage]
  protected SfRestrictedCaller(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
  [ExcludeFromCodeCoverage]
  protected internal SfRestrictedCaller(Sequence<PlainAtom> text) : base(text) { }
  [ExcludeFromCodeCoverage]
  protected internal SfRestrictedCaller(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
  [ExcludeFromCodeCoverage]
  protected SfRestrictedCaller(PlainAtom node) : base(node) { }

  [ExcludeFromCodeCoverage]
  protected override int AstType { get { return SfConstants.RestrictedCaller; } }

  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    // Index 0 is the base-held Keyword and index 1 is Restricted, and other indices throw. This
    // matches a SlotCount of 2.
    if (index == 0)
    {
      return slot.Fill(this.Keyword);
    }
    if (index == 1)
    {
      return slot.Fill(this.Restricted);
    }
    throw new System.ArgumentException("Index out of bounds");
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount { get { return 2; } }

  private static NodeFactory? factory;

  [ExcludeFromCodeCoverage]
  public static Factory<SfRestrictedCaller, Builder> Factory
  {
    get { return factory ?? (factory = new NodeFactory()); }
  }

  [ExcludeFromCodeCoverage]
  private class NodeFactory
    : Factory<SfRestrictedCaller, Builder>
  {
    protected override SfRestrictedCaller CreateErrorNode(
      ref LocationInfo location)
    {
      return new SfRestrictedCaller(ref location);
    }

    protected override SfRestrictedCaller CreateErrorNode(
      Sequence<PlainAtom> text)
    {
      return new SfRestrictedCaller(text);
    }

    public override Builder CreateBuilder(SfRestrictedCaller node)
    {
      return new Builder(node);
    }
  }

  /// <summary>
  /// Copying through the SfCallerOrOwner type dispatches here, so the copy keeps this type and its
  /// Restricted keyword.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override SfCallerOrOwner CopyCallerOrOwner(ICopyTrackerTokenSource trackerTokenSource)
  {
    return Copy(trackerTokenSource);
  }

  /// <summary>
  /// Builds a new node from SfEmit that reuses the existing Keyword and Restricted instances, then
  /// records the copy through TrackCopy with the optional token source.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public SfRestrictedCaller Copy(ICopyTrackerTokenSource? trackerTokenSource = null)
  {
    var result = SfEmit.Instance.CreateRestrictedCaller(Keyword, Restricted);
    base.TrackCopy(result, trackerTokenSource);
    return result;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    return SfEmit.Instance.CreateRestrictedCaller(ctx.Apply(Keyword), ctx.Apply(Restricted));
  }

  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer
    : CompoundSerializer<SfRestrictedCaller>
  {
    public override long Key { get { return SfRestrictedCaller.uniqueKey; } }
    protected override void WriteChildren(SfRestrictedCaller node, SerializerContext ctx)
    {
      // Keyword is written before Restricted. CreateObject reads them back in that order because
      // its Read calls are evaluated left to right, and it uses the constructor that skips
      // MemberValidation.
      ctx.Write(node.Keyword);
      ctx.Write(node.Restricted);
    }

    protected override SfRestrictedCaller CreateObject(SerializerContext ctx)
    {
      return new SfRestrictedCaller((SfKeyword)ctx.Read(), (SfKeyword)ctx.Read(), 0);
    }
  }
  private const long uniqueKey = 639276724022732643L;

  [ExcludeFromCodeCoverage]
  public class Builder
    : CompoundBuilder<SfRestrictedCaller>
  {
    public Builder(SfRestrictedCaller? origin = null)
      : base(origin)
    {
    }

    public override int TypeId { get { return SfConstants.RestrictedCaller; } }

    /// <summary>
    /// An origin is copied under the builder's tracker token. Otherwise SfEmit receives only the
    /// comments, and an ArgumentNullException it raises is converted by GetMissingMemberException.
    /// </summary>
    protected override SfRestrictedCaller BuildImpl()
    {
      if (Origin != null)
      {
        return Origin.Copy(base.CopyTrackerToken);
      }

      try
      {
        return SfEmit.Instance.RestrictedCaller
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
