/*
 * Defines an AST node, derived from TdNullOrEmptyKeyword, that holds one child keyword in the
 * Empty field. The public-facing constructors check that child for null, while the filler,
 * location-only, text and PlainAtom constructors skip the check. The node exposes its child
 * through slot 0, writes and reads it through its serializer, rebuilds itself through TdEmit for
 * Copy and Replace, and offers a lazily created factory plus a builder.
 */
namespace Miberia.T12Data.Sql.Ast;

using System.Diagnostics.CodeAnalysis;
using System;

using Miberia.T12Data.Sql;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

using SqlDataType = Miberia.AnsiSql.AST.SqlDataType;
using SqlViewOption = Miberia.AnsiSql.AST.SqlViewOption;
using SqlDropBehavior = Miberia.AnsiSql.AST.SqlDropBehavior;
using SqlSetOperator = Miberia.AnsiSql.AST.SqlSetOperator;
using SqlJoinType = Miberia.AnsiSql.AST.SqlJoinType;
using SqlConstraintType = Miberia.AnsiSql.AST.SqlConstraintType;
using SqlKeyword = Miberia.AnsiSql.AST.SqlKeyword;

public class TdEmptyKeyword : TdNullOrEmptyKeyword
{

#region Node properties

/// <summary>
/// The only child. It stays null on error nodes, whose constructors never assign it.
/// </summary>
public readonly TdKeyword Empty;

#endregion
public const string NodeName = "EmptyKeyword";
    
/// <summary>
/// MemberValidation runs inside the chaining argument, so a null keyword throws an
/// ArgumentNullException naming "Empty" before any base constructor runs. Because validation either
/// returns true or throws, the ternary always passes the argument through unchanged.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdEmptyKeyword(TdKeyword empty) : this(MemberValidation(empty) ? 
    empty
    : null, 0) {
}


[ExcludeFromCodeCoverage]
static private bool MemberValidation(TdKeyword empty) {
    string memberName = empty is null ? "Empty" : null;
    
  if (memberName is not null) {
    throw new System.ArgumentNullException(memberName, "TdEmptyKeyword must not contain null members.");
  }
  return true;
}



/// <summary>
/// The int argument only selects this overload. No null check runs here, and the serializer's
/// CreateObject relies on this path.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdEmptyKeyword(TdKeyword empty, int __filler) : base(0) {
Empty = empty;
}



[ExcludeFromCodeCoverage]
internal TdEmptyKeyword(TdKeyword empty, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(empty) ? 
    empty
    : null) {
}

[ExcludeFromCodeCoverage]
protected TdEmptyKeyword(ref LocationInfo locationInfo, TdKeyword empty) : base(ref locationInfo, false) {
Empty = empty;
}


[ExcludeFromCodeCoverage]
protected TdEmptyKeyword(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

[ExcludeFromCodeCoverage]
protected internal TdEmptyKeyword(Sequence<PlainAtom> text) : base (text) {}

/// <summary>
/// An error node carrying only a location. It passes true as the error flag to the base, and Empty
/// stays null.
/// </summary>
[ExcludeFromCodeCoverage]
protected internal TdEmptyKeyword(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

[ExcludeFromCodeCoverage]
protected TdEmptyKeyword(PlainAtom node) : base(node) {}





[ExcludeFromCodeCoverage]
protected override int AstType {
get {return TdConstants.EmptyKeyword;}
}



/// <summary>
/// Slot 0 is the sole child, which matches SlotCount of 1. Any other index, including a negative
/// one, throws an ArgumentException.
/// </summary>
[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot) {
  if (index == 0) {
    return slot.Fill(Empty);
  }
  else {
    throw new System.ArgumentException("Index out of bounds");
  }
}


[ExcludeFromCodeCoverage]
protected override int SlotCount => 1;
#region Factory
    
private static NodeFactory factory;

/// <summary>
/// The NodeFactory is created on first access and then reused for every later access.
/// </summary>
[ExcludeFromCodeCoverage]
public static Factory<TdEmptyKeyword, Builder> Factory {
  get {
    if (factory is null) {
      factory = new NodeFactory();
    }
    return factory;
  }
}

private class NodeFactory : Factory<TdEmptyKeyword, Builder> {
  protected override TdEmptyKeyword CreateErrorNode(ref LocationInfo location) {
    return new TdEmptyKeyword(ref location);
  }

  protected override TdEmptyKeyword CreateErrorNode(Sequence<PlainAtom> text) {
    return new TdEmptyKeyword(text);
  }

  public override Builder CreateBuilder(TdEmptyKeyword node) {
    return new Builder(node);
  }
}
#endregion
#region Visitor
/// <summary>
/// Builds a fresh node through TdEmit from the current Empty, then records the copy with the
/// optional tracker source.
/// </summary>
[ExcludeFromCodeCoverage]
public TdEmptyKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
  var result = TdEmit.Instance.CreateEmptyKeyword(
      Empty                  );

  TrackCopy(result, trackerTokenSource);

  return result;
}

/// <summary>
/// The replacer context is applied to the child, and a new node is built from its result.
/// </summary>
[ExcludeFromCodeCoverage]
protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
  return TdEmit.Instance.CreateEmptyKeyword(
    ctx.Apply(Empty)    );
}
#endregion


#region Serializer
[ExcludeFromCodeCoverage]
[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdEmptyKeyword> {
  public override long Key => uniqueKey;
  
  protected override void WriteChildren(TdEmptyKeyword node, SerializerContext ctx) {
    ctx.Write(node.Empty);
  }

  protected override TdEmptyKeyword CreateObject(SerializerContext ctx) {
    return new TdEmptyKeyword(
      (TdKeyword)ctx.Read(),      0    );
  }
}
#endregion

#region Builder
[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<TdEmptyKeyword> {

  public Builder(TdEmptyKeyword origin = null) : base(origin) {}
  
   public override int TypeId => TdConstants.EmptyKeyword;
   /// <summary>
   /// When an origin exists, the result is simply a tracked copy of it. Otherwise only the
   /// collected comments reach TdEmit, and any ArgumentNullException from it is rethrown as the
   /// builder's missing-member exception.
   /// </summary>
   protected override TdEmptyKeyword BuildImpl() {
     if (Origin is not null) {
       return Origin.Copy(CopyTrackerToken);
     } 
     try {
       return TdEmit.Instance.EmptyKeyword(
        Comments                                                                            );
     }
     catch (System.ArgumentNullException e) {
       throw GetMissingMemberException(e);
     }
     
   }
}
#endregion

/// <summary>
/// Returned as the serializer Key, and distinct from the keys used in the other node files here.
/// </summary>
private const long uniqueKey = 639276723624153957;
}
#nullable restore
