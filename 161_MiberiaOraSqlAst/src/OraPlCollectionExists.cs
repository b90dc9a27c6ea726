/*
 * Defines an immutable syntax node made of six children: a collection expression, a dot, the
 * EXISTS keyword and a parenthesized index expression. Internal constructors reject null members,
 * while protected ones assign members unchecked, and error-node constructors leave them unset. The
 * children are exposed, serialized and replaced in one fixed order. The nested Builder tracks only
 * the two expressions. Building from an origin goes through Copy, which keeps the origin's dot,
 * keyword and parentheses; a fresh build goes through OraEmit.
 */
#pragma warning disable
 
namespace Miberia.Ora.Sql.Ast
{
  using System;
  using System.Linq;
  using System.Diagnostics.CodeAnalysis;
 
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Miberia.AnsiSql.AST;
 
  public class OraPlCollectionExists : SqlExpr, IOraAst
  {
    public readonly SqlExpr CollectionExpr;
    public readonly SqlOperator Dot;
    public readonly SqlKeyword Exists;
    public readonly SqlPunctuator Lpar;
    public readonly SqlExpr Index;
    public readonly SqlPunctuator Rpar;
    public const string NodeName = "PlCollectionExists";
 
    protected override Precedence Precedence
    {
      get { return Precedence.Primary; }
    }
 
    /// <summary>
    /// MemberValidation runs as a constructor-chain argument, so it throws before any field is
    /// assigned. The ternary only sequences that call, because the method returns true whenever it
    /// does not throw. The trailing 0 selects the protected overload that assigns the fields.
    /// </summary>
    [SuppressMessage("Style", "IDE0060")]
    [ExcludeFromCodeCoverage]
    internal OraPlCollectionExists(SqlExpr collectionExpr, SqlOperator dot, SqlKeyword exists, SqlPunctuator lpar, SqlExpr index, SqlPunctuator rpar)
        : this(MemberValidation(collectionExpr, dot, exists, lpar, index, rpar) ? collectionExpr : (SqlExpr)null, dot, exists, lpar, index, rpar, 0)
     {}
 
    [SuppressMessage("Style", "IDE0060")]
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr collectionExpr, SqlOperator dot, SqlKeyword exists, SqlPunctuator lpar, SqlExpr index, SqlPunctuator rpar)
    {
      // Members are checked in declaration order and only the first null is reported. For example,
      // if both Dot and Rpar are null, the exception names Dot.
      var paramName = collectionExpr == null ? "CollectionExpr"
                    : dot == null ? "Dot"
                    : exists == null ? "Exists"
                    : lpar == null ? "Lpar"
                    : index == null ? "Index"
                    : rpar == null ? "Rpar"
                    : (string)null;
      if (paramName != null)
      {
        throw new ArgumentNullException(paramName, "OraPlCollectionExists must not contain null members.");
      }
      return true;
    }
 
    /// <summary>
    /// Assigns members with no null check. The unused int exists only to give this overload a
    /// signature distinct from the validating internal one. Serializer.CreateObject calls it, so
    /// deserialized nodes skip validation.
    /// </summary>
    [SuppressMessage("Style", "IDE0060")]
    [ExcludeFromCodeCoverage]
    protected OraPlCollectionExists(SqlExpr collectionExpr, SqlOperator dot, SqlKeyword exists, SqlPunctuator lpar, SqlExpr index, SqlPunctuator rpar, int __filler)
        : base(0)
    {
      var init = InitToken;
      this.CollectionExpr = collectionExpr;
      this.Dot  = dot;
      this.Exists  = exists;
      this.Lpar  = lpar;
      this.Index = index;
      this.Rpar  = rpar;
    }
 
    /// <summary>
    /// Same validation as the first constructor, but the node also records the given location.
    /// </summary>
    [SuppressMessage("Style", "IDE0060")]
    [ExcludeFromCodeCoverage]
    internal OraPlCollectionExists(SqlExpr collectionExpr, SqlOperator dot, SqlKeyword exists, SqlPunctuator lpar, SqlExpr index, SqlPunctuator rpar, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(collectionExpr, dot, exists, lpar, index, rpar) ? collectionExpr : (SqlExpr)null, dot, exists, lpar, index, rpar)
    {}
 
    [ExcludeFromCodeCoverage]
    protected OraPlCollectionExists(ref LocationInfo locationInfo, SqlExpr collectionExpr, SqlOperator dot, SqlKeyword exists, SqlPunctuator lpar, SqlExpr index, SqlPunctuator rpar)
        : base(ref locationInfo, false)
    {
      var init = InitToken;
      this.CollectionExpr = collectionExpr;
      this.Dot  = dot;
      this.Exists  = exists;
      this.Lpar  = lpar;
      this.Index = index;
      this.Rpar  = rpar;
    }
 
    /// <summary>
    /// Sets only the base error flag; every child field stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlCollectionExists(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
      var init = InitToken;
    }
 
    [SuppressMessage("Style", "IDE0060")]
    [ExcludeFromCodeCoverage]
    protected internal OraPlCollectionExists(Sequence<PlainAtom> text)
        : base(text)
    {
      var init = InitToken;
    }
 
    /// <summary>
    /// Always marks the node as an error and leaves all children null. NodeFactory uses it for
    /// location-based error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPlCollectionExists(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
      var init = InitToken;
    }
 
    [ExcludeFromCodeCoverage]
    protected OraPlCollectionExists(PlainAtom node)
        : base(node)
    {
      var init = InitToken;
    }
 
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return OraConstants.PlCollectionExists; }
    }
 
    /// <summary>
    /// Slot order matches field order, WriteChildren order and Replace order. Any index outside 0
    /// to 5 throws, so SlotCount must stay equal to the number of cases.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
      case 0: return slot.Fill(this.CollectionExpr);
      case 1: return slot.Fill(this.Dot);
      case 2: return slot.Fill(this.Exists);
      case 3: return slot.Fill(this.Lpar);
      case 4: return slot.Fill(this.Index);
      case 5: return slot.Fill(this.Rpar);
      default: throw new ArgumentException("Index out of bounds");
      }
    }
 
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 6; }
    }
 
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<OraPlCollectionExists, Builder>
    {
      [SuppressMessage("Style", "IDE0060")]
      protected override OraPlCollectionExists CreateErrorNode(ref LocationInfo location)
      {
        return new OraPlCollectionExists(ref location);
      }
 
      [SuppressMessage("Style", "IDE0060")]
      protected override OraPlCollectionExists CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraPlCollectionExists(text);
      }
 
      public override Builder CreateBuilder(OraPlCollectionExists node)
      {
        return new Builder(node);
      }
    }
 
    /// <summary>
    /// Created on the first read of the Factory property.
    /// </summary>
    static NodeFactory factory;
 
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraPlCollectionExists>
    {
      /// <summary>
      /// Returns uniqueKey, which identifies this serializer among exported ISerializerDelegate
      /// implementations.
      /// </summary>
      public override long Key { get { return uniqueKey; } }
 
      protected override void WriteChildren(OraPlCollectionExists node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.CollectionExpr);
        ctx.Write(node.Dot);
        ctx.Write(node.Exists);
        ctx.Write(node.Lpar);
        ctx.Write(node.Index);
        ctx.Write(node.Rpar);
      }
 
      [SuppressMessage("Style", "IDE0060")]
      protected override OraPlCollectionExists CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Reads children in the same order WriteChildren writes them. A mismatched stream fails at
        // the cast with InvalidCastException.
        return new OraPlCollectionExists((SqlExpr)ctx.Read(), (SqlOperator)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
      }
    }
 
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<OraPlCollectionExists>
    {
      /// <summary>
      /// Only the two expressions are editable. The dot, keyword and parentheses come either from
      /// the origin in Copy or from OraEmit when building fresh.
      /// </summary>
      private Member<SqlExpr> collectionExpr;
      private Member<SqlExpr> index;
 
      public Builder(OraPlCollectionExists origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          this.collectionExpr.Value = origin.CollectionExpr;
          this.index.Value = origin.Index;
        }
      }
 
      public override int TypeId { get { return OraConstants.PlCollectionExists; } }
 
      public SqlExpr CollectionExpr
      {
        get 
        { 
          return this.collectionExpr.Value; 
        }
        set 
        { 
          // Null is rejected at assignment time. An unset member therefore surfaces only when
          // BuildImpl runs.
          this.collectionExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CollectionExpr value can't be null."), this); 
        }
      }
 
      public TBuilder GetCollectionExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : SqlExpr
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return this.GetBuilder(factory, ref this.collectionExpr);
      }
 
      public void SetCollectionExprBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : SqlExpr
      {
        this.collectionExpr.SetBuilder(builder, this);
      }
 
      public MemberProxy<SqlExpr> GetCollectionExprSlot()
      {
        // The lambda returns the field by reference, so the proxy reads and writes this builder's
        // slot directly rather than a copy of it.
        return CreateMemberProxy<Builder, SqlExpr>(this, b => ref b.collectionExpr);
      }
 
      public SqlExpr Index
      {
        get 
        { 
          return this.index.Value; 
        }
        set 
        { 
          this.index.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Index value can't be null."), this); 
        }
      }
 
      public TBuilder GetIndexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode : SqlExpr
          where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return this.GetBuilder(factory, ref this.index);
      }
 
      public void SetIndexBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode : SqlExpr
      {
        this.index.SetBuilder(builder, this);
      }
 
      public MemberProxy<SqlExpr> GetIndexSlot()
      {
        // Same by-reference proxy as GetCollectionExprSlot, but bound to the index member.
        return CreateMemberProxy<Builder, SqlExpr>(this, b => ref b.index);
      }
 
      /// <summary>
      /// With an origin, this reuses the origin's four tokens through Copy and records the copy
      /// under CopyTrackerToken. Without an origin, OraEmit builds the node and attaches the
      /// builder's comments, and any ArgumentNullException from a missing member is rethrown as a
      /// missing-member exception.
      /// </summary>
      protected override OraPlCollectionExists BuildImpl()
      {
        if (this.Origin != null)
        {
          return Origin.Copy(
              collectionExpr.GetValue(),
              index.GetValue(),
 
              CopyTrackerToken
          );
        }
        try
        {
          return OraEmit.Instance.PlCollectionExists(
              collectionExpr.GetValue(),
              index.GetValue(),
 
              this.Comments
          );
         }
         catch (ArgumentNullException ex)
         {
           throw this.GetMissingMemberException(ex);
         }
      }
    }
 
    /// <summary>
    /// Must not change, because Serializer.Key reports this value for the node type.
    /// </summary>
    private const long uniqueKey = 639276723780367454L;
 
    [ExcludeFromCodeCoverage]
    public static Factory<OraPlCollectionExists, Builder> Factory
    {
      // Lazily creates the single NodeFactory on first access and reuses it afterwards.
      get { return factory ?? (factory = new NodeFactory()); }
    }
    
    /// <summary>
    /// A null argument means "keep the current child", so Copy cannot clear a member. For example,
    /// Copy(index: x) keeps CollectionExpr and the four tokens and replaces only Index with x. The
    /// new node is then linked to this one through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlCollectionExists Copy(SqlExpr collectionExpr = null, SqlExpr index = null, ICopyTrackerTokenSource trackerTokenSource = null)
    { var result = OraEmit.Instance.CreatePlCollectionExists(collectionExpr ?? (SqlExpr)this.CollectionExpr, (SqlOperator)this.Dot, (SqlKeyword)this.Exists, 
    (SqlPunctuator)this.Lpar, index ?? (SqlExpr)this.Index, (SqlPunctuator)this.Rpar);
    	
    	this.TrackCopy(result, trackerTokenSource);
    	
    	return result;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Passes every child, in slot order, through the replacer context and rebuilds the node from
      // the results. Unchanged children are passed along as ctx.Apply returns them.
      return OraEmit.Instance.CreatePlCollectionExists(ctx.Apply<SqlExpr>(this.CollectionExpr), 
      ctx.Apply<SqlOperator>(this.Dot), ctx.Apply<SqlKeyword>(this.Exists), 
      ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlExpr>(this.Index), 
      ctx.Apply<SqlPunctuator>(this.Rpar));
    }
 
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
 
    static readonly Nil InitToken;
 
    /// <summary>
    /// Copies the language-wide token into InitToken. Each instance constructor reads it into an
    /// unused local.
    /// </summary>
    static OraPlCollectionExists()
    {
      InitToken = OraLanguageServices.InitToken;
    }
 
  }
}
#pragma warning restore
