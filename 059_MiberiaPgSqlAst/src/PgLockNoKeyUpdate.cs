/*
 * Represents a lock-strength node made of three SQL keywords, stored in order as No, Key and
 * Update. Every constructor that receives members, except the one with the int filler, rejects any
 * null member before assigning it. The filler constructor skips that check and is the path the
 * nested Serializer uses when reading a node back. Slots, copying, replacement, serialization and
 * the Builder all handle the three children in the same fixed order, No then Key then Update.
 * NodeFactory supplies error nodes that carry either a location or raw text and have no members.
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

public class PgLockNoKeyUpdate : PgLockStrength
{
  public readonly SqlKeyword No;
  public readonly SqlKeyword Key;
  public readonly SqlKeyword Update;

  public new const string NodeName = "LockNoKeyUpdate";

  #region Constructors

  /// <summary>
  /// Validates all three members and then chains to the unchecked constructor. The conditional
  /// always yields no, because MemberValidation returns true or throws; it exists only to force the
  /// check to run first.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal PgLockNoKeyUpdate(SqlKeyword no, SqlKeyword key, SqlKeyword update)
      : this(MemberValidation(no, key, update) ? no : null, key, update, 0)
  {
  }

  /// <summary>
  /// Checks members in declaration order and names only the first null one. For example, with no
  /// set and both key and update null, the exception names Key.
  /// </summary>
  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(SqlKeyword no, SqlKeyword key, SqlKeyword update)
  {
    var error = no == null ? nameof(No) : key == null ? nameof(Key) : update == null ? nameof(Update) : null;
    if (error != null)
    {
      throw new ArgumentNullException(error, "PgLockNoKeyUpdate must not contain null members.");
    }
    return true;
  }

  /// <summary>
  /// Assigns the fields with no null check. The int parameter is unused and only separates this
  /// overload from the checking one.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected PgLockNoKeyUpdate(SqlKeyword no, SqlKeyword key, SqlKeyword update, int __filler)
      : base(0)
  {
    this.No = no;
    this.Key = key;
    this.Update = update;
  }

  /// <summary>
  /// Applies the same validation as the plain constructor, then records the source location and
  /// passes false for the base class's error flag.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal PgLockNoKeyUpdate(SqlKeyword no, SqlKeyword key, SqlKeyword update, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(no, key, update) ? no : null, key, update)
  {
  }

  [ExcludeFromCodeCoverage]
  protected PgLockNoKeyUpdate(
      ref LocationInfo locationInfo,
      SqlKeyword no,
      SqlKeyword key,
      SqlKeyword update)
      : base(ref locationInfo, false)
  {
    this.No = no;
    this.Key = key;
    this.Update = update;
  }

  [ExcludeFromCodeCoverage]
  protected PgLockNoKeyUpdate(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
  {
  }

  /// <summary>
  /// NodeFactory uses this for error nodes built from text; all three members stay null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal PgLockNoKeyUpdate(Sequence<PlainAtom> text)
      : base(text)
  {
  }

  /// <summary>
  /// Error node tied only to a location, with all three members unassigned.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal PgLockNoKeyUpdate(ref LocationInfo locationInfo)
      : base(ref locationInfo, isError: true)
  {
  }

  [ExcludeFromCodeCoverage]
  protected PgLockNoKeyUpdate(PlainAtom node)
      : base(node)
  {
  }

  #endregion Constructors

  #region Slots

  [ExcludeFromCodeCoverage]
  protected override int AstType => PgConstants.LockNoKeyUpdate;

  /// <summary>
  /// Slots 0, 1 and 2 return No, Key and Update, and any other index throws. Adding a member means
  /// changing this switch and SlotCount together.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    switch (index)
    {
      case 0:
        return slot.Fill(this.No);
      case 1:
        return slot.Fill(this.Key);
      case 2:
        return slot.Fill(this.Update);
      default:
        throw new ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 3;

  /// <summary>
  /// The factory is created on first access and then kept in the static field below.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public static Factory<PgLockNoKeyUpdate, Builder> Factory =>
      factory ?? (factory = new NodeFactory());
  private static NodeFactory factory;

  /// <summary>
  /// This constant is the Serializer's Key and identifies this node type in serialized data.
  /// </summary>
  private const long uniqueKey = 639276723732080650L;

  #endregion Slots

  #region Reconstruction

  /// <summary>
  /// Hands the current three keywords to PgEmit and has the base class track the result as a copy
  /// of this node.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public PgLockNoKeyUpdate Copy(ICopyTrackerTokenSource trackerTokenSource = null)
  {
    var newNode = PgEmit.Instance.CreateLockNoKeyUpdate(No, Key, Update);
    base.TrackCopy(newNode, trackerTokenSource);
    return newNode;
  }

  /// <summary>
  /// Maps each child through the replacer context independently, then rebuilds the node from the
  /// three results.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    return PgEmit.Instance.CreateLockNoKeyUpdate(
        no: ctx.Apply(No),
        key: ctx.Apply(Key),
        update: ctx.Apply(Update));
  }

  #endregion Reconstruction

  #region Factory

  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<PgLockNoKeyUpdate, Builder>
  {
    protected override PgLockNoKeyUpdate CreateErrorNode(ref LocationInfo location)
      => new PgLockNoKeyUpdate(ref location);

    protected override PgLockNoKeyUpdate CreateErrorNode(Sequence<PlainAtom> text)
      => new PgLockNoKeyUpdate(text);

    public override PgLockNoKeyUpdate.Builder CreateBuilder(
        PgLockNoKeyUpdate node)
      => new PgLockNoKeyUpdate.Builder(node);
  }

  #endregion Factory

  #region Serialization

  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : Compound.CompoundSerializer<PgLockNoKeyUpdate>
  {
    public override long Key => uniqueKey;

    /// <summary>
    /// The write order No, Key, Update must match the read order in CreateObject, or the keywords
    /// would land in the wrong fields.
    /// </summary>
    protected override void WriteChildren(
        PgLockNoKeyUpdate node, SerializerContext ctx)
    {
      ctx.Write(node.No);
      ctx.Write(node.Key);
      ctx.Write(node.Update);
    }

    protected override PgLockNoKeyUpdate CreateObject(SerializerContext ctx)
    {
      // Arguments are evaluated left to right, so the three reads fill No, Key and Update in the
      // order they were written. The unchecked constructor stores them without a null check.
      return new PgLockNoKeyUpdate((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
    }
  }

  #endregion Serialization

  #region Builder

  [ExcludeFromCodeCoverage]
  new public class Builder : CompoundBuilder<PgLockNoKeyUpdate>
  {
    public Builder(PgLockNoKeyUpdate origin = null)
        : base(origin) { }

    public override int TypeId => PgConstants.LockNoKeyUpdate;

    /// <summary>
    /// Returns a tracked copy when the builder started from an existing node. Otherwise it builds
    /// through PgEmit from the comments, and a missing member's ArgumentNullException is rethrown
    /// as the base class's missing-member exception.
    /// </summary>
    protected override PgLockNoKeyUpdate BuildImpl()
    {
      if (Origin != null)
      {
        return Origin.Copy(base.CopyTrackerToken);
      }

      try
      {
        return PgEmit.Instance.LockNoKeyUpdate(Comments);
      }
      catch (ArgumentNullException e)
      {
        throw base.GetMissingMemberException(e);
      }
    }
  }

  #endregion Builder
}
