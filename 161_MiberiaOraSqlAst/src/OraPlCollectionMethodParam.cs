/*
 * Represents an immutable syntax-tree node for a collection method call that takes a keyword and
 * an argument list, adding those two children to the six its base type holds. The node exposes its
 * eight children through a fixed slot order, 0 to 7. Its Serializer writes the children in that
 * same order, and CreateObject reads them back in that order. New instances come from the OraEmit
 * creators in Copy and Replace, from the serializer, and from the factory for error nodes and
 * builders.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public partial class OraPlCollectionMethodParam : OraPlCollectionMethodCall
{
  /// <summary>
  /// These two fields extend the inherited collection variable, index, collection name, outer
  /// element index, element index and Dot.
  /// </summary>
  public readonly OraCollectionMethodParamKeyword Keyword;
  public readonly SqlArgumentList ArgumentList;

  /// <summary>
  /// Reports only the first null among the four required members, checked in the order shown. For
  /// example, if both collectionName and keyword are null, the exception names "CollectionName". It
  /// returns true when all four are present.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  private static bool
  MemberValidation(SqlName collectionName, SqlOperator dot, OraCollectionMethodParamKeyword keyword, SqlArgumentList argumentList)
  {
    string m = (collectionName == null) ? "CollectionName"
             : (dot == null) ? "Dot"
             : (keyword == null) ? "Keyword"
             : (argumentList == null) ? "ArgumentList"
             : null;
    if (m != null)
      throw new global::System.ArgumentNullException(m, "OraPlCollectionMethodParam must not contain null members.");
    return true;
  }

  public const string NodeName = "PlCollectionMethodParam";

  /// <summary>
  /// The serializer reports this value as its Key, so data written under it can be read back only
  /// while it stays the same.
  /// </summary>
  private const long uniqueKey = 639276723780335954L;

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal OraPlCollectionMethodParam(Option<SqlName> collectionVariable, Option<OraPlCollectionMethodIndex> index, SqlName collectionName, Option<SqlParenthesizedExpr> outerElementIndex, Option<SqlParenthesizedExpr> elementIndex, SqlOperator dot, OraCollectionMethodParamKeyword keyword, SqlArgumentList argumentList) : this(collectionVariable, index, collectionName, outerElementIndex, elementIndex, dot, keyword, argumentList, 0) { }

  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal OraPlCollectionMethodParam(Option<SqlName> collectionVariable, Option<OraPlCollectionMethodIndex> index, SqlName collectionName, Option<SqlParenthesizedExpr> outerElementIndex, Option<SqlParenthesizedExpr> elementIndex, SqlOperator dot, OraCollectionMethodParamKeyword keyword, SqlArgumentList argumentList, ref LocationInfo locationInfo) : this(ref locationInfo, collectionVariable, index, collectionName, outerElementIndex, elementIndex, dot, keyword, argumentList) { }

  /// <summary>
  /// __filler only separates this signature from the other constructors, and its value is never
  /// read.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected
  OraPlCollectionMethodParam(Option<SqlName> collectionVariable, Option<OraPlCollectionMethodIndex> index, SqlName collectionName, Option<SqlParenthesizedExpr> outerElementIndex, Option<SqlParenthesizedExpr> elementIndex, SqlOperator dot, OraCollectionMethodParamKeyword keyword, SqlArgumentList argumentList, int __filler)
    : base(collectionVariable, index, collectionName, outerElementIndex, elementIndex, dot, 0)
  {
    this.Keyword = keyword;
    this.ArgumentList = argumentList;
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected
  OraPlCollectionMethodParam(ref LocationInfo locationInfo, Option<SqlName> collectionVariable, Option<OraPlCollectionMethodIndex> index, SqlName collectionName, Option<SqlParenthesizedExpr> outerElementIndex, Option<SqlParenthesizedExpr> elementIndex, SqlOperator dot, OraCollectionMethodParamKeyword keyword, SqlArgumentList argumentList)
    : base(ref locationInfo, collectionVariable, index, collectionName, outerElementIndex, elementIndex, dot)
  {
    this.Keyword = keyword;
    this.ArgumentList = argumentList;
  }

  /// <summary>
  /// This constructor and the next three build nodes without children. Passing true to the base
  /// constructor marks the node created from a location as an error node.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected
  OraPlCollectionMethodParam(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
  {
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected internal
  OraPlCollectionMethodParam(Sequence<PlainAtom> text)
    : base(text)
  {
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected internal
  OraPlCollectionMethodParam(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
  {
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected
  OraPlCollectionMethodParam(PlainAtom node)
    : base(node)
  {
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int
  AstType
  {
    get
    {
      return OraConstants.PlCollectionMethodParam;
    }
  }

  /// <summary>
  /// The slot order must match SlotCount (8) and the serializer order. Optional children fill
  /// through their Option, and required ones through slot.Fill. Any other index throws.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int
  GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
  {
    switch (index)
    {
      case 0: return this.CollectionVariable.Fill(ref slot);
      case 1: return this.Index.Fill(ref slot);
      case 2: return slot.Fill(this.CollectionName);
      case 3: return this.OuterElementIndex.Fill(ref slot);
      case 4: return this.ElementIndex.Fill(ref slot);
      case 5: return slot.Fill(this.Dot);
      case 6: return slot.Fill(this.Keyword);
      case 7: return slot.Fill(this.ArgumentList);
      default: throw new global::System.ArgumentException("Index out of bounds");
    }
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override int
  SlotCount
  {
    get { return 8; }
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public static Factory<OraPlCollectionMethodParam, OraPlCollectionMethodParam.Builder> Factory
  {
    // The factory is created on first access and reused.
    get { return factory ?? (factory = new NodeFactory()); }
  }
  static NodeFactory factory;

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override OraPlCollectionMethodCall
  CopyPlCollectionMethodCall(Option<SqlName>? collectionVariable, Option<OraPlCollectionMethodIndex>? index, SqlName collectionName, Option<SqlParenthesizedExpr>? outerElementIndex, Option<SqlParenthesizedExpr>? elementIndex, ICopyTrackerTokenSource trackerTokenSource)
  {
    // Null keyword and argumentList make Copy keep this node's own values, so a copy made through
    // the base type preserves them.
    return this.Copy(collectionVariable, index, collectionName, outerElementIndex, elementIndex, null, null, trackerTokenSource);
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public OraPlCollectionMethodParam
  Copy(Option<SqlName>? collectionVariable = null, Option<OraPlCollectionMethodIndex>? index = null, SqlName collectionName = null, Option<SqlParenthesizedExpr>? outerElementIndex = null, Option<SqlParenthesizedExpr>? elementIndex = null, OraCollectionMethodParamKeyword keyword = null, SqlArgumentList argumentList = null, ICopyTrackerTokenSource trackerTokenSource = null)
  {
    // Null Option? arguments keep this node's value, while a supplied Option, even an empty one,
    // replaces it. Null reference arguments fall back to the current value, so Copy cannot clear
    // CollectionName, Keyword or ArgumentList. Dot is always kept.
    var n = OraEmit.Instance.CreatePlCollectionMethodParam(collectionVariable.HasValue ? collectionVariable.Value : this.CollectionVariable, index.HasValue ? index.Value : this.Index, collectionName ?? this.CollectionName, outerElementIndex.HasValue ? outerElementIndex.Value : this.OuterElementIndex, elementIndex.HasValue ? elementIndex.Value : this.ElementIndex, this.Dot, keyword ?? this.Keyword, argumentList ?? this.ArgumentList);
    // Records n as a copy of this node, using the given token source.
    this.TrackCopy(n, trackerTokenSource);
    return n;
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected override Compound
  Replace(ReplacerContext ctx)
  {
    // Unlike Copy, Replace passes every child, including Dot, through the context.
    return OraEmit.Instance.CreatePlCollectionMethodParam(ctx.Apply<SqlName>(this.CollectionVariable), ctx.Apply<OraPlCollectionMethodIndex>(this.Index), ctx.Apply<SqlName>(this.CollectionName), ctx.Apply<SqlParenthesizedExpr>(this.OuterElementIndex), ctx.Apply<SqlParenthesizedExpr>(this.ElementIndex), ctx.Apply<SqlOperator>(this.Dot), ctx.Apply<OraCollectionMethodParamKeyword>(this.Keyword), ctx.Apply<SqlArgumentList>(this.ArgumentList));
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  class NodeFactory : global::Zenletia.Common.AST.Factory<OraPlCollectionMethodParam, OraPlCollectionMethodParam.Builder>
  {
    protected override OraPlCollectionMethodParam
    CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
    {
      return new OraPlCollectionMethodParam(ref location);
    }

    protected override OraPlCollectionMethodParam
    CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
    {
      return new OraPlCollectionMethodParam(text);
    }

    public override OraPlCollectionMethodParam.Builder
    CreateBuilder(OraPlCollectionMethodParam node)
    {
      return new OraPlCollectionMethodParam.Builder(node);
    }
  }

  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
  internal class Serializer : Compound.CompoundSerializer<OraPlCollectionMethodParam>
  {
    public override long Key { get { return OraPlCollectionMethodParam.uniqueKey; } }

    /// <summary>
    /// The write order here must stay in step with the read order in CreateObject, or children
    /// would be read into the wrong positions.
    /// </summary>
    protected override void WriteChildren(OraPlCollectionMethodParam node, global::Zenletia.Common.Serialization.SerializerContext ctx)
    {
      node.CollectionVariable.Serialize(ctx);
      node.Index.Serialize(ctx);
      ctx.Write(node.CollectionName);
      node.OuterElementIndex.Serialize(ctx);
      node.ElementIndex.Serialize(ctx);
      ctx.Write(node.Dot);
      ctx.Write(node.Keyword);
      ctx.Write(node.ArgumentList);
    }

    protected override OraPlCollectionMethodParam
    CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
    {
      // Uses the filler overload with 0, so a deserialized node carries no location info.
      return new OraPlCollectionMethodParam(Option<SqlName>.Read(ctx), Option<OraPlCollectionMethodIndex>.Read(ctx), (SqlName)ctx.Read(), Option<SqlParenthesizedExpr>.Read(ctx), Option<SqlParenthesizedExpr>.Read(ctx), (SqlOperator)ctx.Read(), (OraCollectionMethodParamKeyword)ctx.Read(), (SqlArgumentList)ctx.Read(), 0);
    }
  }
}
