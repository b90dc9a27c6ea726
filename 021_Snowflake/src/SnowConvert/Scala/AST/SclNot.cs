/*
 * Defines the AST node for a Scala logical negation: a prefix operator token applied to a simple
 * expression, plus the serializer, factory and builder that go with it. Validating constructors
 * refuse null children. The serializer restores both children without validation, reading them in
 * the order it wrote them. The Builder tracks only the operand and takes the operator from the
 * node it was seeded with. Copy, Replace and the builder all go through SclEmit.Instance, so
 * existing nodes are never changed. GetSlot presents the operator and the operand as slots 0 and
 * 1.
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
  public class SclNot : SclPrefixOperatorExpr
  {
    public const string NodeName = "Not";
    /// <summary>
    /// Cached factory instance, set on the first read of the Factory property.
    /// </summary>
    private static SclNot.Factory131 factory;
    
    /// <summary>
    /// Returned by Serializer.Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 637611839286461461;
    
    /// <summary>
    /// Alias for the inherited Operator under this node's own name.
    /// </summary>
    public SclOperator Not => Operator;
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclNot(SclOperator @operator, SclSimpleExprBase expr) : 
            this(MemberValidation(@operator, expr) ? @operator : default, expr, default(int))
    {
    }
    
    /// <summary>
    /// Declared as bool so it can run inside a constructor initializer; it returns true or throws
    /// ArgumentNullException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclOperator @operator, SclSimpleExprBase expr)
    {
      // The operator is checked before the operand, so if both are null the reported name is
      // "Operator".
      string argName = (@operator == null)?"Operator":(expr == null)?"Expr":default(string);
      if ((argName != default(string)))
      {
        throw new System.ArgumentNullException(argName, "SclNot must not contain null members.");
      }
      return true;
    }
    
    /// <summary>
    /// Unvalidated overload told apart by its int parameter; the serializer calls it with stored
    /// children.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclNot(SclOperator @operator, SclSimpleExprBase expr, int __filler) : 
            base(@operator, expr, default(int))
    {
    }
    
    /// <summary>
    /// Validates like the two-argument constructor and additionally records the referenced source
    /// location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclNot(SclOperator @operator, SclSimpleExprBase expr, ref LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(@operator, expr) ? @operator : default, expr)
    {
    }
    
    /// <summary>
    /// Location-carrying constructor without checks, reached once the internal overload has
    /// validated.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclNot(ref LocationInfo locationInfo, SclOperator @operator, SclSimpleExprBase expr) : 
            base(ref locationInfo, @operator, expr)
    {
    }
    
    #region Factory Constructors
    
    /// <summary>
    /// Forwards isError unchanged; the operator and operand stay unassigned.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclNot(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
    {
    }
    
    /// <summary>
    /// Error node holding raw text atoms, created by Factory131 for text input.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclNot(Sequence<PlainAtom> text) : 
            base(text)
    {
    }
    
    /// <summary>
    /// Always produces an error node, since it passes true for isError.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclNot(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
    {
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclNot(PlainAtom node) : 
            base(node)
    {
    }
    #endregion
    
    /// <summary>
    /// Matches Builder.TypeId, so the node and its builder report the same kind.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.Not;
    
    /// <summary>
    /// Slot 0 is the operator and slot 1 the operand. Every other index throws ArgumentException,
    /// in line with a SlotCount of 2.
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
    /// MEF export as an ISerializerDelegate, letting the serialization layer discover this
    /// serializer through composition.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<SclNot>
    {
      public override long Key => uniqueKey;
      
      /// <summary>
      /// The write order of operator then operand is exactly the read order in CreateObject, so the
      /// two must stay in step.
      /// </summary>
      protected override void WriteChildren(SclNot node, SerializerContext ctx)
      {
        ctx.Write(node.Operator);
        ctx.Write(node.Expr);
      }
      
      /// <summary>
      /// Calls the __filler constructor, which skips MemberValidation; the first Read becomes the
      /// operator and the second the operand.
      /// </summary>
      protected override SclNot CreateObject(SerializerContext ctx)
      {
        return new SclNot(((SclOperator)(ctx.Read())), ((SclSimpleExprBase)(ctx.Read())), default(int));
      }
    }
    
    /// <summary>
    /// Assigns a new factory only while the static field is still null, then returns the cached
    /// one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SclNot, SclNot.Builder> Factory => factory ??( factory = new SclNot.Factory131());
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory131 : Factory<SclNot, SclNot.Builder>
    {
      /// <summary>
      /// Location-only error node, built through the constructor that sets isError to true.
      /// </summary>
      protected override SclNot CreateErrorNode(ref LocationInfo location)
      {
        return new SclNot(ref location);
      }
      
      protected override SclNot CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SclNot(text);
      }
      
      public override Builder CreateBuilder(SclNot node)
      {
        return new Builder(node);
      }
    }
    
    /// <summary>
    /// Both copy hooks declared in base classes forward to Copy, so a copy made through a base
    /// reference is still an SclNot.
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
    /// A null expr leaves the operand unchanged. For example, Copy() duplicates the node and
    /// Copy(e) swaps in e. The operator is always reused, and the new node is passed to TrackCopy
    /// with the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclNot Copy(SclSimpleExprBase expr = default(SclSimpleExprBase), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
    {
      SclNot theCopy = SclEmit.Instance.CreateNot(this.Operator, ( expr??(this.Expr)));
      TrackCopy(theCopy, trackerTokenSource);
      return theCopy;
    }
    
    /// <summary>
    /// Each child passes through ctx.Apply, and a new node is built from the results rather than
    /// editing this one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return SclEmit.Instance.CreateNot(ctx.Apply(this.Operator), ctx.Apply(Expr));
    }
    
    /// <summary>
    /// Builder holding only the operand; the operator is taken from the origin node when one is
    /// given.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclNot>
    {
      private BaseBuilder.Member<SclSimpleExprBase> expr;
      
      public Builder(SclNot origin = default(SclNot))  : 
              base(origin)
      {
        // Copies the origin's operand, so building without changes reproduces the origin's
        // content.
        if ((origin != null))
        {
          this.expr.Value = origin.Expr;
        }
      }
      
      public override int TypeId => SclConstants.Not;
      
      public SclSimpleExprBase Expr
      {
        get => ((SclSimpleExprBase)(this.expr.Value));
        // Throws at assignment time when given null.
        set => this.expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this);
      }
      
      /// <summary>
      /// Returns a builder of the requested type for the operand, produced through the factory and
      /// attached to the expr field by reference.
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
      /// The static lambda hands back a ref to the field, so the proxy works directly on this
      /// builder's expr without capturing anything.
      /// </summary>
      public MemberProxy<SclSimpleExprBase> GetExprSlot()
      {
        return CreateMemberProxy<SclNot.Builder, SclSimpleExprBase>(this, static builder => ref builder.expr);
      }
      
      /// <summary>
      /// An origin is copied with the current operand and keeps its operator. Without an origin,
      /// SclEmit.Instance.Not creates a node from the operand and Comments.
      /// </summary>
      protected override SclNot BuildImpl()
      {
        // The object cast makes this a plain reference check, bypassing any overloaded equality
        // operator.
        if (((object)this.Origin != null))
        {
          return this.Origin.Copy(expr: expr.GetValue(), trackerTokenSource: CopyTrackerToken);
        }
        try
        {
          return SclEmit.Instance.Not(expr.GetValue(), Comments);
        }
        catch (System.ArgumentNullException arge)
        {
          // An ArgumentNullException, for example from an operand that was never set, is turned
          // into the builder's missing-member exception.
          throw GetMissingMemberException(arge);
        }
      }
    }
  }
}
