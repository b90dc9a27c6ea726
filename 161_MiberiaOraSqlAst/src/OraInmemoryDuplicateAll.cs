/*
 * Represents a clause node with a required OraKeyword named Duplicate and an optional SqlKeyword
 * named All, exposed as slots 0 and 1. The internal constructors reject a null Duplicate before
 * storing anything, while the filler constructor used by the Serializer stores values as given.
 * Copy and the Builder treat All as a three-state flag: null keeps the current value, true inserts
 * the ALL keyword and false removes it. The Builder has no member for Duplicate, so a copy keeps
 * the origin's keyword.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using BaseBuilder = Zenletia.Common.AST.BaseBuilder<Miberia.Ora.Sql.Ast.OraInmemoryDuplicateAll>;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
public class OraInmemoryDuplicateAll : OraCompound
{
  public readonly OraKeyword Duplicate;
  public readonly Option<SqlKeyword> All;
  public const System.String NodeName = "InmemoryDuplicateAll";
  private static NodeFactory factory;
  private const System.Int64 uniqueKey = 639276723778741315L;
  [ExcludeFromCodeCoverage()]
  internal OraInmemoryDuplicateAll(OraKeyword duplicate, Option<SqlKeyword> all) : this(MemberValidation(duplicate) ? duplicate : default, all, 0)
  {
  }
  [ExcludeFromCodeCoverage()]
  static private System.Boolean MemberValidation(OraKeyword duplicate)
  {
    {
      System.String memberName = duplicate == null ? "Duplicate" : null;
      if (memberName != null)
        throw new System.ArgumentNullException(memberName, "OraInmemoryDuplicateAll must not contain null members.");
    }
    return true;
  }
  [ExcludeFromCodeCoverage()]
  protected OraInmemoryDuplicateAll(OraKeyword duplicate, Option<SqlKeyword> all, System.Int32 __filler) : base(0)
  {
    this.Duplicate = duplicate;
    this.All = all;
  }
  [ExcludeFromCodeCoverage()]
  internal OraInmemoryDuplicateAll(OraKeyword duplicate, Option<SqlKeyword> all, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(duplicate) ? duplicate : default, all)
  {
  }
  [ExcludeFromCodeCoverage()]
  protected OraInmemoryDuplicateAll(ref LocationInfo locationInfo, OraKeyword duplicate, Option<SqlKeyword> all) : base(ref locationInfo, false)
  {
    this.Duplicate = duplicate;
    this.All = all;
  }
  [ExcludeFromCodeCoverage()]
  protected OraInmemoryDuplicateAll(ref LocationInfo locationInfo, System.Boolean isError) : base(ref locationInfo, isError)
  {
  }
  [ExcludeFromCodeCoverage()]
  protected internal OraInmemoryDuplicateAll(Sequence<PlainAtom> text) : base(text)
  {
  }
  /// <summary>
  /// Error node with a location: isError is true and both members stay at their defaults;
  /// NodeFactory uses this.
  /// </summary>
  [ExcludeFromCodeCoverage()]
  protected internal OraInmemoryDuplicateAll(ref LocationInfo locationInfo) : base(ref locationInfo, true)
  {
  }
  [ExcludeFromCodeCoverage()]
  protected OraInmemoryDuplicateAll(PlainAtom node) : base(node)
  {
  }
  [ExcludeFromCodeCoverage()]
  protected override System.Int32 AstType
  {
    get
    {
      return OraConstants.InmemoryDuplicateAll;
    }
  }
  [ExcludeFromCodeCoverage()]
  protected override System.Int32 GetSlot(System.Int32 index, ref Slot slot)
  {
    // Slot 0 is Duplicate and slot 1 is the optional All; SlotCount returns 2 to match, and any
    // other index throws.
    if (index == 0)
      return slot.Fill(Duplicate);
    if (index == 1)
      return All.Fill(ref slot);
    throw new System.ArgumentException("Index out of bounds");
  }
  [ExcludeFromCodeCoverage()]
  protected override System.Int32 SlotCount
  {
    get
    {
      return 2;
    }
  }
  [ExcludeFromCodeCoverage()]
  public new static Factory<OraInmemoryDuplicateAll, Builder> Factory
  {
    get
    {
      return factory ?? (factory = new NodeFactory());
    }
  }
  [ExcludeFromCodeCoverage()]
  public OraInmemoryDuplicateAll Copy(System.Boolean? all = default(System.Boolean?), ICopyTrackerTokenSource trackerTokenSource = null)
  {
    // Example: all == null keeps this.All; true wraps Keyword.All, cast to SqlKeyword, in an
    // Option; false gives Option.Empty. Duplicate is always reused from this node.
    var result = OraEmit.Instance.CreateInmemoryDuplicateAll(Duplicate, all == null ? this.All : all.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.All : Option.Empty);
    this.TrackCopy(result, trackerTokenSource);
    return result;
  }
  [ExcludeFromCodeCoverage()]
  protected override Compound Replace(ReplacerContext ctx)
  {
    // Both members go through ctx.Apply in slot order before the new node is built.
    return OraEmit.Instance.CreateInmemoryDuplicateAll(ctx.Apply(Duplicate), ctx.Apply(All));
  }
  [ExcludeFromCodeCoverage()]
  class NodeFactory : Factory<OraInmemoryDuplicateAll, Builder>
  {
    protected override OraInmemoryDuplicateAll CreateErrorNode(ref LocationInfo location)
    {
      return new OraInmemoryDuplicateAll(ref location);
    }
    protected override OraInmemoryDuplicateAll CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new OraInmemoryDuplicateAll(text);
    }
    public override Builder CreateBuilder(OraInmemoryDuplicateAll node)
    {
      return new Builder(node);
    }
  }
  [ExcludeFromCodeCoverage()]
  [global::System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<OraInmemoryDuplicateAll>
  {
    public override System.Int64 Key
    {
      get
      {
        return uniqueKey;
      }
    }
    protected override void WriteChildren(OraInmemoryDuplicateAll node, SerializerContext ctx)
    {
      // Duplicate is written before All, and CreateObject reads them in that same order, so the
      // two orders must stay paired.
      ctx.Write(node.Duplicate);
      node.All.Serialize(ctx);
    }
    protected override OraInmemoryDuplicateAll CreateObject(SerializerContext ctx)
    {
      // Uses the filler constructor, which does not call MemberValidation.
      return new OraInmemoryDuplicateAll((OraKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), 0);
    }
  }
  [ExcludeFromCodeCoverage()]
  public new class Builder : CompoundBuilder<OraInmemoryDuplicateAll>
  {
    /// <summary>
    /// Null means no change was requested: with an origin, Copy then keeps the origin's All.
    /// </summary>
    private System.Boolean? all;
    public Builder(OraInmemoryDuplicateAll origin = null) : base(origin)
    {
      if (origin != null)
      {
        // Only presence is copied: an origin that has All sets true, and one without All leaves
        // null rather than false, so an untouched builder reproduces the origin either way.
        if (origin.All.HasValue)
        {
          this.all = true;
        }
      }
    }
    public override System.Int32 TypeId
    {
      get
      {
        return OraConstants.InmemoryDuplicateAll;
      }
    }
    public System.Boolean? All
    {
      get
      {
        return this.all;
      }
      set
      {
        // Any value, including null, is accepted; SetModified records the change.
        this.all = value;
        SetModified();
      }
    }
    protected override OraInmemoryDuplicateAll BuildImpl()
    {
      // With an origin, the three-state flag goes straight to Copy, which also keeps the origin's
      // Duplicate keyword; setting false on such a builder strips ALL from the copy.
      if (Origin != null)
        return Origin.Copy(this.all, this.CopyTrackerToken);
      try
      {
        // Without an origin, the flag and the builder's Comments are passed to
        // OraEmit.Instance.InmemoryDuplicateAll; an ArgumentNullException from it becomes the
        // builder's missing-member exception.
        return OraEmit.Instance.InmemoryDuplicateAll(this.all, this.Comments);
      }
      catch (System.ArgumentNullException ex)
      {
        throw this.GetMissingMemberException(ex);
      }
    }
  }
}
}
