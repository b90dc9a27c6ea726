/*
 * Defines an AST node with three children: a TdNullOrEmptyKeyword, an ANSI SqlKeyword "On" and a
 * TdKeyword "Empty". It also counts as an ISqlPostArgument. Checked constructors reject any null
 * child, naming the first missing one. The node exposes its children through three ordered slots,
 * serializes them in that same order, and rebuilds itself through TdEmit. Its builder can change
 * only Keyword; On and Empty come from the origin node when one is given.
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

public class TdOnEmpty : SqlCompound, IT12DataAst, ISqlPostArgument
{

#region Node properties

public readonly TdNullOrEmptyKeyword Keyword;

public readonly SqlKeyword On;

public readonly TdKeyword Empty;

#endregion
public const string NodeName = "OnEmpty";
/// <summary>
/// Filled by the static constructor from TdLanguageServices.InitToken. Every instance constructor
/// reads it and discards the value.
/// </summary>
private static readonly Nil InitToken;
    
/// <summary>
/// Validation runs before chaining, so a null child throws before the base constructor runs.
/// </summary>
[ExcludeFromCodeCoverage]
internal TdOnEmpty(TdNullOrEmptyKeyword keyword, SqlKeyword on, TdKeyword empty) : this(MemberValidation(keyword, on, empty) ? 
    keyword
    : null, on, empty, 0) {
}


/// <summary>
/// The checks run in the order Keyword, On, Empty, and only the first null is reported. For
/// example, if both keyword and on are null, the exception names "Keyword". The method returns true
/// or throws, never false.
/// </summary>
[ExcludeFromCodeCoverage]
static private bool MemberValidation(TdNullOrEmptyKeyword keyword, SqlKeyword on, TdKeyword empty) {
    string memberName = keyword is null ? "Keyword" :
 on is null ? "On" :
 empty is null ? "Empty" : null;
    
  if (memberName is not null) {
    throw new System.ArgumentNullException(memberName, "TdOnEmpty must not contain null members.");
  }
  return true;
}



/// <summary>
/// The int argument only selects this overload. It assigns all three children without a null check,
/// and the serializer uses this path.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdOnEmpty(TdNullOrEmptyKeyword keyword, SqlKeyword on, TdKeyword empty, int __filler) : base(0) {
Nil _ = InitToken;
Keyword = keyword;
On = on;
Empty = empty;
}



[ExcludeFromCodeCoverage]
internal TdOnEmpty(TdNullOrEmptyKeyword keyword, SqlKeyword on, TdKeyword empty, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword, on, empty) ? 
    keyword
    : null, on, empty) {
}

[ExcludeFromCodeCoverage]
protected TdOnEmpty(ref LocationInfo locationInfo, TdNullOrEmptyKeyword keyword, SqlKeyword on, TdKeyword empty) : base(ref locationInfo, false) {
Nil _ = InitToken;
Keyword = keyword;
On = on;
Empty = empty;
}


/// <summary>
/// This constructor and the text, location-only and PlainAtom constructors below leave all three
/// children null. The location-only and PlainAtom variants are used for error nodes.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdOnEmpty(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
Nil _ = InitToken;}

[ExcludeFromCodeCoverage]
protected internal TdOnEmpty(Sequence<PlainAtom> text) : base (text) {
Nil _ = InitToken;}

[ExcludeFromCodeCoverage]
protected internal TdOnEmpty(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
Nil _ = InitToken;}

[ExcludeFromCodeCoverage]
protected TdOnEmpty(PlainAtom node) : base(node) {
Nil _ = InitToken;}





[ExcludeFromCodeCoverage]
protected override int AstType {
get {return TdConstants.OnEmpty;}
}



/// <summary>
/// Slots are ordered Keyword (0), On (1), Empty (2), matching SlotCount of 3. Any other index
/// throws an ArgumentException.
/// </summary>
[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot) {
  if (index == 0) {
    return slot.Fill(Keyword);
  }
  if (index == 1) {
    return slot.Fill(On);
  }
  if (index == 2) {
    return slot.Fill(Empty);
  }
  else {
    throw new System.ArgumentException("Index out of bounds");
  }
}


[ExcludeFromCodeCoverage]
protected override int SlotCount => 3;
#region Factory
    
private static NodeFactory factory;

[ExcludeFromCodeCoverage]
public static Factory<TdOnEmpty, Builder> Factory {
  get {
    if (factory is null) {
      factory = new NodeFactory();
    }
    return factory;
  }
}

/// <summary>
/// Builds error nodes from either a location or raw text, and wraps an existing node in a Builder.
/// </summary>
private class NodeFactory : Factory<TdOnEmpty, Builder> {
  protected override TdOnEmpty CreateErrorNode(ref LocationInfo location) {
    return new TdOnEmpty(ref location);
  }

  protected override TdOnEmpty CreateErrorNode(Sequence<PlainAtom> text) {
    return new TdOnEmpty(text);
  }

  public override Builder CreateBuilder(TdOnEmpty node) {
    return new Builder(node);
  }
}
#endregion
#region Visitor
[ExcludeFromCodeCoverage]
public TdOnEmpty Copy(TdNullOrEmptyKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null) {
  var result = TdEmit.Instance.CreateOnEmpty(
      keyword ?? Keyword,
      On,
      Empty                  );

  TrackCopy(result, trackerTokenSource);

  return result;
}

[ExcludeFromCodeCoverage]
protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
  return TdEmit.Instance.CreateOnEmpty(
    ctx.Apply(Keyword),
    ctx.Apply(On),
    ctx.Apply(Empty)    );
}
#endregion

[ExcludeFromCodeCoverage]
public override LanguageServices Services => TdLanguageServices.Instance;

static TdOnEmpty() {
InitToken = TdLanguageServices.InitToken;
}

#region Serializer
[ExcludeFromCodeCoverage]
[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdOnEmpty> {
  public override long Key => uniqueKey;
  
  /// <summary>
  /// The write order here must match the read order in CreateObject. Reordering either side would
  /// cast the wrong child on read.
  /// </summary>
  protected override void WriteChildren(TdOnEmpty node, SerializerContext ctx) {
    ctx.Write(node.Keyword);
    ctx.Write(node.On);
    ctx.Write(node.Empty);
  }

  protected override TdOnEmpty CreateObject(SerializerContext ctx) {
    return new TdOnEmpty(
      (TdNullOrEmptyKeyword)ctx.Read(),
      (SqlKeyword)ctx.Read(),
      (TdKeyword)ctx.Read(),      0    );
  }
}
#endregion

#region Builder
[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<TdOnEmpty> {

  /// <summary>
  /// Holds either a value or a child builder. It is seeded from the origin, if one is given, so an
  /// unchanged builder reproduces the origin's keyword.
  /// </summary>
  private Member<TdNullOrEmptyKeyword> keyword;

  public Builder(TdOnEmpty origin = null) : base(origin) {
    if (origin is not null) {
      keyword.Value = origin.Keyword;
    }
  }
  
   public override int TypeId => TdConstants.OnEmpty;
   public TdNullOrEmptyKeyword Keyword {
     get => keyword.Value;
     // Null is rejected here, which keeps Keyword non-null for BuildImpl.
     set { keyword.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Keyword value can't be null."), this); }
   }
   public TBuilder GetKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdNullOrEmptyKeyword where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref keyword);
   public void SetKeywordBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdNullOrEmptyKeyword { keyword.SetBuilder(builder, this); }
   public MemberProxy<TdNullOrEmptyKeyword> GetKeywordSlot() {
     return CreateMemberProxy(this, static (Builder builder) => ref builder.keyword);
   }
   
   /// <summary>
   /// With an origin, the result is a tracked copy that uses the builder's keyword and keeps the
   /// origin's On and Empty. Without an origin, only the keyword and comments reach TdEmit, and an
   /// ArgumentNullException is rethrown as the builder's missing-member exception.
   /// </summary>
   protected override TdOnEmpty BuildImpl() {
     if (Origin is not null) {
       return Origin.Copy(
         keyword: keyword.GetValue(),
         CopyTrackerToken
       ); 
     }
     try {
       return TdEmit.Instance.OnEmpty(
        keyword.GetValue(),
        Comments                                                                            );
     }
     catch (System.ArgumentNullException e) {
       throw GetMissingMemberException(e);
     }
     
   }
}
#endregion

/// <summary>
/// Returned as the serializer Key, and distinct from the keys of the other node files here.
/// </summary>
private const long uniqueKey = 639276723624155075;
}
#nullable restore
