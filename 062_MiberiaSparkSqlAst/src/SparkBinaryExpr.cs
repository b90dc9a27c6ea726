/*
 * Defines a Spark SQL binary operation node holding a left expression, an operator node and a
 * right expression, plus its error-node factory, MEF-exported serializer and Builder. It derives
 * from SparkExpr, which supplies the init-token read and the Services property, so none of its own
 * constructors touch those. Public constructors reject any null member, checked in left, operator,
 * right order, while error constructors leave all three null. The node stores the operator as a
 * SparkBinaryOperator node, but Copy and the Builder work with a BinaryOperator value and turn it
 * back into a node through SparkEmit.BinaryOperator.
 */
namespace Miberia.Spark.Sql.Ast
{
  using Miberia.Assessment.AssessmentMode.Attributes;
  using System;
  using System.Diagnostics.CodeAnalysis;
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using System.ComponentModel.Composition;
  
  [Category("Operator", true, false)]
  [GrammarElement("BINARY", true, false)]
  public class SparkBinaryExpr : SparkExpr
  {
    /// <summary>
    /// Slot 0 and the first child serialized; null only in error nodes.
    /// </summary>
    public readonly global::Miberia.AnsiSql.AST.SqlExpr LeftExpr;
    /// <summary>
    /// Slot 1; the Builder reads its Kind and casts it to BinaryOperator.
    /// </summary>
    public readonly SparkBinaryOperator Operator;
    public readonly global::Miberia.AnsiSql.AST.SqlExpr RightExpr;
    public const string NodeName = "BinaryExpr";
    private static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key to tag this node type in serialized output, so it must differ
    /// from every other node key.
    /// </summary>
    private const long uniqueKey = 639276723765236062L;
    
    protected override global::Miberia.AnsiSql.AST.Precedence Precedence
    {
      get
      {
        return (global::Miberia.AnsiSql.AST.Precedence)(5);
      }
    }
    
    /// <summary>
    /// Validation runs inside the chained call before the base constructor; MemberValidation throws
    /// or returns true, so leftExpr always passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SparkBinaryExpr(global::Miberia.AnsiSql.AST.SqlExpr leftExpr, SparkBinaryOperator @operator, global::Miberia.AnsiSql.AST.SqlExpr rightExpr)
    : this(MemberValidation(leftExpr, @operator, rightExpr) ? leftExpr : null, @operator, rightExpr, 0)
    {
    }
    
    /// <summary>
    /// If several members are null, only the first in left, operator, right order is named; for
    /// example a null operator and a null right expression report Operator.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlExpr leftExpr, SparkBinaryOperator @operator, global::Miberia.AnsiSql.AST.SqlExpr rightExpr)
    {
      var paramName = leftExpr is null ? "LeftExpr" :
                      @operator is null ? "Operator" :
                      rightExpr is null ? "RightExpr" : null;
      
      if (paramName != null)
        throw new ArgumentNullException(paramName, "SparkBinaryExpr must not contain null members.");
      
      return true;
    }

    /// <summary>
    /// This unchecked overload is told apart by __filler; Serializer.CreateObject also lands here,
    /// so deserialized nodes skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SparkBinaryExpr(global::Miberia.AnsiSql.AST.SqlExpr leftExpr, SparkBinaryOperator @operator, global::Miberia.AnsiSql.AST.SqlExpr rightExpr, int __filler)
    : base(0)
    {
      this.LeftExpr = leftExpr;
      this.Operator = @operator;
      this.RightExpr = rightExpr;
    }
    [ExcludeFromCodeCoverage]
    internal SparkBinaryExpr(global::Miberia.AnsiSql.AST.SqlExpr leftExpr, SparkBinaryOperator @operator, global::Miberia.AnsiSql.AST.SqlExpr rightExpr, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(leftExpr, @operator, rightExpr) ? leftExpr : null, @operator, rightExpr)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected SparkBinaryExpr(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlExpr leftExpr, SparkBinaryOperator @operator, global::Miberia.AnsiSql.AST.SqlExpr rightExpr)
    : base(ref locationInfo, isError: false)
    {
      this.LeftExpr = leftExpr;
      this.Operator = @operator;
      this.RightExpr = rightExpr;
    }
    
    /// <summary>
    /// The error and raw-node constructors leave all three members null; only the base records the
    /// location, text or atom.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SparkBinaryExpr(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected internal SparkBinaryExpr(Sequence<PlainAtom> text)
    : base(text)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected internal SparkBinaryExpr(ref LocationInfo locationInfo)
    : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SparkBinaryExpr(PlainAtom node)
    : base(node)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return SparkConstants.BinaryExpr; }
    }
    
    /// <summary>
    /// Index 0 is LeftExpr, 1 is Operator and 2 is RightExpr, and anything else throws; SlotCount,
    /// WriteChildren and Replace follow the same order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(this.LeftExpr);
        case 1: return slot.Fill(this.Operator);
        case 2: return slot.Fill(this.RightExpr);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 3; }
    }
    
    [ExcludeFromCodeCoverage]
    public new static Factory<SparkBinaryExpr, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    
    /// <summary>
    /// Operator is taken as a nullable BinaryOperator value: null keeps the existing operator node,
    /// while a value is turned into a new node by SparkEmit.BinaryOperator. Null expressions
    /// likewise keep the current children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new SparkBinaryExpr Copy(global::Miberia.AnsiSql.AST.SqlExpr leftExpr = null, BinaryOperator? @operator = null, global::Miberia.AnsiSql.AST.SqlExpr rightExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = SparkEmit.Instance.CreateBinaryExpr(leftExpr ?? this.LeftExpr, @operator is null ? this.Operator : SparkEmit.Instance.BinaryOperator(@operator.Value), rightExpr ?? this.RightExpr);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    
    /// <summary>
    /// Each of the three children, including the operator node, goes through the replacer before
    /// the node is recreated.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
      SparkEmit.Instance.CreateBinaryExpr(ctx.Apply(this.LeftExpr), ctx.Apply(this.Operator), ctx.Apply(this.RightExpr));
    
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SparkBinaryExpr, Builder>
    {
      protected override SparkBinaryExpr CreateErrorNode(ref LocationInfo location)
      {
        return new SparkBinaryExpr(ref location);
      }
      
      protected override SparkBinaryExpr CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SparkBinaryExpr(text);
      }
      
      public override Builder CreateBuilder(SparkBinaryExpr node)
      {
        return new Builder(node);
      }
    }
    
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SparkBinaryExpr>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }
      
      protected override void WriteChildren(SparkBinaryExpr node, SerializerContext ctx)
      {
        ctx.Write(node.LeftExpr);
        ctx.Write(node.Operator);
        ctx.Write(node.RightExpr);
      }
      
      /// <summary>
      /// Arguments are evaluated left to right, so the three Read calls must stay in WriteChildren
      /// order; a cast throws InvalidCastException if the stream holds a different type at that
      /// position.
      /// </summary>
      protected override SparkBinaryExpr CreateObject(SerializerContext ctx)
      {
        return new SparkBinaryExpr((global::Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), (SparkBinaryOperator)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
      }
    }
    
    /// <summary>
    /// Stages the two expression children as values or child builders and the operator as a plain
    /// value until BuildImpl produces the node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<SparkBinaryExpr>
    {
      private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr> leftExpr;
      
      /// <summary>
      /// Stored as a plain BinaryOperator value rather than a Member, so it has no child builder or
      /// slot proxy; with no origin it holds the type's default value until set.
      /// </summary>
      private BinaryOperator @operator;
      
      private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr> rightExpr;
      
      /// <summary>
      /// Seeds from the origin by casting its operator node's Kind to BinaryOperator, so BuildImpl
      /// later rebuilds the operator from that value.
      /// </summary>
      public Builder(SparkBinaryExpr origin = null) : base(origin)
      {
        if (origin is not null)
        {
          this.leftExpr.Value = origin.LeftExpr;
          this.@operator = (BinaryOperator)origin.Operator.Kind;
          this.rightExpr.Value = origin.RightExpr;
        }
      }
      
      public override int TypeId
      {
        get { return SparkConstants.BinaryExpr; }
      }
      
      public global::Miberia.AnsiSql.AST.SqlExpr LeftExpr
      {
        get { return this.leftExpr.Value; }
        set { this.leftExpr.SetValue(value ?? throw new ArgumentNullException("value", "LeftExpr value can't be null."), this); }
      }
      
      public TBuilder GetLeftExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref this.leftExpr);
      }
      
      public void SetLeftExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlExpr
      {
        this.leftExpr.SetBuilder(builder, this);
      }
      public MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr> GetLeftExprSlot()
      {
        return CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlExpr>(this, static b => ref b.leftExpr);
      }

      public BinaryOperator Operator
      {
        get { return this.@operator; }
        // Unlike the expression members, which are marked through Member.SetValue, this setter
        // assigns the field and then calls SetModified itself.
        set
        {
          var _ = this.Origin;
          this.@operator = value;
          this.SetModified();
        }
      }
      
      public global::Miberia.AnsiSql.AST.SqlExpr RightExpr
      {
        get { return this.rightExpr.Value; }
        // Null is rejected here, so a missing right expression can only surface at build time if
        // it was never set.
        set { this.rightExpr.SetValue(value ?? throw new ArgumentNullException("value", "RightExpr value can't be null."), this); }
      }
      
      public TBuilder GetRightExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref this.rightExpr);
      }
      
      public void SetRightExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlExpr
      {
        this.rightExpr.SetBuilder(builder, this);
      }
      public MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr> GetRightExprSlot()
      {
        return CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlExpr>(this, static b => ref b.rightExpr);
      }
      
      protected override SparkBinaryExpr BuildImpl()
      {
        // With an origin, the operator is always passed as a value, so Copy creates a fresh
        // operator node through SparkEmit.BinaryOperator even when it was not changed; null
        // expression values fall back to the origin's.
        if (this.Origin is not null)
          return this.Origin.Copy(this.leftExpr.GetValue(), this.@operator, this.rightExpr.GetValue(), this.CopyTrackerToken);
        
        // Without an origin, the builder's Comments are passed along too; an ArgumentNullException
        // from SparkEmit is rethrown as a missing-member exception wrapping it.
        try
        {
          return SparkEmit.Instance.BinaryExpr(this.leftExpr.GetValue(), this.@operator, this.rightExpr.GetValue(), this.Comments);
        }
        catch (ArgumentNullException cause)
        {
          throw base.GetMissingMemberException(cause);
        }
      }
    }
  }
}
