/*
 * Stages the parts of an OraPlCollectionMethodParam node so they can be changed before an
 * immutable node is produced. Each child is held either as a plain value or as a nested builder;
 * at build time a nested builder's result takes precedence over the stored value. When the builder
 * was seeded from an existing node, BuildImpl produces the result through that node's Copy.
 * Otherwise it creates a new node through OraEmit. The nested Accessors class lazily caches one
 * MemberAccessor per child in static fields, and every builder instance shares them to create slot
 * proxies over its private members.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public partial class OraPlCollectionMethodParam
{
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<OraPlCollectionMethodParam>
  {
    /// <summary>
    /// The four optional children (collection variable, index, outer and element index) are copied
    /// from an origin only when its Option has a value, and BuildImpl wraps them back in
    /// Option.New.
    /// </summary>
    private Member<SqlName> collectionVariable;
    private Member<OraPlCollectionMethodIndex> index;
    private Member<SqlName> collectionName;
    private Member<SqlParenthesizedExpr> outerElementIndex;
    private Member<SqlParenthesizedExpr> elementIndex;
    /// <summary>
    /// Keyword is a plain field rather than a Member, so it has no nested-builder or slot methods,
    /// and its setter has to call SetModified itself.
    /// </summary>
    private OraCollectionMethodParamKeyword keyword;
    private Member<SqlArgumentList> argumentList;

    /// <summary>
    /// CollectionName, ArgumentList and Keyword are copied unconditionally. Dot has no member here,
    /// so a node built from an origin keeps the origin's Dot through Copy.
    /// </summary>
    public Builder(OraPlCollectionMethodParam origin = null)
      : base(origin)
    {
      if (origin != null)
      {
        if (origin.CollectionVariable.HasValue) collectionVariable.Value = origin.CollectionVariable.Value;
        if (origin.Index.HasValue) index.Value = origin.Index.Value;
        collectionName.Value = origin.CollectionName;
        if (origin.OuterElementIndex.HasValue) outerElementIndex.Value = origin.OuterElementIndex.Value;
        if (origin.ElementIndex.HasValue) elementIndex.Value = origin.ElementIndex.Value;
        keyword = origin.Keyword;
        argumentList.Value = origin.ArgumentList;
      }
    }

    public override int TypeId
    {
      get { return OraConstants.PlCollectionMethodParam; }
    }

    public SqlName CollectionVariable
    {
      get { return collectionVariable.Value; }
      set { collectionVariable.SetValue(value, this); }
    }

    public TBuilder GetCollectionVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      // The field is passed by ref so the shared GetBuilder code can store the created builder in
      // this builder's own member.
      return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref collectionVariable);
    }

    public void SetCollectionVariableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
    {
      collectionVariable.SetBuilder(builder, this);
    }

    public MemberProxy<SqlName> GetCollectionVariableSlot()
    {
      // The accessor is created on first use and stored in a static field, so later calls from any
      // builder instance reuse it.
      return CreateMemberProxy(this, Accessors.collectionVariableAccessor ?? (Accessors.collectionVariableAccessor = new MemberAccessor<SqlName, OraPlCollectionMethodParam.Builder>(Accessors.Instance.CollectionVariableMember)));
    }

    public OraPlCollectionMethodIndex Index
    {
      get { return index.Value; }
      set { index.SetValue(value, this); }
    }

    public TBuilder GetIndexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlCollectionMethodIndex where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return ((IBaseBuilder)this).GetBuilder<OraPlCollectionMethodIndex, TNode, TBuilder>(factory, ref index);
    }

    public void SetIndexBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlCollectionMethodIndex
    {
      index.SetBuilder(builder, this);
    }

    public MemberProxy<OraPlCollectionMethodIndex> GetIndexSlot()
    {
      return CreateMemberProxy(this, Accessors.indexAccessor ?? (Accessors.indexAccessor = new MemberAccessor<OraPlCollectionMethodIndex, OraPlCollectionMethodParam.Builder>(Accessors.Instance.IndexMember)));
    }

    public SqlName CollectionName
    {
      get { return collectionName.Value; }
      // CollectionName is required, so null is rejected here, while the optional members accept
      // null.
      set { collectionName.SetValue(value ?? throw new global::System.ArgumentNullException("value", "CollectionName value can't be null."), this); }
    }

    public TBuilder GetCollectionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref collectionName);
    }

    public void SetCollectionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
    {
      collectionName.SetBuilder(builder, this);
    }

    public MemberProxy<SqlName> GetCollectionNameSlot()
    {
      return CreateMemberProxy(this, Accessors.collectionNameAccessor ?? (Accessors.collectionNameAccessor = new MemberAccessor<SqlName, OraPlCollectionMethodParam.Builder>(Accessors.Instance.CollectionNameMember)));
    }

    public SqlParenthesizedExpr OuterElementIndex
    {
      get { return outerElementIndex.Value; }
      set { outerElementIndex.SetValue(value, this); }
    }

    public TBuilder GetOuterElementIndexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParenthesizedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return ((IBaseBuilder)this).GetBuilder<SqlParenthesizedExpr, TNode, TBuilder>(factory, ref outerElementIndex);
    }

    public SqlParenthesizedExpr.Builder GetOuterElementIndexBuilder()
    {
      // This overload, like the other factory-less ones, is offered only for the
      // parenthesized-expression and argument-list children; it supplies their default factory.
      return this.GetOuterElementIndexBuilder(SqlParenthesizedExpr.Factory);
    }

    public void SetOuterElementIndexBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedExpr
    {
      outerElementIndex.SetBuilder(builder, this);
    }

    public MemberProxy<SqlParenthesizedExpr> GetOuterElementIndexSlot()
    {
      return CreateMemberProxy(this, Accessors.outerElementIndexAccessor ?? (Accessors.outerElementIndexAccessor = new MemberAccessor<SqlParenthesizedExpr, OraPlCollectionMethodParam.Builder>(Accessors.Instance.OuterElementIndexMember)));
    }

    public SqlParenthesizedExpr ElementIndex
    {
      get { return elementIndex.Value; }
      set { elementIndex.SetValue(value, this); }
    }

    public TBuilder GetElementIndexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParenthesizedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return ((IBaseBuilder)this).GetBuilder<SqlParenthesizedExpr, TNode, TBuilder>(factory, ref elementIndex);
    }

    public SqlParenthesizedExpr.Builder GetElementIndexBuilder()
    {
      return this.GetElementIndexBuilder(SqlParenthesizedExpr.Factory);
    }

    public void SetElementIndexBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedExpr
    {
      elementIndex.SetBuilder(builder, this);
    }

    public MemberProxy<SqlParenthesizedExpr> GetElementIndexSlot()
    {
      return CreateMemberProxy(this, Accessors.elementIndexAccessor ?? (Accessors.elementIndexAccessor = new MemberAccessor<SqlParenthesizedExpr, OraPlCollectionMethodParam.Builder>(Accessors.Instance.ElementIndexMember)));
    }

    public OraCollectionMethodParamKeyword Keyword
    {
      get { return keyword; }
      set
      {
        // Null is allowed only when editing an origin node. BuildImpl then passes the null keyword
        // to Origin.Copy, whose `keyword ?? this.Keyword` keeps the origin's keyword. Without an
        // origin, a null would reach the emitter.
        if (Origin == null && value == null)
          throw new global::System.ArgumentNullException("value", "Keyword value can't be null.");
        this.keyword = value;
        this.SetModified();
      }
    }

    public SqlArgumentList ArgumentList
    {
      get { return argumentList.Value; }
      // Unlike Keyword, ArgumentList rejects null even when an origin exists.
      set { argumentList.SetValue(value ?? throw new global::System.ArgumentNullException("value", "ArgumentList value can't be null."), this); }
    }

    public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return ((IBaseBuilder)this).GetBuilder<SqlArgumentList, TNode, TBuilder>(factory, ref argumentList);
    }

    public SqlArgumentList.Builder GetArgumentListBuilder()
    {
      return this.GetArgumentListBuilder(SqlArgumentList.Factory);
    }

    public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlArgumentList
    {
      argumentList.SetBuilder(builder, this);
    }

    public MemberProxy<SqlArgumentList> GetArgumentListSlot()
    {
      return CreateMemberProxy(this, Accessors.argumentListAccessor ?? (Accessors.argumentListAccessor = new MemberAccessor<SqlArgumentList, OraPlCollectionMethodParam.Builder>(Accessors.Instance.ArgumentListMember)));
    }

    /// <summary>
    /// The ref-returning methods let a MemberAccessor reach the builder's private Member fields
    /// without making them public.
    /// </summary>
    [global::System.Serializable]
    internal sealed class Accessors
    {
      public static MemberAccessor<SqlName, OraPlCollectionMethodParam.Builder> collectionVariableAccessor;
      public static MemberAccessor<OraPlCollectionMethodIndex, OraPlCollectionMethodParam.Builder> indexAccessor;
      public static MemberAccessor<SqlName, OraPlCollectionMethodParam.Builder> collectionNameAccessor;
      public static MemberAccessor<SqlParenthesizedExpr, OraPlCollectionMethodParam.Builder> outerElementIndexAccessor;
      public static MemberAccessor<SqlParenthesizedExpr, OraPlCollectionMethodParam.Builder> elementIndexAccessor;
      public static MemberAccessor<SqlArgumentList, OraPlCollectionMethodParam.Builder> argumentListAccessor;

      public static readonly Accessors Instance = new Accessors();

      internal ref Member<SqlName> CollectionVariableMember(OraPlCollectionMethodParam.Builder builder)
      {
        // The field is returned by reference so the accessor works on the builder's own field, not
        // on a copy of it.
        return ref builder.collectionVariable;
      }
      internal ref Member<OraPlCollectionMethodIndex> IndexMember(OraPlCollectionMethodParam.Builder builder)
      {
        return ref builder.index;
      }
      internal ref Member<SqlName> CollectionNameMember(OraPlCollectionMethodParam.Builder builder)
      {
        return ref builder.collectionName;
      }
      internal ref Member<SqlParenthesizedExpr> OuterElementIndexMember(OraPlCollectionMethodParam.Builder builder)
      {
        return ref builder.outerElementIndex;
      }
      internal ref Member<SqlParenthesizedExpr> ElementIndexMember(OraPlCollectionMethodParam.Builder builder)
      {
        return ref builder.elementIndex;
      }
      internal ref Member<SqlArgumentList> ArgumentListMember(OraPlCollectionMethodParam.Builder builder)
      {
        return ref builder.argumentList;
      }
    }

    /// <summary>
    /// The origin path and the fresh path resolve each child the same way: the nested builder's
    /// Build() if one is set, otherwise the stored value.
    /// </summary>
    protected override OraPlCollectionMethodParam BuildImpl()
    {
      // Each optional child is wrapped in Option.New and so reaches Copy as a non-null Option?.
      // Copy therefore always takes the builder's value, even an empty one, instead of falling
      // back to the origin's. For example, clearing ElementIndex on the builder removes it from
      // the copy.
      if (Origin != null)
        return Origin.Copy(collectionVariable: Option.New(this.collectionVariable.Builder?.Build() ?? this.collectionVariable.Value), index: Option.New(this.index.Builder?.Build() ?? this.index.Value), collectionName: this.collectionName.GetValue(), outerElementIndex: Option.New(this.outerElementIndex.Builder?.Build() ?? this.outerElementIndex.Value), elementIndex: Option.New(this.elementIndex.Builder?.Build() ?? this.elementIndex.Value), keyword: this.keyword, argumentList: this.argumentList.Builder?.Build() ?? this.argumentList.Value, trackerTokenSource: this.CopyTrackerToken);
      try
      {
        // Dot is not passed here.
        return OraEmit.Instance.PlCollectionMethodParam(this.collectionName.GetValue(), this.keyword, this.collectionVariable.Builder?.Build() ?? this.collectionVariable.Value, this.index.Builder?.Build() ?? this.index.Value, this.outerElementIndex.Builder?.Build() ?? this.outerElementIndex.Value, this.elementIndex.Builder?.Build() ?? this.elementIndex.Value, this.argumentList.Builder?.Build() ?? this.argumentList.Value, Comments);
      }
      catch (global::System.ArgumentNullException e)
      {
        // An ArgumentNullException from the emitter means a required child was never set, and it
        // is rethrown in the form produced by GetMissingMemberException.
        throw GetMissingMemberException(e);
      }
    }
  }
}
