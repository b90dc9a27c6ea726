/*
 * Models a grant node built from three required keyword children: Alter, Any and Type. The
 * internal constructors reject null children and then chain to protected constructors that only
 * store them; deserialization and error recovery also use those protected ones. Tree walkers reach
 * the children by slot index, and Copy and Replace rebuild the node through OraEmit. The nested
 * Serializer writes and reads the children in one fixed order, and a NodeFactory created on first
 * use supplies error nodes and builders.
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

public class OraAlterAnyTypeGrant : OraCompound, ISqlGrant
{
  public readonly SqlKeyword Alter;
  public readonly SqlKeyword Any;
  public readonly SqlKeyword Type;
      public const String NodeName = "AlterAnyTypeGrant";
      static NodeFactory factory = null;
      const Int64 uniqueKey = 639276723779136074;
  /// <summary>
  /// MemberValidation either throws or returns true, so alter is always forwarded. The conditional
  /// only forces the null check to run before the protected constructor stores anything.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal OraAlterAnyTypeGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword type)
    : this(MemberValidation(alter, any, type) ? alter : null, any, type, 0) {}

  [ExcludeFromCodeCoverage]
  static bool MemberValidation(SqlKeyword alter, SqlKeyword any, SqlKeyword type)
  {
    // Checks Alter, then Any, then Type and names only the first null. With alter and type both
    // null, the exception names Alter.
    var problematicMemberName = alter == null ? nameof(Alter) : any == null ? nameof(Any) : type == null ? nameof(Type) : null;
    if (problematicMemberName != null)
      throw new ArgumentNullException(problematicMemberName, nameof(OraAlterAnyTypeGrant) + " must not contain null members.");
    return true;
  }
  /// <summary>
  /// The unused int only tells this overload apart from the others. It stores the children without
  /// checks, which the serializer's CreateObject relies on.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected OraAlterAnyTypeGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword type, int __filler)
    : base(0)
  {
    this.Alter = alter;
    this.Any = any;
    this.Type = type;
  }

  [ExcludeFromCodeCoverage]
  internal OraAlterAnyTypeGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword type, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(alter, any, type) ? alter : null, any, type) {}

  [ExcludeFromCodeCoverage]
  protected OraAlterAnyTypeGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword any, SqlKeyword type)
    : base(ref locationInfo, false)
  {
    this.Alter = alter;
    this.Any = any;
    this.Type = type;
  }

  [ExcludeFromCodeCoverage]
  protected OraAlterAnyTypeGrant(ref LocationInfo locationInfo, Boolean isError)
    : base(ref locationInfo, isError) {}

  [ExcludeFromCodeCoverage]
  protected internal OraAlterAnyTypeGrant(Sequence<PlainAtom> text)
    : base(text) {}

  /// <summary>
  /// This is the error-node constructor. No keyword field is assigned here, so Alter, Any and Type
  /// stay null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal OraAlterAnyTypeGrant(ref LocationInfo locationInfo)
    : base(ref locationInfo, true) {}

  [ExcludeFromCodeCoverage]
  protected OraAlterAnyTypeGrant(PlainAtom node)
    : base(node) {}

  [ExcludeFromCodeCoverage]
  protected override Int32 AstType{get{return OraConstants.AlterAnyTypeGrant;}}
  [ExcludeFromCodeCoverage]
  protected override Int32 GetSlot(Int32 index, ref Slot slot)
  {
    // Index 0 gives Alter, 1 gives Any and 2 gives Type. Keep these cases in step with SlotCount,
    // because any other index throws.
    switch(index)
    {
      case 0: return slot.Fill(Alter);
      case 1: return slot.Fill(Any);
      case 2: return slot.Fill(Type);
    }
    throw new ArgumentException("Index out of bounds");
  }
  [ExcludeFromCodeCoverage]
  protected override Int32 SlotCount {get{return 3;}}

  [ExcludeFromCodeCoverage]
  public static Factory<OraAlterAnyTypeGrant, Builder> Factory
  {
    get
    {
      if (factory == null) factory = new NodeFactory();
      return factory;
    }
  }

  [ExcludeFromCodeCoverage]
  private class NodeFactory
    : Factory<OraAlterAnyTypeGrant, Builder>
  {
    protected override OraAlterAnyTypeGrant CreateErrorNode(ref LocationInfo location)
    {
      return new OraAlterAnyTypeGrant(ref location);
    }
    protected override OraAlterAnyTypeGrant CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new OraAlterAnyTypeGrant(text);
    }
    public override Builder CreateBuilder(OraAlterAnyTypeGrant node)
    {
      return new Builder(node);
    }
  }

  [ExcludeFromCodeCoverage]
  public OraAlterAnyTypeGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
  {
    // Builds a new node from the current children through OraEmit, then TrackCopy links the result
    // to this node using the optional token source.
    var newNode = OraEmit.Instance.CreateAlterAnyTypeGrant(Alter, Any, Type);
    TrackCopy(newNode, trackerTokenSource);
    return newNode;
  }
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    return OraEmit.Instance.CreateAlterAnyTypeGrant(ctx.Apply<SqlKeyword>(Alter), ctx.Apply<SqlKeyword>(Any), ctx.Apply<SqlKeyword>(Type));
  }
  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<OraAlterAnyTypeGrant>
  {
    public override Int64 Key {get{return uniqueKey;}}
    protected override void WriteChildren(OraAlterAnyTypeGrant node, SerializerContext ctx)
    {
      ctx.Write<SqlKeyword>(node.Alter);
      ctx.Write<SqlKeyword>(node.Any);
      ctx.Write<SqlKeyword>(node.Type);
    }
    protected override OraAlterAnyTypeGrant CreateObject(SerializerContext ctx)
    {
      // Must read in the same order that WriteChildren writes (Alter, Any, Type), or each
      // parameter receives the wrong child.
      return new OraAlterAnyTypeGrant(
          (SqlKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          0);
    }
  }
  [ExcludeFromCodeCoverage]
  public class Builder
    : CompoundBuilder<OraAlterAnyTypeGrant>
  {
    public Builder(OraAlterAnyTypeGrant origin = null) : base(origin) {}
    public override int TypeId { get {return OraConstants.AlterAnyTypeGrant;} }
    protected override OraAlterAnyTypeGrant BuildImpl()
    {
      // An origin node is simply copied with the builder's tracker token. Otherwise a node is
      // emitted from the collected comments, and an ArgumentNullException for a missing child is
      // rethrown as the builder's missing-member error.
      if (Origin != null) return Origin.Copy(CopyTrackerToken);
      try { return OraEmit.Instance.AlterAnyTypeGrant(Comments); }
      catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
    }
  }
}
