/*
 * Models a grant node made of three required keyword children: Alter, Any and Cluster. Checked
 * constructors throw on any null child, then hand off to unchecked protected constructors that the
 * serializer and error recovery also use. Slot access, Copy, Replace and serialization all walk
 * the children in the same Alter, Any, Cluster order. A NodeFactory created on first use makes
 * error nodes and builders.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast;

public class OraAlterClusterGrant : OraCompound, ISqlGrant
{
  public readonly SqlKeyword Alter;
  public readonly SqlKeyword Any;
  public readonly SqlKeyword Cluster;
      public const String NodeName = "AlterClusterGrant";
      static NodeFactory factory = null;
      /// <summary>
      /// Reported as the serializer's Key, which lets the serialization framework recognise this
      /// node type.
      /// </summary>
      const Int64 uniqueKey = 639276723779139214;
  /// <summary>
  /// The ternary always yields alter, because MemberValidation returns true or throws. It only
  /// exists to run the null check ahead of the chained constructor.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal OraAlterClusterGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword cluster)
    : this(MemberValidation(alter, any, cluster) ? alter : null, any, cluster, 0) {}

  [ExcludeFromCodeCoverage]
  static bool MemberValidation(SqlKeyword alter, SqlKeyword any, SqlKeyword cluster)
  {
    // Example: with alter set and both any and cluster null, the exception names Any, since
    // checking stops at the first null.
    var problematicMemberName = alter == null ? nameof(Alter) : any == null ? nameof(Any) : cluster == null ? nameof(Cluster) : null;
    if (problematicMemberName != null)
      throw new ArgumentNullException(problematicMemberName, nameof(OraAlterClusterGrant) + " must not contain null members.");
    return true;
  }
  /// <summary>
  /// Stores the three children as given, with no null check; the serializer's CreateObject builds
  /// nodes this way.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected OraAlterClusterGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword cluster, int __filler)
    : base(0)
  {
    this.Alter = alter;
    this.Any = any;
    this.Cluster = cluster;
  }

  [ExcludeFromCodeCoverage]
  internal OraAlterClusterGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword cluster, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(alter, any, cluster) ? alter : null, any, cluster) {}

  /// <summary>
  /// Stores the children at the given location, and the false passed to base marks the node as not
  /// an error.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected OraAlterClusterGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword any, SqlKeyword cluster)
    : base(ref locationInfo, false)
  {
    this.Alter = alter;
    this.Any = any;
    this.Cluster = cluster;
  }

  [ExcludeFromCodeCoverage]
  protected OraAlterClusterGrant(ref LocationInfo locationInfo, Boolean isError)
    : base(ref locationInfo, isError) {}

  [ExcludeFromCodeCoverage]
  protected internal OraAlterClusterGrant(Sequence<PlainAtom> text)
    : base(text) {}

  /// <summary>
  /// Produces an error node for NodeFactory; Alter, Any and Cluster are never assigned and remain
  /// null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal OraAlterClusterGrant(ref LocationInfo locationInfo)
    : base(ref locationInfo, true) {}

  [ExcludeFromCodeCoverage]
  protected OraAlterClusterGrant(PlainAtom node)
    : base(node) {}

  [ExcludeFromCodeCoverage]
  protected override Int32 AstType{get{return OraConstants.AlterClusterGrant;}}
  [ExcludeFromCodeCoverage]
  protected override Int32 GetSlot(Int32 index, ref Slot slot)
  {
    // Index 2 gives Cluster and SlotCount is 3, so valid indexes are 0 to 2 and anything else
    // throws.
    switch(index)
    {
      case 0: return slot.Fill(Alter);
      case 1: return slot.Fill(Any);
      case 2: return slot.Fill(Cluster);
    }
    throw new ArgumentException("Index out of bounds");
  }
  [ExcludeFromCodeCoverage]
  protected override Int32 SlotCount {get{return 3;}}

  [ExcludeFromCodeCoverage]
  public static Factory<OraAlterClusterGrant, Builder> Factory
  {
    get
    {
      // The factory is built on the first read and the same instance is returned afterwards.
      if (factory == null) factory = new NodeFactory();
      return factory;
    }
  }

  [ExcludeFromCodeCoverage]
  private class NodeFactory
    : Factory<OraAlterClusterGrant, Builder>
  {
    protected override OraAlterClusterGrant CreateErrorNode(ref LocationInfo location)
    {
      return new OraAlterClusterGrant(ref location);
    }
    protected override OraAlterClusterGrant CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new OraAlterClusterGrant(text);
    }
    public override Builder CreateBuilder(OraAlterClusterGrant node)
    {
      return new Builder(node);
    }
  }

  [ExcludeFromCodeCoverage]
  public OraAlterClusterGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
  {
    // Emits a fresh node from the current children, then registers it as a copy of this one
    // through TrackCopy.
    var newNode = OraEmit.Instance.CreateAlterClusterGrant(Alter, Any, Cluster);
    TrackCopy(newNode, trackerTokenSource);
    return newNode;
  }
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    return OraEmit.Instance.CreateAlterClusterGrant(ctx.Apply<SqlKeyword>(Alter), ctx.Apply<SqlKeyword>(Any), ctx.Apply<SqlKeyword>(Cluster));
  }
  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<OraAlterClusterGrant>
  {
    public override Int64 Key {get{return uniqueKey;}}
    protected override void WriteChildren(OraAlterClusterGrant node, SerializerContext ctx)
    {
      ctx.Write<SqlKeyword>(node.Alter);
      ctx.Write<SqlKeyword>(node.Any);
      ctx.Write<SqlKeyword>(node.Cluster);
    }
    protected override OraAlterClusterGrant CreateObject(SerializerContext ctx)
    {
      // Reads three children in the order WriteChildren wrote them and passes the filler 0 to
      // select the unchecked constructor.
      return new OraAlterClusterGrant(
          (SqlKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          0);
    }
  }
  [ExcludeFromCodeCoverage]
  public class Builder
    : CompoundBuilder<OraAlterClusterGrant>
  {
    public Builder(OraAlterClusterGrant origin = null) : base(origin) {}
    public override int TypeId { get {return OraConstants.AlterClusterGrant;} }
    protected override OraAlterClusterGrant BuildImpl()
    {
      // A builder created from an existing node returns a tracked copy of it. Otherwise it asks
      // OraEmit for a node carrying the comments, and turns an ArgumentNullException into a
      // missing-member error.
      if (Origin != null) return Origin.Copy(CopyTrackerToken);
      try { return OraEmit.Instance.AlterClusterGrant(Comments); }
      catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
    }
  }
}
