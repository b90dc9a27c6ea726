/*
 * Represents a lock-strength node with a single Postgres keyword member, Share. Constructors that
 * receive the member reject null before storing it. The filler constructor stores it unchecked for
 * deserialization. The node exposes one slot, rebuilds itself through PgEmit for copies and
 * replacements, and serializes its one child through the nested Serializer. NodeFactory builds
 * member-less error nodes from a location or text, and Builder copies an origin or asks PgEmit for
 * a new node from its comments.
 */
namespace Miberia.Pg.Sql.Ast;

#pragma warning disable 659, 660, 661

using global::System;
using global::System.Collections;
using global::System.ComponentModel.Composition;
using global::System.Diagnostics.CodeAnalysis;
using global::System.Linq;
using global::System.Runtime.CompilerServices;
using global::System.Text;

using global::Zenletia.Common.AST;
using global::Zenletia.Common.Serialization;
using global::Zenletia.Common.Tools;

using global::Miberia.AnsiSql.AST;

public class PgLockShare : PgLockStrength
{
  public readonly PgKeyword Share;

  public new const string NodeName = "LockShare";

  #region Constructors

  /// <summary>
  /// MemberValidation throws on a null share and otherwise returns true, so the conditional always
  /// forwards share; it only makes the check run before the field is assigned.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal PgLockShare(PgKeyword share)
      : this(MemberValidation(share) ? share : null, 0)
  {
  }

  /// <summary>
  /// With one member there is only one possible error, a null Share, which is reported by name.
  /// </summary>
  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(PgKeyword share)
  {
    var error = share == null ? nameof(Share) : null;
    if (error != null)
    {
      throw new ArgumentNullException(error, "PgLockShare must not contain null members.");
    }
    return true;
  }

  /// <summary>
  /// Stores share without checking it. The int filler only distinguishes this overload, and the
  /// Serializer passes 0.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected PgLockShare(PgKeyword share, int __filler)
      : base(0)
  {
    this.Share = share;
  }

  /// <summary>
  /// Checks share, then records the source location and passes false as the error flag to the base
  /// class.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal PgLockShare(PgKeyword share, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(share) ? share : null)
  {
  }

  [ExcludeFromCodeCoverage]
  protected PgLockShare(
      ref LocationInfo locationInfo,
      PgKeyword share)
      : base(ref locationInfo, false)
  {
    this.Share = share;
  }

  [ExcludeFromCodeCoverage]
  protected PgLockShare(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
  {
  }

  /// <summary>
  /// NodeFactory's text-based error node; Share is left null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal PgLockShare(Sequence<PlainAtom> text)
      : base(text)
  {
  }

  /// <summary>
  /// Location-only error node; Share is left null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal PgLockShare(ref LocationInfo locationInfo)
      : base(ref locationInfo, isError: true)
  {
  }

  [ExcludeFromCodeCoverage]
  protected PgLockShare(PlainAtom node)
      : base(node)
  {
  }

  #endregion Constructors

  #region Slots

  [ExcludeFromCodeCoverage]
  protected override int AstType => PgConstants.LockShare;

  /// <summary>
  /// Only index 0 is valid and returns Share; any other index throws, in line with SlotCount of 1.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    switch (index)
    {
      case 0:
        return slot.Fill(this.Share);
      default:
        throw new ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 1;

  /// <summary>
  /// The factory is created on the first read and stored in the static field for later reads.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public static Factory<PgLockShare, Builder> Factory =>
      factory ?? (factory = new NodeFactory());
  private static NodeFactory factory;

  /// <summary>
  /// This constant serves as the Serializer's Key, marking this node type in serialized data.
  /// </summary>
  private const long uniqueKey = 639276723732082335L;

  #endregion Slots

  #region Reconstruction

  /// <summary>
  /// Passes the current Share to PgEmit and then lets the base class track the new node as a copy.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public PgLockShare Copy(ICopyTrackerTokenSource trackerTokenSource = null)
  {
    var newNode = PgEmit.Instance.CreateLockShare(Share);
    base.TrackCopy(newNode, trackerTokenSource);
    return newNode;
  }

  /// <summary>
  /// Rebuilds the node from whatever the replacer context returns for Share.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    return PgEmit.Instance.CreateLockShare(
        share: ctx.Apply(Share));
  }

  #endregion Reconstruction

  #region Factory

  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<PgLockShare, Builder>
  {
    protected override PgLockShare CreateErrorNode(ref LocationInfo location)
      => new PgLockShare(ref location);

    protected override PgLockShare CreateErrorNode(Sequence<PlainAtom> text)
      => new PgLockShare(text);

    public override PgLockShare.Builder CreateBuilder(
        PgLockShare node)
      => new PgLockShare.Builder(node);
  }

  #endregion Factory

  #region Serialization

  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : Compound.CompoundSerializer<PgLockShare>
  {
    public override long Key => uniqueKey;

    protected override void WriteChildren(
        PgLockShare node, SerializerContext ctx)
    {
      ctx.Write(node.Share);
    }

    protected override PgLockShare CreateObject(SerializerContext ctx)
    {
      // Reads the single child written by WriteChildren and stores it through the unchecked
      // constructor.
      return new PgLockShare((PgKeyword)ctx.Read(), 0);
    }
  }

  #endregion Serialization

  #region Builder

  [ExcludeFromCodeCoverage]
  new public class Builder : CompoundBuilder<PgLockShare>
  {
    public Builder(PgLockShare origin = null)
        : base(origin) { }

    public override int TypeId => PgConstants.LockShare;

    /// <summary>
    /// An origin yields a tracked copy of it. Otherwise PgEmit builds the node from the comments,
    /// and an ArgumentNullException from a missing member is turned into the base class's
    /// missing-member exception.
    /// </summary>
    protected override PgLockShare BuildImpl()
    {
      if (Origin != null)
      {
        return Origin.Copy(base.CopyTrackerToken);
      }

      try
      {
        return PgEmit.Instance.LockShare(Comments);
      }
      catch (ArgumentNullException e)
      {
        throw base.GetMissingMemberException(e);
      }
    }
  }

  #endregion Builder
}
