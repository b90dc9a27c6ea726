/*
 * Defines two immutable syntax-tree nodes for partition expressions: a truncation form holding a
 * keyword, parentheses, a partition body, a comma and a time keyword, and a range-bucket form
 * holding a keyword and a parenthesized expression. Each node checks its members for null on its
 * public-facing constructors, exposes its children by slot index in grammar order, and writes and
 * reads them in that same order during serialization. Copy and Replace rebuild nodes through
 * BQEmit.Instance rather than calling constructors directly. Each nested Builder holds only the
 * replaceable members. Its BuildImpl either copies from an origin node or asks BQEmit for a fresh
 * node, and it turns a missing member into a builder-specific exception.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using ArtLocInfo = Zenletia.Common.AST.LocationInfo;
using SeqAtom = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;
using TreeBuilder = Zenletia.Common.AST.BaseBuilder;

// All Nodes Definitions
namespace Miberia.BQ.Sql.Ast
{
  //====================================================
  //BQTruncPartition
  //====================================================
  /// <summary>
  /// Class BQTruncPartition.
  ///
  /// Grammar Rule:
  /// <code>
  ///   BQTruncPartition:
  ///     BQTruncOptionKeyword Lpar BQPartitionBody Comma BQTimeKeyword Rpar
  /// ;
  /// </code>
  /// </summary>
  public class BQTruncPartition : SqlCompound,IBQPartitionExpr
  {
    /// <summary>
    /// Children in grammar order; GetSlot indexes 0 to 5, WriteChildren and CreateObject all rely
    /// on this exact order.
    /// </summary>
    public readonly BQTruncOptionKeyword TruncKeyword;
    public readonly SqlPunctuator Lpar;
    public readonly BQPartitionBody ColumnOrPartitionTime;
    public readonly SqlPunctuator Comma;
    public readonly BQTimeKeyword TimeKeyword;
    public readonly SqlPunctuator Rpar;

    public const string NodeName = "TruncPartition";
    /// <summary>
    /// Its initializer reads BQLanguageServices.InitToken, so using this type also touches
    /// BQLanguageServices; every constructor references it through a discard.
    /// </summary>
    private static readonly Nil InitToken = BQLanguageServices.InitToken;

    /// <summary>
    /// Created lazily by the Factory getter on first read and reused afterwards.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned as the serializer Key, which ties serialized data to this node type, so it must
    /// stay distinct from other node types' keys.
    /// </summary>
    private const long uniqueKey = 639276723730082175L;
    protected override int AstType { get { return BQConstants.TruncPartition; } }

    /// <summary>
    /// Validation runs inside the this(...) argument list, so it happens before the base
    /// constructor. MemberValidation either returns true or throws, so the null branch of the
    /// conditional is never used. The trailing 0 selects the unvalidated overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal BQTruncPartition
      (BQTruncOptionKeyword truncKeyword, SqlPunctuator lpar, BQPartitionBody columnOrPartitionTime, SqlPunctuator comma, BQTimeKeyword timeKeyword, SqlPunctuator rpar)
      : this (MemberValidation(truncKeyword, lpar, columnOrPartitionTime, comma, timeKeyword, rpar)
            ? truncKeyword
            : null   ,lpar, columnOrPartitionTime, comma, timeKeyword, rpar, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation
        (BQTruncOptionKeyword truncKeyword, SqlPunctuator lpar, BQPartitionBody columnOrPartitionTime, SqlPunctuator comma, BQTimeKeyword timeKeyword, SqlPunctuator rpar)
    {

      // The chained conditional reports only the first null member in declaration order. For
      // example, with both lpar and rpar null, the exception names "Lpar".
      string nullMember =
              truncKeyword == null
              ? "TruncKeyword"
              : lpar == null
              ? "Lpar"
              : columnOrPartitionTime == null
              ? "ColumnOrPartitionTime"
              : comma == null
              ? "Comma"
              : timeKeyword == null
              ? "TimeKeyword"
              : rpar==null
              ? "Rpar"
            :null;

      if (nullMember != null)
      {
        // The parameter name passed here is the member's name, which lets callers tell which child
        // was missing.
        throw new ArgumentNullException(nullMember, "BQTruncPartition must not contain null members.");
      }
      return true;
    }


    /// <summary>
    /// Assigns members without any null check; the serializer's CreateObject calls this overload
    /// directly, so deserialized children are not validated.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected BQTruncPartition
      (BQTruncOptionKeyword truncKeyword, SqlPunctuator lpar, BQPartitionBody columnOrPartitionTime, SqlPunctuator comma, BQTimeKeyword timeKeyword, SqlPunctuator rpar, int __filler)
      : base(0)
    {
      _ = InitToken;
      TruncKeyword = truncKeyword;
      Lpar = lpar;
      ColumnOrPartitionTime = columnOrPartitionTime;
      Comma = comma;
      TimeKeyword = timeKeyword;
      Rpar = rpar;
    }

    /// <summary>
    /// Same validation-first pattern as the unlocated constructor, but it forwards the location by
    /// ref and marks the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal BQTruncPartition
      (BQTruncOptionKeyword truncKeyword, SqlPunctuator lpar, BQPartitionBody columnOrPartitionTime, SqlPunctuator comma, BQTimeKeyword timeKeyword, SqlPunctuator rpar, ref ArtLocInfo locationInfo)
      : this (ref locationInfo, MemberValidation(truncKeyword, lpar, columnOrPartitionTime, comma, timeKeyword, rpar)
                     ? truncKeyword
                     : null    ,lpar, columnOrPartitionTime, comma, timeKeyword, rpar)
    {
    }

    /// <summary>
    /// Unvalidated located overload reached only after MemberValidation has passed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected BQTruncPartition
      (ref ArtLocInfo locationInfo, BQTruncOptionKeyword truncKeyword, SqlPunctuator lpar, BQPartitionBody columnOrPartitionTime, SqlPunctuator comma, BQTimeKeyword timeKeyword, SqlPunctuator rpar)
     : base(ref locationInfo, false)
    {
      _ = InitToken;
      TruncKeyword = truncKeyword;
      Lpar = lpar;
      ColumnOrPartitionTime = columnOrPartitionTime;
      Comma = comma;
      TimeKeyword = timeKeyword;
      Rpar = rpar;
    }

    /// <summary>
    /// Leaves all six members null; the isError flag is passed straight to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected BQTruncPartition
      (ref ArtLocInfo locationInfo,bool isError) : base(ref locationInfo,isError)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Error node built from raw text; all members stay null, so slot reads return null children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal BQTruncPartition(SeqAtom text) : base(text)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Error node at a location with isError forced true; NodeFactory.CreateErrorNode uses this
    /// overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal BQTruncPartition(ref ArtLocInfo locationInfo) : base(ref locationInfo,true)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Builds a error node that encompass the given node
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected BQTruncPartition(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Maps slot indexes 0 to 5 onto the six children in grammar order and returns whatever
    /// slot.Fill yields. Any other index throws, so callers must stay below SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          {
            return slot.Fill(TruncKeyword);
          }
        case 1:
          {
            return slot.Fill(Lpar);
          }
        case 2:
          {
            return slot.Fill(ColumnOrPartitionTime);
          }
        case 3:
          {
            return slot.Fill(Comma);
          }
        case 4:
          {
            return slot.Fill(TimeKeyword);
          }
        case 5:
          {
            return slot.Fill(Rpar);
          }
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Must equal the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 6; } }

    /// <summary>
    /// Supplies error nodes for a location or for raw text, and builders seeded from an existing
    /// node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory
      : Factory<BQTruncPartition,BQTruncPartition.Builder>
    {
      protected override BQTruncPartition CreateErrorNode(ref ArtLocInfo location)
      {
        return new BQTruncPartition(ref location);
      }

      protected override BQTruncPartition CreateErrorNode(SeqAtom text)
      {
        return new BQTruncPartition(text);
      }

      public override BQTruncPartition.Builder CreateBuilder(BQTruncPartition node)
      {
        return new BQTruncPartition.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<BQTruncPartition,BQTruncPartition.Builder> Factory
    {
      get { return factory??(factory=new NodeFactory()); }
    }

    #region SERIALIZATION
    /// <summary>
    /// The Export attribute lets a composition container discover this serializer as an
    /// ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer
      : CompoundSerializer<BQTruncPartition>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// Write order must match the read order in CreateObject.
      /// </summary>
      protected override void WriteChildren(BQTruncPartition node, SerializerContext ctx)
      {
        ctx.Write(node.TruncKeyword);
        ctx.Write(node.Lpar);
        ctx.Write(node.ColumnOrPartitionTime);
        ctx.Write(node.Comma);
        ctx.Write(node.TimeKeyword);
        ctx.Write(node.Rpar);
      }

      protected override BQTruncPartition CreateObject(SerializerContext ctx)
      {
        // Reads children in the order WriteChildren wrote them; a stream in another order fails at
        // the casts. The filler overload skips null validation.
        return new BQTruncPartition(
          (BQTruncOptionKeyword)ctx.Read()
          , (SqlPunctuator)ctx.Read()
          , (BQPartitionBody)ctx.Read()
          , (SqlPunctuator)ctx.Read()
          , (BQTimeKeyword)ctx.Read()
          , (SqlPunctuator)ctx.Read(), 0);
      }
    }
    #endregion
    /// <summary>
    /// Only the keyword, body and time keyword can be replaced; punctuators are always reused. A
    /// null argument means "keep the current value", so Copy cannot clear a member. For example,
    /// Copy(timeKeyword: k) keeps TruncKeyword and ColumnOrPartitionTime and swaps in k. TrackCopy
    /// then links the new node through trackerTokenSource.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public BQTruncPartition Copy
      (BQTruncOptionKeyword truncKeyword=null , BQPartitionBody columnOrPartitionTime=null , BQTimeKeyword timeKeyword=null , ICopyTrackerTokenSource trackerTokenSource=null)
    {
      BQTruncPartition copied = BQEmit.Instance.CreateTruncPartition
        ( truncKeyword==null?this.TruncKeyword : truncKeyword  ,    Lpar  ,      columnOrPartitionTime??ColumnOrPartitionTime  ,      Comma  ,      timeKeyword==null?this.TimeKeyword : timeKeyword  ,      Rpar      );
      TrackCopy(copied, trackerTokenSource);
      return copied;
    }

    /// <summary>
    /// Unlike Copy, every child, punctuators included, passes through ctx.Apply before the node is
    /// rebuilt.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return BQEmit.Instance.CreateTruncPartition
        ( ctx.Apply(this.TruncKeyword)  ,  ctx.Apply(this.Lpar)  ,  ctx.Apply(this.ColumnOrPartitionTime)  ,  ctx.Apply(this.Comma)  ,  ctx.Apply(this.TimeKeyword)  ,  ctx.Apply(this.Rpar)      );
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get { return BQLanguageServices.Instance; }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<BQTruncPartition>
    {
      #region Generated Code For Builder
      /// <summary>
      /// Shared by all builders and created on first GetColumnOrPartitionTimeSlot call; it returns
      /// a ref to the builder's member field.
      /// </summary>
      private static MemberAccessor<BQPartitionBody,Builder> columnOrPartitionTime_accessor;

      /// <summary>
      /// Seeds only the three replaceable members from origin. Fields are assigned directly, so the
      /// setters' SetModified is not triggered by seeding.
      /// </summary>
      public Builder(BQTruncPartition origin = null) : base(origin)
      {
        if(origin!=null)
        {
          this.truncKeyword= origin.TruncKeyword;
          
          // The body sits in a Member wrapper so that a nested builder can later stand in for its
          // value.
          columnOrPartitionTime.Value= origin.ColumnOrPartitionTime;
          this.timeKeyword= origin.TimeKeyword;
        }
      }
      public override int TypeId
      {
        get { return BQConstants.TruncPartition; }
      }
      private BQTruncOptionKeyword truncKeyword;
      public BQTruncOptionKeyword TruncKeyword
      {
        get { return this.truncKeyword; }
        set
        {
          // A null value is rejected only when there is no origin. With an origin, null flows into
          // Copy, which then keeps the origin's keyword.
          if ( Origin == null && value == null )
            throw new ArgumentNullException("value", "TruncKeyword value can't be null.");
          this.truncKeyword = value;
          this.SetModified();
        }
      }
      private Member<BQPartitionBody> columnOrPartitionTime;
      public BQPartitionBody ColumnOrPartitionTime
      {
        get { return columnOrPartitionTime.Value; }
        set
        {
          // The body rejects null whether or not an origin exists; the builder itself is passed as
          // the member's owner.
          columnOrPartitionTime.SetValue
            ( value!=null?value:throw new ArgumentNullException("value", "ColumnOrPartitionTime value can't be null."),this);  
      }
      }
      public TBuilder GetColumnOrPartitionTimeBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : BQPartitionBody where TBuilder : TreeBuilder,IAstBuilder<TNode>
      {
        // Passes the member field by ref so the nested builder it returns is stored in this
        // builder's slot.
        return GetBuilder(factory,ref this.columnOrPartitionTime);
      }
  

      public void SetColumnOrPartitionTimeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : BQPartitionBody
      {
        this.columnOrPartitionTime.SetBuilder(builder, this);
      }

      public MemberProxy<BQPartitionBody> GetColumnOrPartitionTimeSlot()
      {
        // Returns a proxy that reaches the member field through the cached accessor.
        return CreateMemberProxy(this, columnOrPartitionTime_accessor??(columnOrPartitionTime_accessor=new MemberAccessor<BQPartitionBody,Builder>(x=>ref x.columnOrPartitionTime)));
      }

      private BQTimeKeyword timeKeyword;
      public BQTimeKeyword TimeKeyword
      {
        get { return this.timeKeyword; }
        set
        {
          // Same rule as TruncKeyword: null is allowed only when an origin supplies the fallback.
          if ( Origin == null && value == null )
            throw new ArgumentNullException("value", "TimeKeyword value can't be null.");
          this.timeKeyword = value;
          this.SetModified();
        }
      }
      protected override BQTruncPartition BuildImpl()
      {
        // With an origin, building is a Copy, so any null member falls back to the origin's value
        // and the punctuators come from the origin.
        if (Origin != null)
        {
          return Origin.Copy
          (  
              truncKeyword,
              columnOrPartitionTime.GetValue(),
              timeKeyword,
              CopyTrackerToken
          );  
        }

        // Without an origin, BQEmit builds the node from the three members plus any attached
        // Comments; punctuators are not taken from the builder.
        try
        {
          return BQEmit.Instance.TruncPartition
          (  
              truncKeyword,
              columnOrPartitionTime.GetValue(),
              timeKeyword,
                  Comments
          );
        }
        catch (ArgumentNullException x)
        {
          // Rewraps a null-member failure with GetMissingMemberException.
          throw GetMissingMemberException(x);
        }
      }
      #endregion
    }
  }

  //====================================================
  //BQRangeBucketPartition
  //====================================================
  /// <summary>
  /// Class BQRangeBucketPartition.
  ///
  /// Grammar Rule:
  /// <code>
  ///   BQRangeBucketPartition:
  ///     BQKeyword SqlParenthesizedExpr
  /// ;
  /// </code>
  /// </summary>
  public class BQRangeBucketPartition : SqlCompound,IBQPartitionExpr
  {
    /// <summary>
    /// The keyword is never replaceable: Copy and the Builder both keep the existing one.
    /// </summary>
    public readonly BQKeyword Rangebucket;
    public readonly SqlParenthesizedExpr Expr;

    public const string NodeName = "RangeBucketPartition";
    private static readonly Nil InitToken = BQLanguageServices.InitToken;

    private static NodeFactory factory;
    /// <summary>
    /// Serializer Key for this node type, separate from the truncation node's key.
    /// </summary>
    private const long uniqueKey = 639276723730078568L;
    protected override int AstType { get { return BQConstants.RangeBucketPartition; } }

    /// <summary>
    /// Validates before delegating; as above, MemberValidation throws rather than returning false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal BQRangeBucketPartition
      (BQKeyword rangebucket, SqlParenthesizedExpr expr)
      : this (MemberValidation(rangebucket, expr)
            ? rangebucket
            : null   ,expr, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation
        (BQKeyword rangebucket, SqlParenthesizedExpr expr)
    {

      // Rangebucket is checked before Expr, so when both are null the exception names
      // "Rangebucket".
      string nullMember =
              rangebucket == null
              ? "Rangebucket"
              : expr == null
              ? "Expr"
            :null;

      if (nullMember != null)
      {
        throw new ArgumentNullException(nullMember, "BQRangeBucketPartition must not contain null members.");
      }
      return true;
    }


    /// <summary>
    /// Unvalidated overload used by deserialization.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected BQRangeBucketPartition
      (BQKeyword rangebucket, SqlParenthesizedExpr expr, int __filler)
      : base(0)
    {
      _ = InitToken;
      Rangebucket = rangebucket;
      Expr = expr;
    }

    [ExcludeFromCodeCoverage]
    internal BQRangeBucketPartition
      (BQKeyword rangebucket, SqlParenthesizedExpr expr, ref ArtLocInfo locationInfo)
      : this (ref locationInfo, MemberValidation(rangebucket, expr)
                     ? rangebucket
                     : null   ,expr)
    {
    }

    [ExcludeFromCodeCoverage]
    protected BQRangeBucketPartition
      (ref ArtLocInfo locationInfo, BQKeyword rangebucket, SqlParenthesizedExpr expr)
     : base(ref locationInfo, false)
    {
      // Reached only after MemberValidation has passed in the located internal constructor.
      _ = InitToken;
      Rangebucket = rangebucket;
      Expr = expr;
    }

    [ExcludeFromCodeCoverage]
    protected BQRangeBucketPartition
      (ref ArtLocInfo locationInfo,bool isError) : base(ref locationInfo,isError)
    {
      // Error-capable overload that leaves both members null.
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal BQRangeBucketPartition(SeqAtom text) : base(text)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal BQRangeBucketPartition(ref ArtLocInfo locationInfo) : base(ref locationInfo,true)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Builds a error node that encompass the given node
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected BQRangeBucketPartition(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 is the keyword and 1 the parenthesized expression; anything else throws.
      switch (index)
      {
        case 0:
          {
            return slot.Fill(Rangebucket);
          }
        case 1:
          {
            return slot.Fill(Expr);
          }
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Must match the two cases in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    [ExcludeFromCodeCoverage]
    private class NodeFactory
      : Factory<BQRangeBucketPartition,BQRangeBucketPartition.Builder>
    {
      protected override BQRangeBucketPartition CreateErrorNode(ref ArtLocInfo location)
      {
        return new BQRangeBucketPartition(ref location);
      }

      protected override BQRangeBucketPartition CreateErrorNode(SeqAtom text)
      {
        return new BQRangeBucketPartition(text);
      }

      public override BQRangeBucketPartition.Builder CreateBuilder(BQRangeBucketPartition node)
      {
        return new BQRangeBucketPartition.Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<BQRangeBucketPartition,BQRangeBucketPartition.Builder> Factory
    {
      get { return factory??(factory=new NodeFactory()); }
    }

    #region SERIALIZATION
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer
      : CompoundSerializer<BQRangeBucketPartition>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(BQRangeBucketPartition node, SerializerContext ctx)
      {
        ctx.Write(node.Rangebucket);
        ctx.Write(node.Expr);
      }

      /// <summary>
      /// Reads the keyword then the expression, mirroring WriteChildren.
      /// </summary>
      protected override BQRangeBucketPartition CreateObject(SerializerContext ctx)
      {
        return new BQRangeBucketPartition(
          (BQKeyword)ctx.Read()
          , (SqlParenthesizedExpr)ctx.Read(), 0);
      }
    }
    #endregion
    /// <summary>
    /// Only Expr can be swapped; a null expr keeps the current one. TrackCopy links the new node to
    /// this one through trackerTokenSource.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public BQRangeBucketPartition Copy
      (SqlParenthesizedExpr expr=null , ICopyTrackerTokenSource trackerTokenSource=null)
    {
      BQRangeBucketPartition copied = BQEmit.Instance.CreateRangeBucketPartition
        ( Rangebucket  ,    expr??Expr      );
      TrackCopy(copied, trackerTokenSource);
      return copied;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Both children pass through ctx.Apply before BQEmit builds the replacement.
      return BQEmit.Instance.CreateRangeBucketPartition
        ( ctx.Apply(this.Rangebucket)  ,  ctx.Apply(this.Expr)      );
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get { return BQLanguageServices.Instance; }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<BQRangeBucketPartition>
    {
      #region Generated Code For Builder
      /// <summary>
      /// Cached on first GetExprSlot call and shared by all builders.
      /// </summary>
      private static MemberAccessor<SqlParenthesizedExpr,Builder> expr_accessor;

      /// <summary>
      /// Only Expr is seeded from origin; the builder has no member for the keyword.
      /// </summary>
      public Builder(BQRangeBucketPartition origin = null) : base(origin)
      {
        if(origin!=null)
        {
          
          expr.Value= origin.Expr;
        }
      }
      public override int TypeId
      {
        get { return BQConstants.RangeBucketPartition; }
      }
      private Member<SqlParenthesizedExpr> expr;
      public SqlParenthesizedExpr Expr
      {
        get { return expr.Value; }
        set
        {
          // Null is rejected even with an origin, unlike the truncation builder's keyword setters.
          expr.SetValue
            ( value!=null?value:throw new ArgumentNullException("value", "Expr value can't be null."),this);  
      }
      }
      public TBuilder GetExprBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlParenthesizedExpr where TBuilder : TreeBuilder,IAstBuilder<TNode>
      {
        return GetBuilder(factory,ref this.expr);
      }
  
      /// <summary>
      /// Shortcut that uses SqlParenthesizedExpr.Factory to produce the nested builder.
      /// </summary>
      public SqlParenthesizedExpr.Builder GetExprBuilder()
      {
        return GetExprBuilder<SqlParenthesizedExpr,SqlParenthesizedExpr.Builder>(SqlParenthesizedExpr.Factory);
      }

      public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedExpr
      {
        this.expr.SetBuilder(builder, this);
      }

      public MemberProxy<SqlParenthesizedExpr> GetExprSlot()
      {
        return CreateMemberProxy(this, expr_accessor??(expr_accessor=new MemberAccessor<SqlParenthesizedExpr,Builder>(x=>ref x.expr)));
      }

      /// <summary>
      /// If a nested builder is attached, it is built first and its result is stored back into
      /// expr.Value, so later reads of Expr see the built node. Otherwise the stored value is used
      /// as is.
      /// </summary>
      protected override BQRangeBucketPartition BuildImpl()
      {
        if (Origin != null)
        {
          // With an origin, a null expression makes Copy keep the origin's Expr along with its
          // keyword.
          return Origin.Copy
          (  
              expr.Builder!=null?expr.Value=expr.Builder.Build():expr.Value,
              CopyTrackerToken
          );  
        }

        try
        {
          // Without an origin, only the expression and Comments are passed; BQEmit supplies the
          // rest.
          return BQEmit.Instance.RangeBucketPartition
          (  
              expr.Builder!=null?expr.Value=expr.Builder.Build():expr.Value,
                  Comments
          );
        }
        catch (ArgumentNullException x)
        {
          // Rewraps a missing expression as a builder missing-member exception.
          throw GetMissingMemberException(x);
        }
      }
      #endregion
    }
  }
}
