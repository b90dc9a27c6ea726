/*
 * Models a cursor attribute node that adds three things to the Sql keyword and Percent punctuator
 * held by its base: a required keyword, plus an optional parenthesised index of the form Lpar,
 * Index, Rpar. The internal constructors check Sql, Percent and Keyword for null and then assign
 * the members through protected constructors. The error-node constructors leave all four of this
 * class's members at their defaults. Children are exposed as six ordered slots. The serializer
 * writes them in that order and reads them back the same way. Copy and the builder treat the
 * parentheses as three-state flags: add, remove or keep.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
  public class OraPlSqlPercentNumeric : OraPlSqlCursorAttribute
  {
    /// <summary>
    /// Required; MemberValidation rejects null on the validating constructors.
    /// </summary>
    public readonly OraRowCountBulkRowCountKeyword Keyword;
    /// <summary>
    /// Empty when the attribute has no parenthesised index. Copy and the builder set it to
    /// Punctuator.Lpar or leave it empty.
    /// </summary>
    public readonly Option<SqlPunctuator> Lpar;
    public readonly Option<SqlExpr> Index;
    public readonly Option<SqlPunctuator> Rpar;
    public const string NodeName = "PlSqlPercentNumeric";

    [ExcludeFromCodeCoverage]
    internal OraPlSqlPercentNumeric(SqlKeyword sql, SqlPunctuator percent, OraRowCountBulkRowCountKeyword keyword, Option<SqlPunctuator> lpar, Option<SqlExpr> index, Option<SqlPunctuator> rpar) : this(MemberValidation(sql, percent, keyword) ? sql : null, percent, keyword, lpar, index, rpar, 0) { }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword sql, SqlPunctuator percent, OraRowCountBulkRowCountKeyword keyword)
    {
      var throwMessage = sql == null ? "Sql" : null;
      throwMessage = throwMessage ?? (percent == null ? "Percent" : null);
      throwMessage = throwMessage ?? (keyword == null ? "Keyword" : null);
      if (throwMessage != null) throw new ArgumentNullException(throwMessage, "OraPlSqlPercentNumeric must not contain null members.");
      return true;
    }
    [ExcludeFromCodeCoverage]
    protected OraPlSqlPercentNumeric(SqlKeyword sql, SqlPunctuator percent, OraRowCountBulkRowCountKeyword keyword, Option<SqlPunctuator> lpar, Option<SqlExpr> index, Option<SqlPunctuator> rpar, int __filler) : base(sql, percent, 0)
    {
      Keyword = keyword;
      Lpar = lpar;
      Index = index;
      Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    internal OraPlSqlPercentNumeric(SqlKeyword sql, SqlPunctuator percent, OraRowCountBulkRowCountKeyword keyword, Option<SqlPunctuator> lpar, Option<SqlExpr> index, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(sql, percent, keyword) ? sql : null, percent, keyword, lpar, index, rpar) { }
    [ExcludeFromCodeCoverage]
    protected OraPlSqlPercentNumeric(ref LocationInfo locationInfo, SqlKeyword sql, SqlPunctuator percent, OraRowCountBulkRowCountKeyword keyword, Option<SqlPunctuator> lpar, Option<SqlExpr> index, Option<SqlPunctuator> rpar) : base(ref locationInfo, sql, percent)
    {
      Keyword = keyword;
      Lpar = lpar;
      Index = index;
      Rpar = rpar;
    }
    [ExcludeFromCodeCoverage]
    protected OraPlSqlPercentNumeric(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal OraPlSqlPercentNumeric(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected internal OraPlSqlPercentNumeric(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected OraPlSqlPercentNumeric(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.PlSqlPercentNumeric; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0: return slot.Fill(Sql);
        case 1: return slot.Fill(Percent);
        case 2: return slot.Fill(Keyword);
        case 3: return Lpar.Fill(ref slot);
        case 4: return Index.Fill(ref slot);
        case 5: return Rpar.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 6; } }

    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<OraPlSqlPercentNumeric, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPlSqlPercentNumeric, Builder>
    {
      protected override OraPlSqlPercentNumeric CreateErrorNode(ref LocationInfo location) { return new OraPlSqlPercentNumeric(ref location); }
      protected override OraPlSqlPercentNumeric CreateErrorNode(Sequence<PlainAtom> text) { return new OraPlSqlPercentNumeric(text); }
      public override Builder CreateBuilder(OraPlSqlPercentNumeric node) { return new Builder(node); }
    }

    [ExcludeFromCodeCoverage]
    protected override OraPlSqlCursorAttribute CopyPlSqlCursorAttribute(ICopyTrackerTokenSource trackerTokenSource) { return Copy(trackerTokenSource: trackerTokenSource); }
    [ExcludeFromCodeCoverage]
    public   OraPlSqlPercentNumeric Copy(OraRowCountBulkRowCountKeyword keyword = null, bool? lpar = null, Option<SqlExpr>? index = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var newNode = OraEmit.Instance.CreatePlSqlPercentNumeric(Sql, Percent, keyword ?? this.Keyword, lpar.HasValue ? lpar.Value ? AnsiSql.AST.Punctuator.Lpar : Option.Empty : this.Lpar, index.HasValue ? index.Value : this.Index, rpar.HasValue ? rpar.Value ? AnsiSql.AST.Punctuator.Rpar : Option.Empty : this.Rpar);

      TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return OraEmit.Instance.CreatePlSqlPercentNumeric(ctx.Apply(Sql), ctx.Apply(Percent), ctx.Apply(Keyword), ctx.Apply(Lpar), ctx.Apply(Index), ctx.Apply(Rpar));
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraPlSqlPercentNumeric>
    {
      public override long Key { get { return OraPlSqlPercentNumeric.uniqueKey; } }
      protected override void WriteChildren(OraPlSqlPercentNumeric node, SerializerContext ctx)
      {
        ctx.Write(node.Sql);
        ctx.Write(node.Percent);
        ctx.Write(node.Keyword);
        node.Lpar.Serialize(ctx);
        node.Index.Serialize(ctx);
        node.Rpar.Serialize(ctx);
      }
      /// <summary>
      /// Uses the non-validating constructor, so nulls read from the stream are not rejected here.
      /// </summary>
      protected override OraPlSqlPercentNumeric CreateObject(SerializerContext ctx) { return new OraPlSqlPercentNumeric((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (OraRowCountBulkRowCountKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Option<SqlExpr>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0); }
    }
    /// <summary>
    /// Returned by Serializer.Key to identify this node type's serialized form.
    /// </summary>
    private const long uniqueKey = 639276723780389406L;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraPlSqlPercentNumeric>
    {
      private OraRowCountBulkRowCountKeyword keyword;
      private bool? lpar;
      private Member<SqlExpr> index;
      private bool? rpar;
      public Builder(OraPlSqlPercentNumeric origin = null) : base(origin)
      {
        if (origin != null)
        {
          keyword = origin.Keyword;
          // Sets lpar to true only when the origin has the parenthesis. Otherwise lpar stays null,
          // which Copy reads as "keep the current option".
          if (origin.Lpar.HasValue) lpar = origin.Lpar.HasValue;
          // Leaves index unset when the origin has no Index.
          if (origin.Index.HasValue) index.Value = origin.Index.Value;
          if (origin.Rpar.HasValue) rpar = origin.Rpar.HasValue;
        }
      }
      public override int TypeId { get { return OraConstants.PlSqlPercentNumeric; } }

      /// <summary>
      /// Null is refused only when there is no origin. With an origin, a null keyword makes Copy
      /// keep the origin's Keyword through its ?? fallback.
      /// </summary>
      public OraRowCountBulkRowCountKeyword Keyword { get { return keyword; } set { if (Origin == null && value == null) throw new ArgumentNullException("value", "Keyword value can't be null."); keyword = value; SetModified(); } }
      public bool? Lpar { get { return lpar; } set { lpar = value; SetModified(); } }
      public SqlExpr Index { get { return index.Value; } set { index.SetValue(value, this); } }
      public TBuilder GetIndexBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref index); }
      public void SetIndexBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { index.SetBuilder((IAstBuilder<SqlExpr>)builder, this); }
    	/// <summary>
    	/// The ref accessor lets the proxy read and write this builder's own index member.
    	/// </summary>
    	public MemberProxy<SqlExpr> GetIndexSlot() { return CreateMemberProxy(this, new MemberAccessor<SqlExpr, Builder>(s => ref s.index)); }
      public bool? Rpar { get { return rpar; } set { rpar = value; SetModified(); } }

      protected override OraPlSqlPercentNumeric BuildImpl()
      {
        // Prefers a nested index builder's output over the stored value. The result is always
        // wrapped in a non-null Option, so Copy takes it instead of keeping the origin's Index.
        if (Origin != null) return Origin.Copy(this.keyword, this.lpar, Option.New<SqlExpr>(this.index.Builder?.Build() ?? this.index.Value), this.rpar, CopyTrackerToken);
        // A missing required member surfaces as an ArgumentNullException, which is rethrown as the
        // builder's missing-member exception.
        try { return OraEmit.Instance.PlSqlPercentNumeric(this.keyword, this.lpar, this.index.Builder?.Build() ?? this.index.Value, this.rpar, Comments); }
        catch(ArgumentNullException exception) { throw GetMissingMemberException(exception); }
      }
    }
  }
}
