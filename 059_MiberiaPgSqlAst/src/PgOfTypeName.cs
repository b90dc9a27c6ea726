/*
 * Represents a PostgreSQL syntax-tree node made of an OF keyword, a user-defined type name and an
 * optional table element list. Nodes are built through validating internal constructors, Copy,
 * Replace, the Builder, or the Serializer. Error nodes are built from a location or raw text.
 * GetSlot exposes the three children by index, and the Serializer writes and reads them in that
 * same order. The Builder carries the name and element list, and turns an existing node into a new
 * one through Copy.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using SqlKeyword = Miberia.AnsiSql.AST.SqlKeyword;
using SqlName = Miberia.AnsiSql.AST.SqlName;
using SqlTableElementList = Miberia.AnsiSql.AST.SqlTableElementList;
namespace Miberia.Pg.Sql.Ast;

using static PgConstants;

public class PgOfTypeName : Miberia.AnsiSql.AST.SqlTableContentsSource, IPgAst
{
  /// <summary>
  /// Only the node holds this field; Builder has no member for it, so an edited node keeps its Of
  /// through Copy.
  /// </summary>
  public readonly SqlKeyword Of;
  public readonly SqlName UserDefinedTypeName;
  /// <summary>
  /// Empty when no element list is present; GetSlot, Copy and the serializer all accept the empty
  /// case as a normal value.
  /// </summary>
  public readonly Option<SqlTableElementList> Elemets;
  public const string NodeName = "OfTypeName";
  private static readonly Nil InitToken = PgLanguageServices.InitToken; private static NodeFactory factory;
  private const long uniqueKey = 639276723731780956;

  /// <summary>
  /// Validation runs inside the chained call, so a null Of or name throws before any field is
  /// assigned.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal PgOfTypeName(SqlKeyword of, SqlName userDefinedTypeName, Option<SqlTableElementList> elemets) : this(MemberValidation(of, userDefinedTypeName) ? of : default, userDefinedTypeName, elemets, 0) { }
  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(SqlKeyword of, SqlName userDefinedTypeName)
  {
    // Of is checked before the name, so when both are null the exception names only Of.
    string failedMember = of == default ? nameof(Of) : userDefinedTypeName == default ? nameof(UserDefinedTypeName) : default;
    if(failedMember != null)
      throw new ArgumentNullException(failedMember, $"PgOfTypeName must not contain null members.");
    return true;
  }
  /// <summary>
  /// This constructor does no null check; the int parameter only separates its signature from the
  /// internal one, and the serializer calls it directly.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected PgOfTypeName(SqlKeyword of, SqlName userDefinedTypeName, Option<SqlTableElementList> elemets, int __filler) : base(0)
  {
    // Reading the static field forces the class's static initializer to run, and with it the read
    // of PgLanguageServices.InitToken, before the node is used.
    _ = InitToken;
    Of = of;
    UserDefinedTypeName = userDefinedTypeName;
    Elemets = elemets;
  }
  [ExcludeFromCodeCoverage]
  internal PgOfTypeName(SqlKeyword of, SqlName userDefinedTypeName, Option<SqlTableElementList> elemets, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(of, userDefinedTypeName) ? of : default, userDefinedTypeName, elemets) { }
  [ExcludeFromCodeCoverage]
  protected PgOfTypeName(ref LocationInfo locationInfo, SqlKeyword of, SqlName userDefinedTypeName, Option<SqlTableElementList> elemets) : base(ref locationInfo, false)
  {
    _ = InitToken;
    Of = of;
    UserDefinedTypeName = userDefinedTypeName;
    Elemets = elemets;
  }
  [ExcludeFromCodeCoverage]
  protected PgOfTypeName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
  [ExcludeFromCodeCoverage]
  internal protected PgOfTypeName(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
  /// <summary>
  /// Given only a location, this form always produces an error node.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal protected PgOfTypeName(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
  [ExcludeFromCodeCoverage]
  protected PgOfTypeName(PlainAtom node) : base(node) { _ = InitToken; }
  [ExcludeFromCodeCoverage]
  protected override int AstType => OfTypeName;
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    // Indexes follow field order (0 Of, 1 name, 2 Elemets) and must agree with SlotCount; any
    // other index throws.
    switch(index)
    {
      case 0: return slot.Fill(Of);
      case 1: return slot.Fill(UserDefinedTypeName);
      case 2: return Elemets.Fill(ref slot);
      default: throw new ArgumentException("Index out of bounds");
    }
  }
  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 3;
  [ExcludeFromCodeCoverage]
  public static Factory<PgOfTypeName, Builder> Factory => factory ?? (factory = new());
  [ExcludeFromCodeCoverage]
  public PgOfTypeName Copy(SqlName userDefinedTypeName = default, Option<SqlTableElementList>? elemets = default, ICopyTrackerTokenSource trackerTokenSource = default)
  {
    // A null name keeps the current one. For elemets, a null argument keeps the current list, but
    // a supplied Option replaces it, so passing an empty Option clears the list.
    PgOfTypeName result = PgEmit.Instance.CreateOfTypeName(Of, userDefinedTypeName ?? UserDefinedTypeName, elemets.HasValue ? elemets.Value : Elemets);
    TrackCopy(result, trackerTokenSource);
    return result;
  }
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx) => PgEmit.Instance.CreateOfTypeName(ctx.Apply(Of), ctx.Apply(UserDefinedTypeName), ctx.Apply(Elemets));
  [ExcludeFromCodeCoverage]
  public override LanguageServices Services => PgLanguageServices.Instance;
  [ExcludeFromCodeCoverage]
  class NodeFactory : Factory<PgOfTypeName, Builder>
  {
    protected override PgOfTypeName CreateErrorNode(ref LocationInfo location) => new (ref location);
    protected override PgOfTypeName CreateErrorNode(Sequence<PlainAtom> text) => new (text);
    public override Builder CreateBuilder(PgOfTypeName node) => new (node);
  }
  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))] internal class Serializer : CompoundSerializer<PgOfTypeName>
  {
    /// <summary>
    /// Identifies this node type in serialized data.
    /// </summary>
    public override long Key => PgOfTypeName.uniqueKey;
    protected override void WriteChildren(PgOfTypeName node, SerializerContext ctx)
    {
      // The write order (Of, name, Elemets) must match the read order in CreateObject.
      ctx.Write(node.Of);
      ctx.Write(node.UserDefinedTypeName);
      node.Elemets.Serialize(ctx);
    }
    /// <summary>
    /// Rebuilds the node through the constructor without validation, so nothing is null-checked on
    /// read.
    /// </summary>
    protected override PgOfTypeName CreateObject(SerializerContext ctx) => new (of: (SqlKeyword)ctx.Read(), userDefinedTypeName: (SqlName)ctx.Read(), elemets: Option<SqlTableElementList>.Read(ctx), 0);
  }
  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<PgOfTypeName>
  {
    Member<SqlName> userDefinedTypeName;
    Member<SqlTableElementList> elemets;
    /// <summary>
    /// Copies the origin's name, and its Elemets only when present; otherwise the member stays
    /// unset.
    /// </summary>
    public Builder(PgOfTypeName origin = default) : base(origin)
    {
      if(origin == default) return;
      userDefinedTypeName.Value = origin.UserDefinedTypeName;
      if(origin.Elemets.HasValue) elemets.Value = origin.Elemets.Value;
    }
    public override int TypeId => OfTypeName;
    public SqlName UserDefinedTypeName
    {
      get => userDefinedTypeName.Value;
      // Null is rejected here, while the Elemets setter accepts it.
      set => userDefinedTypeName.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"UserDefinedTypeName value can't be null."), this);
    }
    public TBuilder GetUserDefinedTypeNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref userDefinedTypeName);
    public void SetUserDefinedTypeNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => userDefinedTypeName.SetBuilder(builder, this);
    public MemberProxy<SqlName> GetUserDefinedTypeNameSlot() => CreateMemberProxy(this, static builder => ref builder.userDefinedTypeName);
    public SqlTableElementList Elemets
    {
      get => elemets.Value;
      set => elemets.SetValue(value, this);
    }
    public TBuilder GetElemetsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTableElementList where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref elemets);
    public SqlTableElementList.Builder GetElemetsBuilder() => GetElemetsBuilder(SqlTableElementList.Factory);
    public void SetElemetsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTableElementList => elemets.SetBuilder(builder, this);
    public MemberProxy<SqlTableElementList> GetElemetsSlot() => CreateMemberProxy(this, static builder => ref builder.elemets);
    protected override PgOfTypeName BuildImpl()
    {
      // Editing an existing node goes through Copy, which keeps the origin's Of. A pending child
      // builder takes precedence over a stored list value.
      if(Origin != default)
        return Origin.Copy(userDefinedTypeName.GetValue(), Option.New(elemets.Builder?.Build() ?? elemets.Value), CopyTrackerToken) ;
      // A new node is emitted with the collected Comments. A missing required member surfaces as
      // ArgumentNullException and is rethrown as the builder's missing-member exception.
      try { return PgEmit.Instance.OfTypeName(userDefinedTypeName.GetValue(), elemets.Builder?.Build() ?? elemets.Value, Comments); }
      catch(ArgumentNullException nullMember) { throw GetMissingMemberException(nullMember); }
    }
  }
}
