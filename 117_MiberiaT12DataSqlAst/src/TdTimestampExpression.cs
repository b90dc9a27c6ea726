/*
 * Holds a timestamp expression node with three children in fixed order: the Timestamp keyword, an
 * optional with/without-time-zone clause, and the SqlExpr operand. It connects these to slot
 * enumeration, copying, replacement, serialization and a builder. Validating constructors reject a
 * null Timestamp or Expr, but WithTimeZone is an Option and may be empty. Error-node constructors
 * leave all three fields unset and are reached through NodeFactory. New nodes from Copy, Replace
 * and the Builder come from TdEmit.Instance, and the Serializer writes and reads the children in
 * slot order.
 */
#pragma warning disable 1591, 1573, 1572

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Zenletia.Common;

namespace Miberia.T12Data.Sql.Ast {
  public class TdTimestampExpression : SqlCompound, IT12DataAst {
    
    // Attributes
    public const string NodeName = "TimestampExpression";
    /// <summary>
    /// Every constructor reads this field. The access forces static initialization of the type, and
    /// with it TdLanguageServices.InitToken.
    /// </summary>
    static readonly Nil InitToken = TdLanguageServices.InitToken;
    /// <summary>
    /// Returned as Serializer.Key. It differs from the key of the time-zone node, so the two types
    /// are told apart in serialized data.
    /// </summary>
    const long uniqueKey = 639276723624315818L;
    
    public readonly SqlKeyword Timestamp;
    /// <summary>
    /// An empty Option means the clause is absent. It is not a validation failure, which is why
    /// MemberValidation does not check it.
    /// </summary>
    public readonly Option<SqlWithWithoutTimeZone> WithTimeZone;
    public readonly SqlExpr Expr;
    
    // Constructors
    [ExcludeFromCodeCoverage]
    internal TdTimestampExpression(SqlKeyword timestamp, Option<SqlWithWithoutTimeZone> withTimeZone, SqlExpr expr)
        : this(MemberValidation(timestamp, expr) ? timestamp : null, withTimeZone, expr, 0)
    {}
    
    
    /// <summary>
    /// Checks only the two required members and throws on the first null one, Timestamp before
    /// Expr. It returns true so it can sit inside the constructor-initializer ternary, whose null
    /// branch is never reached.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword timestamp, SqlExpr expr)
    {
      if (timestamp == null) throw new ArgumentNullException("Timestamp", "TdTimestampExpression must not contain null members.");
      if (expr == null) throw new ArgumentNullException("Expr", "TdTimestampExpression must not contain null members.");
      return true;
    }
    
    /// <summary>
    /// The __filler parameter only separates this unvalidated overload from the internal one.
    /// Deserialization relies on it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdTimestampExpression(SqlKeyword timestamp, Option<SqlWithWithoutTimeZone> withTimeZone, SqlExpr expr, int __filler)
        :  base(0) 
    {
      _ = InitToken;
      Timestamp = timestamp;
      WithTimeZone = withTimeZone;
      Expr = expr;
    }
    
    [ExcludeFromCodeCoverage]
    internal TdTimestampExpression(SqlKeyword timestamp, Option<SqlWithWithoutTimeZone> withTimeZone, SqlExpr expr, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(timestamp, expr) ? timestamp : null, withTimeZone, expr)
    {}
    
    [ExcludeFromCodeCoverage]
    protected TdTimestampExpression(ref LocationInfo locationInfo, SqlKeyword timestamp, Option<SqlWithWithoutTimeZone> withTimeZone, SqlExpr expr)
      : base(ref locationInfo, false)
    {
      _ = InitToken;
      Timestamp = timestamp;
      WithTimeZone = withTimeZone;
      Expr = expr;
    }    

    /// <summary>
    /// This and the following constructors build error nodes, in which Timestamp, WithTimeZone and
    /// Expr keep their defaults.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdTimestampExpression(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) 
    {
      _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected internal TdTimestampExpression(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected internal TdTimestampExpression(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) 
    {
      _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected TdTimestampExpression(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }    
    
    // Accessors
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdConstants.TimestampExpression; } }
    
    // Methods
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 1 delegates to the Option, which fills the slot only as far as it holds a value.
      // Indices 0 and 2 are plain children, and SlotCount must stay at 3 to match these cases.
      switch(index)
      {
        case 0: return slot.Fill(Timestamp);
        case 1: return WithTimeZone.Fill(ref slot);
        case 2: return slot.Fill(Expr);
      }
      throw new ArgumentException("Index out of bounds");
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }
    
    static NodeFactory factory;
    
    [ExcludeFromCodeCoverage]
    public static Factory<TdTimestampExpression, Builder> Factory 
    {
      // The factory is created lazily on first access and reused afterwards.
      get { return factory ?? (factory = new NodeFactory()); }
    }
    
    [ExcludeFromCodeCoverage]
    class NodeFactory : 
        Factory<TdTimestampExpression, Builder>
    {
      protected override TdTimestampExpression CreateErrorNode(ref LocationInfo location)
      {
        return new TdTimestampExpression(ref location);
      }

      protected override TdTimestampExpression CreateErrorNode(Sequence<PlainAtom> text)
      { 
        return new TdTimestampExpression(text);
      }

      // Returns a new builder for the given item
      public override Builder CreateBuilder(TdTimestampExpression node)
      {
        return new Builder(node);
      }
   }

    
    [ExcludeFromCodeCoverage]
    public TdTimestampExpression Copy(
        Option<SqlWithWithoutTimeZone>? withTimeZone = null,
        SqlExpr expr = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Timestamp cannot be replaced through Copy and is always carried over. Because withTimeZone
      // is a nullable Option, passing null means keep the current clause. Passing an empty Option
      // is a non-null value, so it swaps in an empty clause instead.
      var copy = TdEmit.Instance.CreateTimestampExpression(Timestamp, withTimeZone ?? WithTimeZone, expr ?? Expr);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child, including the optional clause, passes through the replacer context in slot
      // order before the emitter builds the new node.
      return TdEmit.Instance.CreateTimestampExpression(
        ctx.Apply(Timestamp), 
        ctx.Apply(WithTimeZone), 
        ctx.Apply(Expr)); 
    }
    
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
    
    // Serializer
    [ExcludeFromCodeCoverage]
    [Export (typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdTimestampExpression>
    {
      public override long Key { get { return uniqueKey; } }
      
      protected override void WriteChildren(TdTimestampExpression node, SerializerContext ctx)
      {
        // The write order Timestamp, WithTimeZone, Expr must match the read order in CreateObject.
        // The Option serializes itself so that an absent clause can be read back as empty.
        ctx.Write(node.Timestamp);
        node.WithTimeZone.Serialize(ctx);
        ctx.Write(node.Expr);
      }
      
      protected override TdTimestampExpression CreateObject(SerializerContext ctx)
      {
        // Arguments are evaluated left to right, so the three reads consume the children in the
        // order they were written.
        return new TdTimestampExpression(
          (SqlKeyword) ctx.Read(),
          Option<SqlWithWithoutTimeZone>.Read(ctx),
          (SqlExpr) ctx.Read(),
          0);
      }
    } 
      
    // Builder
    [ExcludeFromCodeCoverage]
    public class Builder : 
        CompoundBuilder<TdTimestampExpression>
    {
      public Builder(TdTimestampExpression origin = null)
        : base(origin)
      {
        // The clause is copied only when the origin has one. Otherwise the member stays unset, and
        // the build wraps whatever it then holds in a new Option.
        if (origin != null)
        {
          if (origin.WithTimeZone.HasValue)
            withTimeZone.Value = origin.WithTimeZone.Value;
          expr.Value = origin.Expr;
        }
      }
      
      public  override int TypeId { get { return TdConstants.TimestampExpression; } }

      public SqlWithWithoutTimeZone WithTimeZone
      {
        get
        {
          return withTimeZone.Value;
        }
        // Unlike Expr, this setter accepts null, because the clause is optional.
        set
        {
          withTimeZone.SetValue(value, this);
        }
      }
      
      public TBuilder GetWithTimeZoneBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SqlWithWithoutTimeZone
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder(factory, ref withTimeZone);
      }
      
      public void SetWithTimeZoneBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : SqlWithWithoutTimeZone
      {
        withTimeZone.SetBuilder((IAstBuilder<SqlWithWithoutTimeZone>)builder, this);
      }
      public MemberProxy<SqlWithWithoutTimeZone> GetWithTimeZoneSlot()
      {
        return CreateMemberProxy(this, (Builder b) => ref b.withTimeZone);
      }
 
      public SqlExpr Expr
      {
        get
        {
          return expr.Value;
        }
        set
        {
          // Null is rejected at assignment, since Expr is a required child.
          expr.SetValue(
          value ?? 
            throw new ArgumentNullException("value", "Expr value can't be null."), this);
        }
      }
      
      public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SqlExpr
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder(factory, ref expr);
      }
      
      public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : SqlExpr
      {
        expr.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
      }
      public MemberProxy<SqlExpr> GetExprSlot()
      {
        return CreateMemberProxy(this, (Builder b) => ref b.expr);
      }
 
  
      protected override TdTimestampExpression BuildImpl()
      {
        // With an origin, the clause comes from the nested builder's Build() if one was attached,
        // or else from the stored value, and is wrapped by Option.New. Expr comes from GetValue,
        // and Timestamp is kept from the origin inside Copy.
        if (Origin != null)
          return Origin.Copy(
              withTimeZone: Option.New<SqlWithWithoutTimeZone>(((IBuilder<SqlWithWithoutTimeZone>)withTimeZone.Builder)?.Build() ?? withTimeZone.Value),
          expr: expr.GetValue(),
              trackerTokenSource: CopyTrackerToken);
        try
        {
          // The builder has no Timestamp member, so a fresh node is requested with only Expr, the
          // clause and the builder's Comments. An ArgumentNullException from an unset Expr becomes
          // the builder's missing-member exception.
          return TdEmit.Instance.TimestampExpression(
              expr: expr.GetValue(),
              withTimeZone: ((IBuilder<SqlWithWithoutTimeZone>)withTimeZone.Builder)?.Build() ?? withTimeZone.Value,
          comments: Comments);
        }
        catch (ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
      
      /// <summary>
      /// Each member holds either a plain value or a nested builder, set through the matching
      /// property, the Set…Builder method or the Get…Builder method.
      /// </summary>
      Member<SqlWithWithoutTimeZone> withTimeZone;
      Member<SqlExpr> expr;
    }

  }
}
