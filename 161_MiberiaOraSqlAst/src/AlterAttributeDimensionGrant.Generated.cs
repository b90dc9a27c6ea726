/*
 * Models a grant node with four required children: three SqlKeyword members (Alter, Any and
 * Attribute) followed by an OraKeyword, Dimension. Construction checks all four for null before
 * storing them, except in the protected overloads used for deserializing and for error nodes. The
 * same four-child order governs slot access, serialization and the OraEmit calls in Copy and
 * Replace, so adding or moving a child means updating each of those places together. A shared
 * NodeFactory, created on first use, hands out error nodes and builders.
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

public class OraAlterAttributeDimensionGrant : OraCompound, ISqlGrant
{
  public readonly SqlKeyword Alter;
  public readonly SqlKeyword Any;
  public readonly SqlKeyword Attribute;
  public readonly OraKeyword Dimension;
      public const String NodeName = "AlterAttributeDimensionGrant";
      static NodeFactory factory = null;
      /// <summary>
      /// Returned as Serializer.Key so the serialization framework can tell this node type apart
      /// from others.
      /// </summary>
      const Int64 uniqueKey = 639276723779137712;
  /// <summary>
  /// Validation runs inside the argument list because a constructor initializer can hold only
  /// expressions. Since the check throws or returns true, alter always passes through unchanged.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal OraAlterAttributeDimensionGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword attribute, OraKeyword dimension)
    : this(MemberValidation(alter, any, attribute, dimension) ? alter : null, any, attribute, dimension, 0) {}

  [ExcludeFromCodeCoverage]
  static bool MemberValidation(SqlKeyword alter, SqlKeyword any, SqlKeyword attribute, OraKeyword dimension)
  {
    // The chained conditionals stop at the first null in declaration order. For example, a null
    // any together with a null dimension reports only Any.
    var problematicMemberName = alter == null ? nameof(Alter) : any == null ? nameof(Any) : attribute == null ? nameof(Attribute) : dimension == null ? nameof(Dimension) : null;
    if (problematicMemberName != null)
      throw new ArgumentNullException(problematicMemberName, nameof(OraAlterAttributeDimensionGrant) + " must not contain null members.");
    return true;
  }
  /// <summary>
  /// Passes 0 to base and skips the null check. This is the path the serializer takes: it reads the
  /// four children and passes them straight in.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected OraAlterAttributeDimensionGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword attribute, OraKeyword dimension, int __filler)
    : base(0)
  {
    this.Alter = alter;
    this.Any = any;
    this.Attribute = attribute;
    this.Dimension = dimension;
  }

  /// <summary>
  /// Applies the same validation as the plain constructor, but hands the location on so the node is
  /// created at that position as a non-error node.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal OraAlterAttributeDimensionGrant(SqlKeyword alter, SqlKeyword any, SqlKeyword attribute, OraKeyword dimension, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(alter, any, attribute, dimension) ? alter : null, any, attribute, dimension) {}

  [ExcludeFromCodeCoverage]
  protected OraAlterAttributeDimensionGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword any, SqlKeyword attribute, OraKeyword dimension)
    : base(ref locationInfo, false)
  {
    this.Alter = alter;
    this.Any = any;
    this.Attribute = attribute;
    this.Dimension = dimension;
  }

  [ExcludeFromCodeCoverage]
  protected OraAlterAttributeDimensionGrant(ref LocationInfo locationInfo, Boolean isError)
    : base(ref locationInfo, isError) {}

  [ExcludeFromCodeCoverage]
  protected internal OraAlterAttributeDimensionGrant(Sequence<PlainAtom> text)
    : base(text) {}

  /// <summary>
  /// This is the error-node path used by NodeFactory. Base receives true and none of the four
  /// children are set, so all of them stay null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal OraAlterAttributeDimensionGrant(ref LocationInfo locationInfo)
    : base(ref locationInfo, true) {}

  [ExcludeFromCodeCoverage]
  protected OraAlterAttributeDimensionGrant(PlainAtom node)
    : base(node) {}

  [ExcludeFromCodeCoverage]
  protected override Int32 AstType{get{return OraConstants.AlterAttributeDimensionGrant;}}
  [ExcludeFromCodeCoverage]
  protected override Int32 GetSlot(Int32 index, ref Slot slot)
  {
    // Slots follow declaration order, so index 3 yields the OraKeyword Dimension. SlotCount
    // returns 4 to match, and any index outside 0 to 3 throws.
    switch(index)
    {
      case 0: return slot.Fill(Alter);
      case 1: return slot.Fill(Any);
      case 2: return slot.Fill(Attribute);
      case 3: return slot.Fill(Dimension);
    }
    throw new ArgumentException("Index out of bounds");
  }
  [ExcludeFromCodeCoverage]
  protected override Int32 SlotCount {get{return 4;}}

  [ExcludeFromCodeCoverage]
  public static Factory<OraAlterAttributeDimensionGrant, Builder> Factory
  {
    get
    {
      if (factory == null) factory = new NodeFactory();
      return factory;
    }
  }

  [ExcludeFromCodeCoverage]
  private class NodeFactory
    : Factory<OraAlterAttributeDimensionGrant, Builder>
  {
    protected override OraAlterAttributeDimensionGrant CreateErrorNode(ref LocationInfo location)
    {
      return new OraAlterAttributeDimensionGrant(ref location);
    }
    protected override OraAlterAttributeDimensionGrant CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new OraAlterAttributeDimensionGrant(text);
    }
    public override Builder CreateBuilder(OraAlterAttributeDimensionGrant node)
    {
      return new Builder(node);
    }
  }

  [ExcludeFromCodeCoverage]
  public OraAlterAttributeDimensionGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
  {
    var newNode = OraEmit.Instance.CreateAlterAttributeDimensionGrant(Alter, Any, Attribute, Dimension);
    TrackCopy(newNode, trackerTokenSource);
    return newNode;
  }
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    // Applies the context to each child with that child's own type, OraKeyword for Dimension,
    // before emitting the replacement node.
    return OraEmit.Instance.CreateAlterAttributeDimensionGrant(ctx.Apply<SqlKeyword>(Alter), ctx.Apply<SqlKeyword>(Any), ctx.Apply<SqlKeyword>(Attribute), ctx.Apply<OraKeyword>(Dimension));
  }
  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<OraAlterAttributeDimensionGrant>
  {
    public override Int64 Key {get{return uniqueKey;}}
    protected override void WriteChildren(OraAlterAttributeDimensionGrant node, SerializerContext ctx)
    {
      ctx.Write<SqlKeyword>(node.Alter);
      ctx.Write<SqlKeyword>(node.Any);
      ctx.Write<SqlKeyword>(node.Attribute);
      ctx.Write<OraKeyword>(node.Dimension);
    }
    protected override OraAlterAttributeDimensionGrant CreateObject(SerializerContext ctx)
    {
      // The reads and casts must follow WriteChildren's order exactly; a different order would
      // hand the wrong child to each parameter.
      return new OraAlterAttributeDimensionGrant(
          (SqlKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          (OraKeyword)ctx.Read(),
          0);
    }
  }
  [ExcludeFromCodeCoverage]
  public class Builder
    : CompoundBuilder<OraAlterAttributeDimensionGrant>
  {
    public Builder(OraAlterAttributeDimensionGrant origin = null) : base(origin) {}
    public override int TypeId { get {return OraConstants.AlterAttributeDimensionGrant;} }
    protected override OraAlterAttributeDimensionGrant BuildImpl()
    {
      // With an origin, the builder returns a tracked copy of it. Without one, it emits from the
      // gathered comments and converts a missing-child ArgumentNullException into the builder's
      // own missing-member error.
      if (Origin != null) return Origin.Copy(CopyTrackerToken);
      try { return OraEmit.Instance.AlterAttributeDimensionGrant(Comments); }
      catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
    }
  }
}
