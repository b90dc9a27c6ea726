/*
 * Defines the AST node for a Scala unary plus: an operator token followed by a simple expression,
 * with its serializer, factory and builder. The internal constructors throw on null children. The
 * serializer rebuilds nodes by reading the two children in the same order it writes them. The
 * Builder holds just the operand and, when seeded from a node, produces a copy that keeps that
 * node's operator. New nodes always come from SclEmit.Instance when copying, replacing or
 * building. GetSlot makes the operator slot 0 and the operand slot 1 for generic tree walks.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
  public class SclPositive : SclPrefixOperatorExpr
  {
    public const string NodeName = "Positive";
    /// <summary>
    /// Created when the Factory property is first read and returned unchanged afterwards.
    /// </summary>
    private static SclPositive.Factory132 factory;
    
    /// <summary>
    /// Returned by Serializer.Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 637611839286451455;
    
    /// <summary>
    /// Alias for the inherited Operator, named after this node kind.
    /// </summary>
    public SclOperator Positive => Operator;
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclPositive(SclOperator @operator, SclSimpleExprBase expr) : 
            this(MemberValidation(@operator, expr) ? @operator : default, expr, default(int))
    {
    }
    
    /// <summary>
    /// Returns bool only so it fits a constructor initializer; the outcome is true or an
    /// ArgumentNullException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclOperator @operator, SclSimpleExprBase expr)
    {
      // Because Operator is tested first, a call with both arguments null reports "Operator", and
      // "Expr" is reported only for a missing operand.
      string argName = (@operator == null)?"Operator":(expr == null)?"Expr":default(string);
      if ((argName != default(string)))
      {
        throw new System.ArgumentNullException(argName, "SclPositive must not contain null members.");
      }
      return true;
    }
    
    /// <summary>
    /// Skips validation; the int exists only to select this overload, which the serializer relies
    /// on.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclPositive(SclOperator @operator, SclSimpleExprBase expr, int __filler) : 
            base(@operator, expr, default(int))
    {
    }
    
    /// <summary>
    /// Same null checks as the two-argument constructor, plus the source location passed by
    /// reference.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclPositive(SclOperator @operator, SclSimpleExprBase expr, ref LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(@operator, expr) ? @operator : default, expr)
    {
    }
    
    /// <summary>
    /// Unchecked constructor that carries the location, called after the internal overload has
    /// validated.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclPositive(ref LocationInfo locationInfo, SclOperator @operator, SclSimpleExprBase expr) : 
            base(ref locationInfo, @operator, expr)
    {
    }
    
    #region Factory Constructors
    
    /// <summary>
    /// Hands isError to the base; no operator or operand is stored.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclPositive(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
    {
    }
    
    /// <summary>
    /// Error node made from raw text atoms, used by Factory132.CreateErrorNode for text.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclPositive(Sequence<PlainAtom> text) : 
            base(text)
    {
    }
    
    /// <summary>
    /// Always an error node, since it passes true as isError.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclPositive(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclPositive(PlainAtom node) : 
            base(node)
    {
    }
    #endregion
    
    /// <summary>
    /// Same constant as Builder.TypeId, keeping node and builder in agreement.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.Positive;
    
    /// <summary>
    /// Returns the operator for index 0 and the operand for index 1; any other index throws
    /// ArgumentException, consistent with SlotCount being 2.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill(this.Operator);
        case 1:
          return slot.Fill(Expr);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;
    
    /// <summary>
    /// Exported via MEF as an ISerializerDelegate, so the serialization layer finds it by
    /// composition.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<SclPositive>
    {
      public override long Key => uniqueKey;
      
      /// <summary>
      /// The operator is written first and the operand second; CreateObject depends on exactly this
      /// order.
      /// </summary>
      protected override void WriteChildren(SclPositive node, SerializerContext ctx)
      {
        ctx.Write(node.Operator);
        ctx.Write(node.Expr);
      }
      
      /// <summary>
      /// Uses the __filler constructor and so bypasses MemberValidation; the first Read is the
      /// operator and the second the operand.
      /// </summary>
      protected override SclPositive CreateObject(SerializerContext ctx)
      {
        return new SclPositive(((SclOperator)(ctx.Read())), ((SclSimpleExprBase)(ctx.Read())), default(int));
      }
    }
    
    /// <summary>
    /// The factory is built only when the static field is null and reused on every later call.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SclPositive, SclPositive.Builder> Factory => factory ??( factory = new SclPositive.Factory132());
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory132 : Factory<SclPositive, SclPositive.Builder>
    {
      /// <summary>
      /// Location-only error node, created through the constructor that passes isError as true.
      /// </summary>
      protected override SclPositive CreateErrorNode(ref LocationInfo location)
      {
        return new SclPositive(ref location);
      }
      
      protected override SclPositive CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SclPositive(text);
      }
      
      public override Builder CreateBuilder(SclPositive node)
      {
        return new Builder(node);
      }
    }
    
    /// <summary>
    /// Both inherited copy hooks delegate to Copy, so base-typed copying still returns an
    /// SclPositive.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override SclPrefixOperatorExpr CopyPrefixOperatorExpr(
            SclSimpleExprBase expr,
            ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(expr, trackerTokenSource);
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override SclPrefixExpr CopyPrefixExpr(
            SclSimpleExprBase expr,
            ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(expr, trackerTokenSource);
    }
    
    /// <summary>
    /// Passing null for expr keeps the existing operand. For example, Copy() clones both children
    /// and Copy(e) replaces only the operand. The operator is always carried over, and TrackCopy
    /// receives the new node and the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclPositive Copy(SclSimpleExprBase expr = default(SclSimpleExprBase), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
    {
      SclPositive theCopy = SclEmit.Instance.CreatePositive(this.Operator, ( expr??(this.Expr)));
      TrackCopy(theCopy, trackerTokenSource);
      return theCopy;
    }
    
    /// <summary>
    /// Builds a new node from ctx.Apply of each child, so changes in either child never modify this
    /// node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return SclEmit.Instance.CreatePositive(ctx.Apply(this.Operator), ctx.Apply(Expr));
    }
    
    /// <summary>
    /// Builder tracking only the operand; an origin node, if present, supplies the operator.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclPositive>
    {
      private BaseBuilder.Member<SclSimpleExprBase> expr;
      
      public Builder(SclPositive origin = default(SclPositive))  : 
              base(origin)
      {
        // Starts from the origin's operand, so an unchanged builder yields the same content.
        if ((origin != null))
        {
          this.expr.Value = origin.Expr;
        }
      }
      
      public override int TypeId => SclConstants.Positive;
      
      public SclSimpleExprBase Expr
      {
        get => ((SclSimpleExprBase)(this.expr.Value));
        // A null value throws immediately, naming "value".
        set => this.expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this);
      }
      
      /// <summary>
      /// Returns a builder of the requested type for the operand, created through the factory and
      /// tied to the expr field by reference.
      /// </summary>
      public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode : SclSimpleExprBase
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclSimpleExprBase, TNode, TBuilder>(factory, ref this.expr);
      }
      
      public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode : SclSimpleExprBase
      {
        this.expr.SetBuilder(builder, this);
      }
      
      /// <summary>
      /// The static lambda returns a ref to the field, letting the proxy read and write expr
      /// without capturing state.
      /// </summary>
      public MemberProxy<SclSimpleExprBase> GetExprSlot()
      {
        return CreateMemberProxy<SclPositive.Builder, SclSimpleExprBase>(this, static builder => ref builder.expr);
      }
      
      /// <summary>
      /// If there is an origin, it is copied with the builder's operand and keeps its operator;
      /// otherwise SclEmit.Instance.Positive builds a node from the operand and Comments.
      /// </summary>
      protected override SclPositive BuildImpl()
      {
        // Comparing as object guarantees a reference check regardless of any overloaded equality
        // operator.
        if (((object)this.Origin != null))
        {
          return this.Origin.Copy(expr: expr.GetValue(), trackerTokenSource: CopyTrackerToken);
        }
        try
        {
          return SclEmit.Instance.Positive(expr.GetValue(), Comments);
        }
        catch (System.ArgumentNullException arge)
        {
          // Converts an ArgumentNullException, such as from an unset operand, into the builder's
          // missing-member exception.
          throw GetMissingMemberException(arge);
        }
      }
    }
  }
}
