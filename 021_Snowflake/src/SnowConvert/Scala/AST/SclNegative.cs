/*
 * Defines the AST node for a Scala unary minus: an operator token followed by a simple expression,
 * together with its serializer, factory and builder. A node can be made in three ways. The
 * internal constructors reject null children. The serializer reads both children back in the order
 * it wrote them. A Builder holds only the operand and, when it started from an existing node,
 * copies that node so its operator is kept. Copy and Replace never change a node; they build a new
 * one through SclEmit.Instance.CreateNegative. GetSlot exposes the operator as slot 0 and the
 * operand as slot 1 for generic traversal.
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
  public class SclNegative : SclPrefixOperatorExpr
  {
    public const string NodeName = "Negative";
    /// <summary>
    /// Filled by the Factory property on first read and reused on every later read.
    /// </summary>
    private static SclNegative.Factory130 factory;
    
    /// <summary>
    /// Returned by Serializer.Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 637611839286441451;
    
    /// <summary>
    /// Alias for the inherited Operator, named for this node kind.
    /// </summary>
    public SclOperator Negative => Operator;
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclNegative(SclOperator @operator, SclSimpleExprBase expr) : 
            this(MemberValidation(@operator, expr) ? @operator : default, expr, default(int))
    {
    }
    
    /// <summary>
    /// Returns bool only so it can be called inside a constructor initializer; it returns true or
    /// throws ArgumentNullException for the first null member.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclOperator @operator, SclSimpleExprBase expr)
    {
      // Operator is tested first, so with both arguments null the exception names "Operator", and
      // it names "Expr" only when the operator is present.
      string argName = (@operator == null)?"Operator":(expr == null)?"Expr":default(string);
      if ((argName != default(string)))
      {
        throw new System.ArgumentNullException(argName, "SclNegative must not contain null members.");
      }
      return true;
    }
    
    /// <summary>
    /// Skips validation; the int parameter exists only to pick this overload, which the serializer
    /// uses to rebuild nodes from stored children.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclNegative(SclOperator @operator, SclSimpleExprBase expr, int __filler) : 
            base(@operator, expr, default(int))
    {
    }
    
    /// <summary>
    /// Applies the same null checks as the two-argument constructor and also records the source
    /// location, which is passed by reference.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclNegative(SclOperator @operator, SclSimpleExprBase expr, ref LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(@operator, expr) ? @operator : default, expr)
    {
    }
    
    /// <summary>
    /// Unvalidated location-carrying counterpart, reached after the internal overload has checked
    /// its arguments.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclNegative(ref LocationInfo locationInfo, SclOperator @operator, SclSimpleExprBase expr) : 
            base(ref locationInfo, @operator, expr)
    {
    }
    
    #region Factory Constructors
    
    /// <summary>
    /// Passes isError straight to the base; neither the operator nor the operand is assigned.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclNegative(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
    {
    }
    
    /// <summary>
    /// Error node built from raw text atoms, used by Factory130.CreateErrorNode for text.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclNegative(Sequence<PlainAtom> text) : 
            base(text)
    {
    }
    
    /// <summary>
    /// Always marks the node as an error by passing true for isError.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclNegative(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclNegative(PlainAtom node) : 
            base(node)
    {
    }
    #endregion
    
    /// <summary>
    /// Same constant that Builder.TypeId reports, so the node and its builder agree on the kind.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.Negative;
    
    /// <summary>
    /// Index 0 yields the operator and index 1 the operand. Any other index, negative ones
    /// included, throws ArgumentException, which matches the SlotCount of 2.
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
    /// Exported through MEF as an ISerializerDelegate, so the serialization layer finds it by
    /// composition rather than by a direct reference.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<SclNegative>
    {
      public override long Key => uniqueKey;
      
      /// <summary>
      /// Writes the operator before the operand; CreateObject reads them back in the same order, so
      /// the two methods must change together.
      /// </summary>
      protected override void WriteChildren(SclNegative node, SerializerContext ctx)
      {
        ctx.Write(node.Operator);
        ctx.Write(node.Expr);
      }
      
      /// <summary>
      /// Uses the __filler constructor, which skips MemberValidation. The first Read is cast to the
      /// operator and the second to the operand.
      /// </summary>
      protected override SclNegative CreateObject(SerializerContext ctx)
      {
        return new SclNegative(((SclOperator)(ctx.Read())), ((SclSimpleExprBase)(ctx.Read())), default(int));
      }
    }
    
    /// <summary>
    /// The ?? assignment creates the factory on the first access and returns the cached instance
    /// after that.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SclNegative, SclNegative.Builder> Factory => factory ??( factory = new SclNegative.Factory130());
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory130 : Factory<SclNegative, SclNegative.Builder>
    {
      /// <summary>
      /// Location-only error node, built through the constructor that passes isError as true.
      /// </summary>
      protected override SclNegative CreateErrorNode(ref LocationInfo location)
      {
        return new SclNegative(ref location);
      }
      
      protected override SclNegative CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SclNegative(text);
      }
      
      public override Builder CreateBuilder(SclNegative node)
      {
        return new Builder(node);
      }
    }
    
    /// <summary>
    /// Both inherited copy hooks route to Copy, so copying through a base-typed reference still
    /// yields an SclNegative.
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
    /// A null expr keeps the current operand. For example, Copy() reuses both children, while
    /// Copy(e) replaces only the operand. The operator is always reused, and the new node goes to
    /// TrackCopy with the token source before it is returned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclNegative Copy(SclSimpleExprBase expr = default(SclSimpleExprBase), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
    {
      SclNegative theCopy = SclEmit.Instance.CreateNegative(this.Operator, ( expr??(this.Expr)));
      TrackCopy(theCopy, trackerTokenSource);
      return theCopy;
    }
    
    /// <summary>
    /// Rebuilds the node from both children after passing each through ctx.Apply, so a replacement
    /// inside either child produces a new node rather than altering this one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return SclEmit.Instance.CreateNegative(ctx.Apply(this.Operator), ctx.Apply(Expr));
    }
    
    /// <summary>
    /// Mutable builder that holds only the operand; when there is an origin node, the operator
    /// comes from it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclNegative>
    {
      private BaseBuilder.Member<SclSimpleExprBase> expr;
      
      public Builder(SclNegative origin = default(SclNegative))  : 
              base(origin)
      {
        // Seeds the operand from the origin, so a builder left untouched rebuilds the same
        // content.
        if ((origin != null))
        {
          this.expr.Value = origin.Expr;
        }
      }
      
      public override int TypeId => SclConstants.Negative;
      
      public SclSimpleExprBase Expr
      {
        get => ((SclSimpleExprBase)(this.expr.Value));
        // Null is rejected at set time, with "value" as the parameter name.
        set => this.expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this);
      }
      
      /// <summary>
      /// Returns a builder of the requested type for the operand, obtained through the given
      /// factory and bound to the expr field by reference.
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
      /// The static lambda returns a ref to the field, so the proxy reads and writes this builder's
      /// expr directly without capturing any state.
      /// </summary>
      public MemberProxy<SclSimpleExprBase> GetExprSlot()
      {
        return CreateMemberProxy<SclNegative.Builder, SclSimpleExprBase>(this, static builder => ref builder.expr);
      }
      
      /// <summary>
      /// With an origin, copies it using the current operand and keeps the origin's operator.
      /// Otherwise it creates a new node from the operand and Comments via
      /// SclEmit.Instance.Negative.
      /// </summary>
      protected override SclNegative BuildImpl()
      {
        // Casting to object forces a reference null test that bypasses any overloaded equality
        // operator.
        if (((object)this.Origin != null))
        {
          return this.Origin.Copy(expr: expr.GetValue(), trackerTokenSource: CopyTrackerToken);
        }
        try
        {
          return SclEmit.Instance.Negative(expr.GetValue(), Comments);
        }
        catch (System.ArgumentNullException arge)
        {
          // A null child surfaces as ArgumentNullException, for example when Expr was never set,
          // and is rethrown as the builder's missing-member exception.
          throw GetMissingMemberException(arge);
        }
      }
    }
  }
}
