/*
 * Represents an interval expression in the BQ SQL tree as an immutable node that holds an interval
 * keyword, an optional sign and an operand expression. The validating constructors require
 * non-null keyword and operand, while the serializer rebuilds nodes through a protected overload
 * that skips that check. The child order Interval, Sign, Expr is shared by GetSlot, the
 * serializer's write and read sides and Replace, so these must change together. New nodes come
 * from Copy, Replace and the nested Builder, and each of them hands construction to
 * BQEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast
{
  public class BQIntervalExpr : SqlExpr, IBQAst
  {
    public readonly SqlKeyword Interval;
    public readonly Option<SqlSign> Sign;
    public readonly SqlExpr Expr;
    public const string NodeName = "IntervalExpr";
    /// <summary>
    /// Reading this field in every constructor forces the class's static initializer, and with it
    /// BQLanguageServices.InitToken, to run before any instance exists.
    /// </summary>
    static readonly Nil InitToken=BQLanguageServices.InitToken;
    
    protected override Precedence Precedence { get { return Precedence.Additive; } }
    [ExcludeFromCodeCoverage]
    internal BQIntervalExpr(SqlKeyword interval, Option<SqlSign> sign, SqlExpr expr)
      : this(MemberValidation(interval, expr)?interval:null, sign, expr, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword interval, SqlExpr expr)
    {
      string __what = interval==null ? "Interval" : expr==null ? "Expr" : null;
      if (__what!=null)
        throw new System.ArgumentNullException(__what, "BQIntervalExpr must not contain null members.");
      return true;
    }
    
    [ExcludeFromCodeCoverage]
    protected BQIntervalExpr(SqlKeyword interval, Option<SqlSign> sign, SqlExpr expr, int __filler)
      : base(0)
    {
      _ = InitToken;
      this.Interval = interval;
      this.Sign = sign;
      this.Expr = expr;
    }
    [ExcludeFromCodeCoverage]
    internal BQIntervalExpr(SqlKeyword interval, Option<SqlSign> sign, SqlExpr expr, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(interval, expr)?interval:null, sign, expr)
    {
    }

    [ExcludeFromCodeCoverage]
    protected BQIntervalExpr(ref LocationInfo locationInfo, SqlKeyword interval, Option<SqlSign> sign, SqlExpr expr)
      : base(ref locationInfo, false)
    {
      _ = InitToken;
      this.Interval = interval;
      this.Sign = sign;
      this.Expr = expr;
    }

    [ExcludeFromCodeCoverage]
    protected BQIntervalExpr(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal BQIntervalExpr(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected internal BQIntervalExpr(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected BQIntervalExpr(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return BQConstants.IntervalExpr; } }
    
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot indexes follow the order Interval, Sign, Expr to match SlotCount of 3; Sign fills the
      // slot through Option rather than slot.Fill, since it may hold no value.
      switch (index)
      {
        case 0: return slot.Fill(Interval);
        case 1: return Sign.Fill(ref slot);
        case 2: return slot.Fill(Expr);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    /// <summary>
    /// Created on first access to the Factory property and reused after that.
    /// </summary>
    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<BQIntervalExpr, Builder>
    {
      protected override BQIntervalExpr CreateErrorNode(ref LocationInfo location)
      {
        return new BQIntervalExpr(ref location);
      }
      protected override BQIntervalExpr CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new BQIntervalExpr(text);
      }
      public override Builder CreateBuilder(BQIntervalExpr node)
      {
        return new Builder(node);
      }
    }
    
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<BQIntervalExpr>
    {
      public override long Key { get { return uniqueKey; } }
      /// <summary>
      /// The write order must match the read order in CreateObject: keyword, sign, operand.
      /// </summary>
      protected override void WriteChildren(BQIntervalExpr node, SerializerContext ctx)
      {
        ctx.Write(node.Interval);
        node.Sign.Serialize(ctx);
        ctx.Write(node.Expr);
      }

      protected override BQIntervalExpr CreateObject(SerializerContext ctx)
      {
        // Arguments are evaluated left to right, so the three reads consume the stream in the
        // order WriteChildren wrote it.
        return new BQIntervalExpr((SqlKeyword)ctx.Read(), Option<SqlSign>.Read(ctx), (SqlExpr)ctx.Read(), 0);
      }
    }
    /// <summary>
    /// Returned as the serializer Key, so it must stay distinct from other node types' keys, such
    /// as the one in BQLiteralDataTypeExpression.
    /// </summary>
    const long uniqueKey = 639276723730112251L;
    
    [ExcludeFromCodeCoverage]
    public static Factory<BQIntervalExpr, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    [ExcludeFromCodeCoverage]
    public BQIntervalExpr Copy(System.Nullable<Option<SqlSign>> sign=null, SqlExpr expr=null, ICopyTrackerTokenSource trackerTokenSource =null)
    {
      var __result = BQEmit.Instance.CreateIntervalExpr(Interval, sign.HasValue?sign.Value:Sign, expr??Expr);
      TrackCopy(__result, trackerTokenSource);
      return __result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Applies the replacer context to each child, including the keyword, and then rebuilds the
      // node through the emitter.
      return BQEmit.Instance.CreateIntervalExpr(ctx.Apply(Interval), ctx.Apply(Sign), ctx.Apply(Expr));
    }
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return BQLanguageServices.Instance; } }
    
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<BQIntervalExpr>
    {
      /// <summary>
      /// Seeds the builder from origin, taking the sign only when one is present and the operand in
      /// every case.
      /// </summary>
      public Builder(BQIntervalExpr origin =null)
        : base(origin)
      {
        {
          var ___inlineInitializerValue = origin;
          if (___inlineInitializerValue != null)
          {
            if (___inlineInitializerValue.Sign.HasValue)
              this.sign.Value = ___inlineInitializerValue.Sign.Value;
            this.expr.Value = ___inlineInitializerValue.Expr;
          }
        }
      }
      public override int TypeId
      {
        get { return BQConstants.IntervalExpr; }
      }
      Member<SqlSign> sign;

      public SqlSign Sign
      {
        get { return this.sign.Value; }
        set { this.sign.SetValue(value, this); }
      }

      public TBuilder GetSignBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlSign where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<SqlSign, TNode, TBuilder>(factory, ref sign);
      }
      public void SetSignBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSign
      {
        sign.SetBuilder(builder, this);
      }
      public MemberProxy<SqlSign> GetSignSlot()
      {
        // The ref-returning lambda lets the proxy read and write the sign member field in place.
        return CreateMemberProxy<Builder, SqlSign>(this, t => ref t.sign);
      }
      Member<SqlExpr> expr;

      public SqlExpr Expr
      {
        get { return this.expr.Value; }
        // Unlike the Sign setter, the operand setter rejects null.
        set { this.expr.SetValue(value??throw new System.ArgumentNullException("value", "Expr value can't be null."), this); }
      }

      public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
      }
      public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
      {
        expr.SetBuilder(builder, this);
      }
      public MemberProxy<SqlExpr> GetExprSlot()
      {
        return CreateMemberProxy<Builder, SqlExpr>(this, t => ref t.expr);
      }
      protected override BQIntervalExpr BuildImpl()
      {
        // With an origin the build is a Copy, so the origin's Interval keyword is kept and the
        // result is tracked with the builder's CopyTrackerToken.
        if (Origin!=null)
          return Origin.Copy(Option.New(sign.GetValue()), expr.GetValue(), CopyTrackerToken);
        try
        {          
          // Without an origin no Interval is passed; the emitter gets the operand, the sign and
          // the collected comments, and an ArgumentNullException is rethrown as a missing-member
          // exception.
          return BQEmit.Instance.IntervalExpr(expr.GetValue(), sign.GetValue(), Comments);
        }
        catch (System.ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
