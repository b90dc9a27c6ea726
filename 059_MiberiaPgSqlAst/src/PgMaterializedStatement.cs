/*
 * Represents a node with an optional Postgres keyword, Not, and a required SQL keyword,
 * Materialized. Constructors that take members reject only a null Materialized, because an absent
 * Not is an empty Option and not a null. Slot 0 lets the Option fill itself and slot 1 holds
 * Materialized, and the Serializer mirrors this by writing the Option with its own method before
 * the keyword. Copy and the Builder represent Not as a nullable bool: null keeps the current
 * keyword, true adds it and false removes it. This lets a caller toggle the optional keyword
 * without building it by hand.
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

public class PgMaterializedStatement : PgCompound
{
  /// <summary>
  /// An empty Option means the keyword is absent. The Option itself is a value that the
  /// constructors do not check.
  /// </summary>
  public readonly Option<PgKeyword> Not;
  public readonly SqlKeyword Materialized;

  public const string NodeName = "MaterializedStatement";

  #region Constructors

  /// <summary>
  /// Checks only Materialized. Not is an Option, and an empty one is a valid absent keyword.
  /// </summary>
  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(SqlKeyword materialized)
  {
    var error = materialized == null ? nameof(Materialized) : null;
    if (error != null)
    {
      throw new ArgumentNullException(error, "PgMaterializedStatement must not contain null members.");
    }
    return true;
  }

  /// <summary>
  /// The conditional always passes not through, because MemberValidation returns true or throws.
  /// default is never used and only satisfies the expression's type.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal PgMaterializedStatement(Option<PgKeyword> not, SqlKeyword materialized) : this(MemberValidation(materialized) ? not : default, materialized, 0) { }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal PgMaterializedStatement(Option<PgKeyword> not, SqlKeyword materialized, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(materialized) ? not : default, materialized) { }

  /// <summary>
  /// Unchecked store for both members; the Serializer uses it with __filler 0.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected PgMaterializedStatement(Option<PgKeyword> not, SqlKeyword materialized, int __filler)
      : base(0)
  {
    this.Not = not;
    this.Materialized = materialized;
  }

  /// <summary>
  /// Assigns both members as given and passes false as the base class's error flag. The internal
  /// constructor above validates before calling it.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected PgMaterializedStatement(
      ref LocationInfo locationInfo,
      Option<PgKeyword> not,
      SqlKeyword materialized)
      : base(ref locationInfo, false)
  {
    this.Not = not;
    this.Materialized = materialized;
  }

  [ExcludeFromCodeCoverage]
  protected PgMaterializedStatement(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
  {
  }

  /// <summary>
  /// NodeFactory's text-based error node. Materialized stays null and Not stays at its default.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal PgMaterializedStatement(Sequence<PlainAtom> text)
      : base(text)
  {
  }

  /// <summary>
  /// Location-only error node with neither member assigned.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal PgMaterializedStatement(ref LocationInfo locationInfo)
      : base(ref locationInfo, isError: true)
  {
  }

  [ExcludeFromCodeCoverage]
  protected PgMaterializedStatement(PlainAtom node)
      : base(node)
  {
  }

  #endregion Constructors

  #region Slots

  [ExcludeFromCodeCoverage]
  protected override int AstType => PgConstants.MaterializedStatement;

  /// <summary>
  /// Slot 0 is filled by the Option itself, so an absent Not is handled by Option.Fill and not by
  /// this switch. Indexes other than 0 and 1 throw.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    switch (index)
    {
      case 0:
        return this.Not.Fill(ref slot);
      case 1:
        return slot.Fill(this.Materialized);
      default:
        throw new ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 2;

  /// <summary>
  /// The factory is created on the first access and reused after that.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public static Factory<PgMaterializedStatement, Builder> Factory =>
      factory ?? (factory = new NodeFactory());
  private static NodeFactory factory;

  /// <summary>
  /// This constant is returned as the Serializer's Key to mark this node type in serialized data.
  /// </summary>
  private const long uniqueKey = 639276723732084661L;

  #endregion Slots

  #region Reconstruction

  /// <summary>
  /// Traces of the not argument: null keeps the existing Not; true builds Keyword.Not as a
  /// PgKeyword in an Option; false gives Option.Empty. For example, Copy(not: false) on a node that
  /// has the keyword returns one without it, while Materialized is always kept.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public PgMaterializedStatement Copy(bool? not = null, ICopyTrackerTokenSource trackerTokenSource = null)
  {
    var newNode = PgEmit.Instance.CreateMaterializedStatement(
        not: not.HasValue ? not.Value ? (Option<PgKeyword>)(PgKeyword)Keyword.Not : Option.Empty : Not,
        materialized: Materialized);
    base.TrackCopy(newNode, trackerTokenSource);
    return newNode;
  }

  /// <summary>
  /// Applies the replacer context to the Option and to Materialized separately and builds a new
  /// node from both results.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    return PgEmit.Instance.CreateMaterializedStatement(
        not: ctx.Apply(Not),
        materialized: ctx.Apply(Materialized));
  }

  #endregion Reconstruction

  #region Factory

  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<PgMaterializedStatement, Builder>
  {
    protected override PgMaterializedStatement CreateErrorNode(ref LocationInfo location)
      => new PgMaterializedStatement(ref location);

    protected override PgMaterializedStatement CreateErrorNode(Sequence<PlainAtom> text)
      => new PgMaterializedStatement(text);

    public override PgMaterializedStatement.Builder CreateBuilder(
        PgMaterializedStatement node)
      => new PgMaterializedStatement.Builder(node);
  }

  #endregion Factory

  #region Serialization

  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : Compound.CompoundSerializer<PgMaterializedStatement>
  {
    public override long Key => uniqueKey;

    /// <summary>
    /// The Option writes itself first, then Materialized. CreateObject must read in this same
    /// order.
    /// </summary>
    protected override void WriteChildren(
        PgMaterializedStatement node, SerializerContext ctx)
    {
      node.Not.Serialize(ctx);
      ctx.Write(node.Materialized);
    }

    /// <summary>
    /// The Option is read with its own Read method before Materialized, and the unchecked
    /// constructor stores the results.
    /// </summary>
    protected override PgMaterializedStatement CreateObject(SerializerContext ctx)
    {
      return new PgMaterializedStatement(
          not: Option<PgKeyword>.Read(ctx),
          materialized: (SqlKeyword)ctx.Read(),
          __filler: 0);
    }
  }

  #endregion Serialization

  #region Builder

  [ExcludeFromCodeCoverage]
  new public class Builder : CompoundBuilder<PgMaterializedStatement>
  {
    /// <summary>
    /// Nullable flag for the optional keyword; null means no change from the origin, or no keyword
    /// when there is no origin.
    /// </summary>
    private bool? not;

    /// <summary>
    /// Captures the origin's keyword as true only when it is present and otherwise leaves the flag
    /// null, so a new builder never starts at false.
    /// </summary>
    public Builder(PgMaterializedStatement origin = null)
        : base(origin)
    {
      if (origin != null)
      {
        if (origin.Not.HasValue)
        {
          this.not = origin.Not.HasValue;
        }
      }
    }

    public override int TypeId => PgConstants.MaterializedStatement;

    public bool? Not
    {
      get => this.not;
      // Marks the builder as modified on every assignment, including one that repeats the current
      // value.
      set
      {
        this.not = value;
        SetModified();
      }
    }

    /// <summary>
    /// With an origin, the flag goes to Copy: null or true keeps or adds the keyword, and false
    /// removes it. Without an origin, PgEmit builds the node from the flag and comments, and a
    /// missing member's ArgumentNullException becomes the base class's missing-member exception.
    /// </summary>
    protected override PgMaterializedStatement BuildImpl()
    {
      if (Origin != null)
      {
        return Origin.Copy(not: not, trackerTokenSource: base.CopyTrackerToken);
      }

      try
      {
        return PgEmit.Instance.MaterializedStatement(not: not, comments: Comments);
      }
      catch (ArgumentNullException e)
      {
        throw base.GetMissingMemberException(e);
      }
    }
  }

  #endregion Builder
}
