/*
 * Represents a lock-strength node with two members, a SQL keyword stored as Key and a Postgres
 * keyword stored as Share. Constructors that take members check both for null before storing them,
 * while the constructor with the int filler stores them unchecked and is the one deserialization
 * uses. GetSlot exposes the children by position, Copy and Replace rebuild the node through
 * PgEmit, and the nested Serializer writes and reads the children in a fixed order. NodeFactory
 * creates error nodes and builders, and Builder either copies its origin or asks PgEmit for a new
 * node.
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

public class PgLockKeyShare : PgLockStrength
{
  public readonly SqlKeyword Key;
  public readonly PgKeyword Share;

  public new const string NodeName = "LockKeyShare";

  #region Constructors

  /// <summary>
  /// Checks the members first and then chains to the unchecked constructor. MemberValidation either
  /// returns true or throws, so the conditional always passes key through unchanged; it is there
  /// only to run the check before any field is set.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal PgLockKeyShare(SqlKeyword key, PgKeyword share)
      : this(MemberValidation(key, share) ? key : null, share, 0)
  {
  }

  /// <summary>
  /// Reports only the first null member in declaration order, so when both are null the exception
  /// names Key and not Share.
  /// </summary>
  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(SqlKeyword key, PgKeyword share)
  {
    var error = key == null ? nameof(Key) : share == null ? nameof(Share) : null;
    if (error != null)
    {
      throw new ArgumentNullException(error, "PgLockKeyShare must not contain null members.");
    }
    return true;
  }

  /// <summary>
  /// Stores the members with no null check. The unused int only tells this overload apart from the
  /// checking one, and the Serializer calls it with 0.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected PgLockKeyShare(SqlKeyword key, PgKeyword share, int __filler)
      : base(0)
  {
    this.Key = key;
    this.Share = share;
  }

  /// <summary>
  /// Uses the same check-then-store pattern as the first constructor, but also records the source
  /// location and passes false for the base class's error flag.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal PgLockKeyShare(SqlKeyword key, PgKeyword share, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(key, share) ? key : null, share)
  {
  }

  [ExcludeFromCodeCoverage]
  protected PgLockKeyShare(
      ref LocationInfo locationInfo,
      SqlKeyword key,
      PgKeyword share)
      : base(ref locationInfo, false)
  {
    this.Key = key;
    this.Share = share;
  }

  [ExcludeFromCodeCoverage]
  protected PgLockKeyShare(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
  {
  }

  /// <summary>
  /// NodeFactory uses this form for error nodes built from raw text; Key and Share are left null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal PgLockKeyShare(Sequence<PlainAtom> text)
      : base(text)
  {
  }

  /// <summary>
  /// Builds an error node at a location with no members assigned, so Key and Share stay null.
  /// NodeFactory uses it for location-based error nodes.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal PgLockKeyShare(ref LocationInfo locationInfo)
      : base(ref locationInfo, isError: true)
  {
  }

  [ExcludeFromCodeCoverage]
  protected PgLockKeyShare(PlainAtom node)
      : base(node)
  {
  }

  #endregion Constructors

  #region Slots

  [ExcludeFromCodeCoverage]
  protected override int AstType => PgConstants.LockKeyShare;

  /// <summary>
  /// Maps slot 0 to Key and slot 1 to Share, and any other index throws. SlotCount must stay equal
  /// to the number of cases here.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    switch (index)
    {
      case 0:
        return slot.Fill(this.Key);
      case 1:
        return slot.Fill(this.Share);
      default:
        throw new ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 2;

  /// <summary>
  /// The factory is created on first access and then reused from the static field.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public static Factory<PgLockKeyShare, Builder> Factory =>
      factory ?? (factory = new NodeFactory());
  private static NodeFactory factory;

  /// <summary>
  /// The Serializer returns this value as its Key to tag this node type in serialized data.
  /// </summary>
  private const long uniqueKey = 639276723732078587L;

  #endregion Slots

  #region Reconstruction

  /// <summary>
  /// Passes the current Key and Share to PgEmit and then has the base class record the new node as
  /// a copy, using the optional token source.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public PgLockKeyShare Copy(ICopyTrackerTokenSource trackerTokenSource = null)
  {
    var newNode = PgEmit.Instance.CreateLockKeyShare(Key, Share);
    base.TrackCopy(newNode, trackerTokenSource);
    return newNode;
  }

  /// <summary>
  /// Runs the replacer context over each child separately and builds a new node from the results.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    return PgEmit.Instance.CreateLockKeyShare(
        key: ctx.Apply(Key),
        share: ctx.Apply(Share));
  }

  #endregion Reconstruction

  #region Factory

  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<PgLockKeyShare, Builder>
  {
    protected override PgLockKeyShare CreateErrorNode(ref LocationInfo location)
      => new PgLockKeyShare(ref location);

    protected override PgLockKeyShare CreateErrorNode(Sequence<PlainAtom> text)
      => new PgLockKeyShare(text);

    public override PgLockKeyShare.Builder CreateBuilder(
        PgLockKeyShare node)
      => new PgLockKeyShare.Builder(node);
  }

  #endregion Factory

  #region Serialization

  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : Compound.CompoundSerializer<PgLockKeyShare>
  {
    public override long Key => uniqueKey;

    /// <summary>
    /// Writes Key before Share. CreateObject reads in the same order, so the two methods must
    /// change together.
    /// </summary>
    protected override void WriteChildren(
        PgLockKeyShare node, SerializerContext ctx)
    {
      ctx.Write(node.Key);
      ctx.Write(node.Share);
    }

    protected override PgLockKeyShare CreateObject(SerializerContext ctx)
    {
      // C# evaluates arguments left to right, so the first value read becomes Key, as
      // WriteChildren expects. The unchecked constructor is used, so no null check runs on what
      // was read.
      return new PgLockKeyShare((SqlKeyword)ctx.Read(), (PgKeyword)ctx.Read(), 0);
    }
  }

  #endregion Serialization

  #region Builder

  [ExcludeFromCodeCoverage]
  new public class Builder : CompoundBuilder<PgLockKeyShare>
  {
    public Builder(PgLockKeyShare origin = null)
        : base(origin) { }

    public override int TypeId => PgConstants.LockKeyShare;

    /// <summary>
    /// With an origin, returns a tracked copy of it. Otherwise PgEmit builds the node from the
    /// collected comments, and an ArgumentNullException for a missing member is turned into the
    /// base class's missing-member exception.
    /// </summary>
    protected override PgLockKeyShare BuildImpl()
    {
      if (Origin != null)
      {
        return Origin.Copy(base.CopyTrackerToken);
      }

      try
      {
        return PgEmit.Instance.LockKeyShare(Comments);
      }
      catch (ArgumentNullException e)
      {
        throw base.GetMissingMemberException(e);
      }
    }
  }

  #endregion Builder
}
