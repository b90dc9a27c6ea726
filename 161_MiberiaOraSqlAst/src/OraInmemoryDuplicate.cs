/*
 * Represents a syntax node with exactly one child: a choice between an OraInmemoryDuplicateAll and
 * an OraInmemoryNoDuplicate node, exposed as its only slot. The node itself is never changed. Copy
 * and Replace each build a new node through OraEmit.Instance. The nested Builder holds either the
 * choice value or a child ChoiceBuilder, and BuildImpl either copies an origin node or creates a
 * fresh one. The nested Serializer writes and reads the one choice under a fixed key, and
 * NodeFactory creates error nodes and builders for the shared Factory.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using BaseBuilder = Zenletia.Common.AST.BaseBuilder<Miberia.Ora.Sql.Ast.OraInmemoryDuplicate>;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
public class OraInmemoryDuplicate : OraCompound
{
  /// <summary>
  /// Only the filler and location constructors set this; the error-node constructors leave it at
  /// its default value.
  /// </summary>
  public readonly Choice<OraInmemoryDuplicateAll, OraInmemoryNoDuplicate> DuplicateOrNoDuplicate;
  public const System.String NodeName = "InmemoryDuplicate";
  private static NodeFactory factory;
  /// <summary>
  /// Serializer.Key returns this to identify this node type to the serialization layer.
  /// </summary>
  private const System.Int64 uniqueKey = 639276723778738947L;
  [ExcludeFromCodeCoverage()]
  static private System.Boolean MemberValidation(Choice<OraInmemoryDuplicateAll, OraInmemoryNoDuplicate> duplicateOrNoDuplicate)
  {
    {
      System.String memberName = duplicateOrNoDuplicate.Value == null ? "DuplicateOrNoDuplicate" : null;
      if (memberName != null)
        throw new System.ArgumentNullException(memberName, "OraInmemoryDuplicate must not contain null members.");
    }
    return true;
  }
  [ExcludeFromCodeCoverage]
  internal OraInmemoryDuplicate(Choice<OraInmemoryDuplicateAll, OraInmemoryNoDuplicate> duplicateOrNoDuplicate) : this(duplicateOrNoDuplicate, 0) { }

  [ExcludeFromCodeCoverage]
  internal OraInmemoryDuplicate(Choice<OraInmemoryDuplicateAll, OraInmemoryNoDuplicate> duplicateOrNoDuplicate, ref LocationInfo locationInfo) : this(ref locationInfo, duplicateOrNoDuplicate) { }

  [ExcludeFromCodeCoverage()]
  protected OraInmemoryDuplicate(Choice<OraInmemoryDuplicateAll, OraInmemoryNoDuplicate> duplicateOrNoDuplicate, System.Int32 __filler) : base(0)
  {
    this.DuplicateOrNoDuplicate = duplicateOrNoDuplicate;
  }
  [ExcludeFromCodeCoverage()]
  protected OraInmemoryDuplicate(ref LocationInfo locationInfo, Choice<OraInmemoryDuplicateAll, OraInmemoryNoDuplicate> duplicateOrNoDuplicate) : base(ref locationInfo, false)
  {
    this.DuplicateOrNoDuplicate = duplicateOrNoDuplicate;
  }
  [ExcludeFromCodeCoverage()]
  protected OraInmemoryDuplicate(ref LocationInfo locationInfo, System.Boolean isError) : base(ref locationInfo, isError)
  {
  }
  [ExcludeFromCodeCoverage()]
  protected internal OraInmemoryDuplicate(Sequence<PlainAtom> text) : base(text)
  {
  }
  [ExcludeFromCodeCoverage()]
  protected internal OraInmemoryDuplicate(ref LocationInfo locationInfo) : base(ref locationInfo, true)
  {
  }
  [ExcludeFromCodeCoverage()]
  protected OraInmemoryDuplicate(PlainAtom node) : base(node)
  {
  }
  [ExcludeFromCodeCoverage()]
  protected override System.Int32 AstType
  {
    get
    {
      return OraConstants.InmemoryDuplicate;
    }
  }
  [ExcludeFromCodeCoverage()]
  protected override System.Int32 GetSlot(System.Int32 index, ref Slot slot)
  {
    // Slot 0 is the only child, matching SlotCount of 1; any other index throws ArgumentException.
    if (index == 0)
      return DuplicateOrNoDuplicate.Fill(ref slot);
    throw new System.ArgumentException("Index out of bounds");
  }
  [ExcludeFromCodeCoverage()]
  protected override System.Int32 SlotCount
  {
    get
    {
      return 1;
    }
  }
  [ExcludeFromCodeCoverage()]
  public new static Factory<OraInmemoryDuplicate, Builder> Factory
  {
    get
    {
      // Created on first read and cached in the static field, so later reads return the same
      // NodeFactory.
      return factory ?? (factory = new NodeFactory());
    }
  }
  [ExcludeFromCodeCoverage()]
  public OraInmemoryDuplicate Copy(Choice<OraInmemoryDuplicateAll, OraInmemoryNoDuplicate> duplicateOrNoDuplicate = default(Choice<OraInmemoryDuplicateAll, OraInmemoryNoDuplicate>), ICopyTrackerTokenSource trackerTokenSource = null)
  {
    // A default Choice has Kind 0, which is taken as "not given": Copy() with no arguments reuses
    // the current member, while any supplied alternative with a nonzero Kind replaces it.
    var result = OraEmit.Instance.CreateInmemoryDuplicate(duplicateOrNoDuplicate.Kind == 0 ? this.DuplicateOrNoDuplicate : duplicateOrNoDuplicate);
    // Hands the new node and the optional token source to TrackCopy before returning; the caller
    // gets the new node, and this one is unchanged.
    this.TrackCopy(result, trackerTokenSource);
    return result;
  }
  [ExcludeFromCodeCoverage()]
  protected override Compound Replace(ReplacerContext ctx)
  {
    // ctx.Apply maps the child choice first, and a new node is built from the result.
    return OraEmit.Instance.CreateInmemoryDuplicate(ctx.Apply(DuplicateOrNoDuplicate));
  }
  [ExcludeFromCodeCoverage()]
  class NodeFactory : Factory<OraInmemoryDuplicate, Builder>
  {
    protected override OraInmemoryDuplicate CreateErrorNode(ref LocationInfo location)
    {
      // Both overloads make error nodes, one from a location and one from raw text atoms; neither
      // sets the choice member.
      return new OraInmemoryDuplicate(ref location);
    }
    protected override OraInmemoryDuplicate CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new OraInmemoryDuplicate(text);
    }
    public override Builder CreateBuilder(OraInmemoryDuplicate node)
    {
      return new Builder(node);
    }
  }
  [ExcludeFromCodeCoverage()]
  [global::System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<OraInmemoryDuplicate>
  {
    public override System.Int64 Key
    {
      get
      {
        return uniqueKey;
      }
    }
    protected override void WriteChildren(OraInmemoryDuplicate node, SerializerContext ctx)
    {
      // Only the choice is written; CreateObject reads it back from the same position, so the two
      // methods must change together.
      node.DuplicateOrNoDuplicate.Serialize(ctx);
    }
    protected override OraInmemoryDuplicate CreateObject(SerializerContext ctx)
    {
      // Uses the filler constructor, so no null check runs on the value that is read back.
      return new OraInmemoryDuplicate(Choice<OraInmemoryDuplicateAll, OraInmemoryNoDuplicate>.Read(ctx), 0);
    }
  }
  [ExcludeFromCodeCoverage()]
  public new class Builder : CompoundBuilder<OraInmemoryDuplicate>
  {
    private Choice<OraInmemoryDuplicateAll, OraInmemoryNoDuplicate> duplicateOrNoDuplicate;
    private ChoiceBuilder<OraInmemoryDuplicateAll, OraInmemoryNoDuplicate> duplicateOrNoDuplicateBuilder;
    /// <summary>
    /// With an origin, the builder starts from the origin's choice; without one, the field stays at
    /// its default until the setter is used.
    /// </summary>
    public Builder(OraInmemoryDuplicate origin = null) : base(origin)
    {
      if (origin != null)
      {
        this.duplicateOrNoDuplicate = origin.DuplicateOrNoDuplicate;
      }
    }
    public override System.Int32 TypeId
    {
      get
      {
        return OraConstants.InmemoryDuplicate;
      }
    }
    public ChoiceBuilder<OraInmemoryDuplicateAll, OraInmemoryNoDuplicate> DuplicateOrNoDuplicateBuilder
    {
      get
      {
        // Created on first access and seeded from the current choice; once it exists, BuildImpl
        // builds from it instead of from the field.
        return duplicateOrNoDuplicateBuilder ?? (duplicateOrNoDuplicateBuilder = CreateChoiceBuilder(duplicateOrNoDuplicate));
      }
    }
    public Choice<OraInmemoryDuplicateAll, OraInmemoryNoDuplicate> DuplicateOrNoDuplicate
    {
      get
      {
        return this.duplicateOrNoDuplicate;
      }
      set
      {
        // A null-valued choice is rejected only when there is no origin; with an origin, a default
        // choice with Kind 0 later makes Copy keep the origin's member.
        if (Origin == null && value.Value == null)
          throw new System.ArgumentNullException("value", "DuplicateOrNoDuplicate value can't be null.");
        duplicateOrNoDuplicate = value;
        SetModified();
        // Dropping the child builder lets the assigned value win in BuildImpl; otherwise the older
        // builder's result would overwrite it.
        this.duplicateOrNoDuplicateBuilder = null;
      }
    }
    protected override OraInmemoryDuplicate BuildImpl()
    {
      // When a child builder exists, its result is also written back into the field, so the getter
      // shows what was built; with an origin, the node is copied using CopyTrackerToken.
      if (Origin != null)
        return Origin.Copy(duplicateOrNoDuplicateBuilder != null ? duplicateOrNoDuplicate = duplicateOrNoDuplicateBuilder.Build() : duplicateOrNoDuplicate, this.CopyTrackerToken);
      try
      {
        return OraEmit.Instance.InmemoryDuplicate(duplicateOrNoDuplicateBuilder != null ? duplicateOrNoDuplicate = duplicateOrNoDuplicateBuilder.Build() : duplicateOrNoDuplicate);
      }
      catch (System.ArgumentNullException ex)
      {
        // An ArgumentNullException raised during construction is turned into the builder's
        // missing-member exception.
        throw this.GetMissingMemberException(ex);
      }
    }
  }
}
}
