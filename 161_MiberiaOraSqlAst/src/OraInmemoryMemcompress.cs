/*
 * Represents a syntax node with exactly one child: a choice among OraInmemoryMemcompressFor,
 * OraInmemoryNoMemcompress and OraInmemoryMemcompressAuto, exposed as its only slot. The field is
 * readonly, so changes go through Copy, Replace or the nested Builder, and each of these makes a
 * new node through OraEmit.Instance. The Builder holds either the choice value or a child
 * ChoiceBuilder; BuildImpl builds the child first, then either copies the origin or creates a
 * fresh node. The Serializer writes and reads the single choice under a fixed key, and NodeFactory
 * supplies error nodes and builders.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using BaseBuilder = Zenletia.Common.AST.BaseBuilder<Miberia.Ora.Sql.Ast.OraInmemoryMemcompress>;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
public class OraInmemoryMemcompress : OraCompound
{
  /// <summary>
  /// Only the filler and location constructors set this; the error-node constructors leave it at
  /// its default value.
  /// </summary>
  public readonly Choice<OraInmemoryMemcompressFor, OraInmemoryNoMemcompress, OraInmemoryMemcompressAuto> InmemoryMemcompressClause;
  public const System.String NodeName = "InmemoryMemcompress";
  private static NodeFactory factory;
  /// <summary>
  /// Serializer.Key returns this to identify this node type to the serialization layer.
  /// </summary>
  private const System.Int64 uniqueKey = 639276723778743284L;
  [ExcludeFromCodeCoverage()]
  static private System.Boolean MemberValidation(Choice<OraInmemoryMemcompressFor, OraInmemoryNoMemcompress, OraInmemoryMemcompressAuto> inmemoryMemcompressClause)
  {
    {
      System.String memberName = inmemoryMemcompressClause.Value == null ? "InmemoryMemcompressClause" : null;
      if (memberName != null)
        throw new System.ArgumentNullException(memberName, "OraInmemoryMemcompress must not contain null members.");
    }
    return true;
  }
  [ExcludeFromCodeCoverage]
  internal OraInmemoryMemcompress(Choice<OraInmemoryMemcompressFor, OraInmemoryNoMemcompress, OraInmemoryMemcompressAuto> inmemoryMemcompressClause) : this(inmemoryMemcompressClause, 0) { }

  [ExcludeFromCodeCoverage]
  internal OraInmemoryMemcompress(Choice<OraInmemoryMemcompressFor, OraInmemoryNoMemcompress, OraInmemoryMemcompressAuto> inmemoryMemcompressClause, ref LocationInfo locationInfo) : this(ref locationInfo, inmemoryMemcompressClause) { }

  [ExcludeFromCodeCoverage()]
  protected OraInmemoryMemcompress(Choice<OraInmemoryMemcompressFor, OraInmemoryNoMemcompress, OraInmemoryMemcompressAuto> inmemoryMemcompressClause, System.Int32 __filler) : base(0)
  {
    this.InmemoryMemcompressClause = inmemoryMemcompressClause;
  }
  [ExcludeFromCodeCoverage()]
  protected OraInmemoryMemcompress(ref LocationInfo locationInfo, Choice<OraInmemoryMemcompressFor, OraInmemoryNoMemcompress, OraInmemoryMemcompressAuto> inmemoryMemcompressClause) : base(ref locationInfo, false)
  {
    this.InmemoryMemcompressClause = inmemoryMemcompressClause;
  }
  [ExcludeFromCodeCoverage()]
  protected OraInmemoryMemcompress(ref LocationInfo locationInfo, System.Boolean isError) : base(ref locationInfo, isError)
  {
  }
  [ExcludeFromCodeCoverage()]
  protected internal OraInmemoryMemcompress(Sequence<PlainAtom> text) : base(text)
  {
  }
  [ExcludeFromCodeCoverage()]
  protected internal OraInmemoryMemcompress(ref LocationInfo locationInfo) : base(ref locationInfo, true)
  {
  }
  [ExcludeFromCodeCoverage()]
  protected OraInmemoryMemcompress(PlainAtom node) : base(node)
  {
  }
  [ExcludeFromCodeCoverage()]
  protected override System.Int32 AstType
  {
    get
    {
      return OraConstants.InmemoryMemcompress;
    }
  }
  [ExcludeFromCodeCoverage()]
  protected override System.Int32 GetSlot(System.Int32 index, ref Slot slot)
  {
    // Slot 0 is the only child, matching SlotCount of 1; an index of 1 or more, or a negative
    // index, throws ArgumentException.
    if (index == 0)
      return InmemoryMemcompressClause.Fill(ref slot);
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
  public new static Factory<OraInmemoryMemcompress, Builder> Factory
  {
    get
    {
      // Created on first read and cached in the static field, so later reads return the same
      // NodeFactory.
      return factory ?? (factory = new NodeFactory());
    }
  }
  [ExcludeFromCodeCoverage()]
  public OraInmemoryMemcompress Copy(Choice<OraInmemoryMemcompressFor, OraInmemoryNoMemcompress, OraInmemoryMemcompressAuto> inmemoryMemcompressClause = default(Choice<OraInmemoryMemcompressFor, OraInmemoryNoMemcompress, OraInmemoryMemcompressAuto>), ICopyTrackerTokenSource trackerTokenSource = null)
  {
    // Example: Copy() passes a default choice whose Kind is 0, so the current clause is reused;
    // passing a choice with a nonzero Kind, holding any of the three alternatives, puts that
    // choice in the new node.
    var result = OraEmit.Instance.CreateInmemoryMemcompress(inmemoryMemcompressClause.Kind == 0 ? this.InmemoryMemcompressClause : inmemoryMemcompressClause);
    // Hands the new node and the optional token source to TrackCopy before returning; this node is
    // left unchanged.
    this.TrackCopy(result, trackerTokenSource);
    return result;
  }
  [ExcludeFromCodeCoverage()]
  protected override Compound Replace(ReplacerContext ctx)
  {
    // ctx.Apply maps the clause first, and a new node is built from the mapped choice.
    return OraEmit.Instance.CreateInmemoryMemcompress(ctx.Apply(InmemoryMemcompressClause));
  }
  [ExcludeFromCodeCoverage()]
  class NodeFactory : Factory<OraInmemoryMemcompress, Builder>
  {
    /// <summary>
    /// Both overloads build error nodes, one from a location and one from raw text atoms; neither
    /// sets the clause.
    /// </summary>
    protected override OraInmemoryMemcompress CreateErrorNode(ref LocationInfo location)
    {
      return new OraInmemoryMemcompress(ref location);
    }
    protected override OraInmemoryMemcompress CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new OraInmemoryMemcompress(text);
    }
    public override Builder CreateBuilder(OraInmemoryMemcompress node)
    {
      return new Builder(node);
    }
  }
  [ExcludeFromCodeCoverage()]
  [global::System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<OraInmemoryMemcompress>
  {
    public override System.Int64 Key
    {
      get
      {
        return uniqueKey;
      }
    }
    protected override void WriteChildren(OraInmemoryMemcompress node, SerializerContext ctx)
    {
      // Only the clause is written; CreateObject reads it back from the same position, so the two
      // methods must change together.
      node.InmemoryMemcompressClause.Serialize(ctx);
    }
    protected override OraInmemoryMemcompress CreateObject(SerializerContext ctx)
    {
      // Uses the filler constructor, so no null check runs on the value that is read back.
      return new OraInmemoryMemcompress(Choice<OraInmemoryMemcompressFor, OraInmemoryNoMemcompress, OraInmemoryMemcompressAuto>.Read(ctx), 0);
    }
  }
  [ExcludeFromCodeCoverage()]
  public new class Builder : CompoundBuilder<OraInmemoryMemcompress>
  {
    private Choice<OraInmemoryMemcompressFor, OraInmemoryNoMemcompress, OraInmemoryMemcompressAuto> inmemoryMemcompressClause;
    private ChoiceBuilder<OraInmemoryMemcompressFor, OraInmemoryNoMemcompress, OraInmemoryMemcompressAuto> inmemoryMemcompressClauseBuilder;
    /// <summary>
    /// With an origin, the builder starts from the origin's clause; without one, the field stays at
    /// its default until the setter is used.
    /// </summary>
    public Builder(OraInmemoryMemcompress origin = null) : base(origin)
    {
      if (origin != null)
      {
        this.inmemoryMemcompressClause = origin.InmemoryMemcompressClause;
      }
    }
    public override System.Int32 TypeId
    {
      get
      {
        return OraConstants.InmemoryMemcompress;
      }
    }
    public ChoiceBuilder<OraInmemoryMemcompressFor, OraInmemoryNoMemcompress, OraInmemoryMemcompressAuto> InmemoryMemcompressClauseBuilder
    {
      get
      {
        // Created on first access and seeded from the current clause; once it exists, BuildImpl
        // builds from it rather than from the field.
        return inmemoryMemcompressClauseBuilder ?? (inmemoryMemcompressClauseBuilder = CreateChoiceBuilder(inmemoryMemcompressClause));
      }
    }
    public Choice<OraInmemoryMemcompressFor, OraInmemoryNoMemcompress, OraInmemoryMemcompressAuto> InmemoryMemcompressClause
    {
      get
      {
        return this.inmemoryMemcompressClause;
      }
      set
      {
        // A null-valued choice is rejected only when there is no origin; with an origin, a default
        // choice with Kind 0 later makes Copy keep the origin's clause.
        if (Origin == null && value.Value == null)
          throw new System.ArgumentNullException("value", "InmemoryMemcompressClause value can't be null.");
        inmemoryMemcompressClause = value;
        SetModified();
        // Clearing the child builder makes the newly assigned value win in BuildImpl; otherwise
        // the older builder's result would replace it.
        this.inmemoryMemcompressClauseBuilder = null;
      }
    }
    protected override OraInmemoryMemcompress BuildImpl()
    {
      // Building the child builder also writes its result back into the field, so the getter shows
      // what was built; the copy uses CopyTrackerToken to link it to the origin through TrackCopy.
      if (Origin != null)
        return Origin.Copy(inmemoryMemcompressClauseBuilder != null ? inmemoryMemcompressClause = inmemoryMemcompressClauseBuilder.Build() : inmemoryMemcompressClause, this.CopyTrackerToken);
      try
      {
        // Without an origin, OraEmit.Instance.InmemoryMemcompress builds the node from the clause.
        return OraEmit.Instance.InmemoryMemcompress(inmemoryMemcompressClauseBuilder != null ? inmemoryMemcompressClause = inmemoryMemcompressClauseBuilder.Build() : inmemoryMemcompressClause);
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
