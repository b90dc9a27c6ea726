/*
 * Represents an Oracle model column clause as an immutable syntax-tree node. It holds an optional
 * partition-by expression, the dimension and BY keywords, a parenthesized dimension expression,
 * the measures keyword and a parenthesized measure expression. The internal constructors reject
 * null required members, and the Builder assembles a node either from scratch through OraEmit or
 * by copying an origin node. GetSlot, the Serializer's WriteChildren and CreateObject all use the
 * same member order, so changing one of them means changing all three. Copy and Replace never
 * mutate; both return a new node from OraEmit.CreateModelColumnClauses.
 */
#pragma warning disable
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
namespace Miberia.Ora.Sql.Ast
{
  public class OraModelColumnClauses: OraCompound
  { 
    /// <summary>
    /// This is the only optional member: an empty Option is allowed, while the five members after
    /// it are null-checked by the validating constructors.
    /// </summary>
    public readonly Option<OraPartitionByExpression> PartitionByExpr;
    public readonly OraKeyword Dimension;
    public readonly SqlKeyword By;
    public readonly SqlExpr ParenthesizedDimensionExpr;
    public readonly OraKeyword Measures;
    public readonly SqlExpr ParenthesizedMeasureExpr;

    public const string NodeName = "ModelColumnClauses";
    //
    // Constructors
    //
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(OraKeyword dimension, SqlKeyword @by, SqlExpr parenthesizedDimensionExpr, OraKeyword measures, SqlExpr parenthesizedMeasureExpr)
    {
      string temp;
      // The members are checked in declaration order, and only the first null one is named as the
      // exception's parameter name; for example, if By and Measures are both null, the exception
      // names "By".
      temp = dimension is null ? "Dimension" :
             @by is null ? "By" :
             parenthesizedDimensionExpr is null ? "ParenthesizedDimensionExpr" :
             measures is null ? "Measures" :
             parenthesizedMeasureExpr is null ? "ParenthesizedMeasureExpr" :
            null;

      if (temp != null)
        throw new ArgumentNullException(temp, "OraModelColumnClauses must not contain null members.");

      // Returning true lets this check run inside a constructor-initializer expression, where
      // statements are not allowed.
      return true;
    }      
    
    /// <summary>
    /// The ternary's default branch is never taken, because MemberValidation either returns true or
    /// throws. The trailing 0 selects the non-validating overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraModelColumnClauses(Option<OraPartitionByExpression> partitionByExpr, OraKeyword dimension, SqlKeyword @by, SqlExpr parenthesizedDimensionExpr, OraKeyword measures, SqlExpr parenthesizedMeasureExpr) : this(MemberValidation(dimension, @by, parenthesizedDimensionExpr, measures, parenthesizedMeasureExpr) ? partitionByExpr : default, dimension, @by, parenthesizedDimensionExpr, measures, parenthesizedMeasureExpr, 0) { }

    /// <summary>
    /// This path validates the members in the same way, then passes the location on to the
    /// constructor that marks the node as not being an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraModelColumnClauses(Option<OraPartitionByExpression> partitionByExpr, OraKeyword dimension, SqlKeyword @by, SqlExpr parenthesizedDimensionExpr, OraKeyword measures, SqlExpr parenthesizedMeasureExpr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dimension, @by, parenthesizedDimensionExpr, measures, parenthesizedMeasureExpr) ? partitionByExpr : default, dimension, @by, parenthesizedDimensionExpr, measures, parenthesizedMeasureExpr) { }

    /// <summary>
    /// The unused __filler parameter only keeps this signature distinct from the validating one. No
    /// null checks run here, and Serializer.CreateObject calls this overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraModelColumnClauses(Option<OraPartitionByExpression> partitionByExpr, OraKeyword dimension, SqlKeyword @by, SqlExpr parenthesizedDimensionExpr, OraKeyword measures, SqlExpr parenthesizedMeasureExpr, int __filler)
      : base(0)
    {
      PartitionByExpr = partitionByExpr;
      Dimension = dimension;
      @By = @by;
      ParenthesizedDimensionExpr = parenthesizedDimensionExpr;
      Measures = measures;
      ParenthesizedMeasureExpr = parenthesizedMeasureExpr;
    }

    /// <summary>
    /// There is no validation here, and the false argument marks the node as a normal, non-error
    /// node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraModelColumnClauses(ref LocationInfo locationInfo, Option<OraPartitionByExpression> partitionByExpr, OraKeyword dimension, SqlKeyword @by, SqlExpr parenthesizedDimensionExpr, OraKeyword measures, SqlExpr parenthesizedMeasureExpr)
      : base(ref locationInfo, false)
    {
      PartitionByExpr = partitionByExpr;
      Dimension = dimension;
      @By = @by;
      ParenthesizedDimensionExpr = parenthesizedDimensionExpr;
      Measures = measures;
      ParenthesizedMeasureExpr = parenthesizedMeasureExpr;
    }
    
    /// <summary>
    /// All members keep their default values; only the location and the error flag are set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraModelColumnClauses(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// This builds an error node from raw text atoms; NodeFactory uses it when it only has text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraModelColumnClauses(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    /// <summary>
    /// This builds an error node at a location, leaving every member unset;
    /// NodeFactory.CreateErrorNode uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraModelColumnClauses(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraModelColumnClauses(PlainAtom node)
      : base(node)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.ModelColumnClauses;
    
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot indices follow declaration order, 0 through 5, and must agree with SlotCount.
      switch (index)
      {
        case 0:
          // The Option fills the slot itself, so index 0 always stands for the partition-by
          // position, whether it is present or not.
          return PartitionByExpr.Fill(ref slot);
        case 1:
          return slot.Fill(Dimension);
        case 2:
          return slot.Fill(@By);
        case 3:
          return slot.Fill(ParenthesizedDimensionExpr);
        case 4:
          return slot.Fill(Measures);
        case 5:
          return slot.Fill(ParenthesizedMeasureExpr);
        default:
          // Any index outside 0..5 is rejected.
          throw new ArgumentException("Index out of bounds");
      }
    }
    
    /// <summary>
    /// This must equal the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 6;

    
    //
    // Factory
    //
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<OraModelColumnClauses, Builder>
    {
      protected override OraModelColumnClauses CreateErrorNode(ref LocationInfo location)
      {
        return new OraModelColumnClauses(ref location);
      }

      protected override OraModelColumnClauses CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraModelColumnClauses(text);
      }

      public override Builder CreateBuilder(OraModelColumnClauses node)
      {
        return new Builder(node);
      }
    }
    
    /// <summary>
    /// The factory is created on first access of Factory and reused afterwards.
    /// </summary>
    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<OraModelColumnClauses, Builder> Factory =>
      factory ?? (factory = new NodeFactory());

    
    //
    // Builder
    // 
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraModelColumnClauses>
    {
      /// <summary>
      /// Only the three expression members can be built. Dimension, By and Measures come from the
      /// origin through Copy, or from OraEmit when there is no origin.
      /// </summary>
      Member<OraPartitionByExpression> partitionByExpr;
      Member<SqlExpr> parenthesizedDimensionExpr;
      Member<SqlExpr> parenthesizedMeasureExpr;

      public Builder(OraModelColumnClauses origin = null)
        : base(origin)
      {
        if (origin is not null)
        {
          // An empty origin option leaves the partition member unset, rather than storing a null
          // value.
          if (origin.PartitionByExpr.HasValue)
          {
            this.partitionByExpr.Value = origin.PartitionByExpr.Value;
          }
          
          this.parenthesizedDimensionExpr.Value = origin.ParenthesizedDimensionExpr;
          this.parenthesizedMeasureExpr.Value = origin.ParenthesizedMeasureExpr;
        }
      }

      public override int TypeId
      {
        get { return OraConstants.ModelColumnClauses; }
      }

      public OraPartitionByExpression PartitionByExpr
      {
        get { return this.partitionByExpr.Value; }
        // Unlike the two expression setters, this one accepts null, because the partition clause
        // is optional.
        set { this.partitionByExpr.SetValue(value, this); }
      }
      
      public TBuilder GetPartitionByExprBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
        where TNode : OraPartitionByExpression
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // The member is passed by ref so that the nested builder obtained through the factory is
        // stored in this builder's own member.
        return (this as IBaseBuilder).GetBuilder(factory, ref partitionByExpr);
      }
            
      public void SetPartitionByExprBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode: OraPartitionByExpression
      {
        partitionByExpr.SetBuilder(builder, this);
      }
      
      public MemberProxy<OraPartitionByExpression> GetPartitionByExprSlot()
      {
        // The ref-returning lambda binds the proxy to this builder's field, so writes through the
        // proxy reach the member directly.
        return CreateMemberProxy(this, f => ref f.partitionByExpr);
      }

      
      
      public SqlExpr ParenthesizedDimensionExpr
      {
        get { return this.parenthesizedDimensionExpr.Value; }
        // A null value throws right away with parameter name "value", instead of failing later in
        // BuildImpl.
        set { this.parenthesizedDimensionExpr.SetValue(value ?? throw new ArgumentNullException("value", "ParenthesizedDimensionExpr value can't be null."), this); }
      }
      
      public TBuilder GetParenthesizedDimensionExprBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
        where TNode : SqlExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return (this as IBaseBuilder).GetBuilder(factory, ref parenthesizedDimensionExpr);
      }
            
      public void SetParenthesizedDimensionExprBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode: SqlExpr
      {
        parenthesizedDimensionExpr.SetBuilder(builder, this);
      }
      
      public MemberProxy<SqlExpr> GetParenthesizedDimensionExprSlot()
      {
        return CreateMemberProxy(this, f => ref f.parenthesizedDimensionExpr);
      }
      
      public SqlExpr ParenthesizedMeasureExpr
      {
        get { return this.parenthesizedMeasureExpr.Value; }
        set { this.parenthesizedMeasureExpr.SetValue(value ?? throw new ArgumentNullException("value", "ParenthesizedMeasureExpr value can't be null."), this); }
      }
      
      public TBuilder GetParenthesizedMeasureExprBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
        where TNode : SqlExpr
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return (this as IBaseBuilder).GetBuilder(factory, ref parenthesizedMeasureExpr);
      }
            
      public void SetParenthesizedMeasureExprBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode: SqlExpr
      {
        parenthesizedMeasureExpr.SetBuilder(builder, this);
      }
      
      public MemberProxy<SqlExpr> GetParenthesizedMeasureExprSlot()
      {
        return CreateMemberProxy(this, f => ref f.parenthesizedMeasureExpr);
      }

      /// <summary>
      /// The result depends on the origin. With an origin, unset members fall back to the origin's
      /// values through Copy. Without one, OraEmit needs both expressions to be set.
      /// </summary>
      protected override OraModelColumnClauses BuildImpl()
      {
        if (Origin is not null)
        {
          // A nested partition builder takes precedence over a directly assigned value, and the
          // result is wrapped in an Option, as Copy expects.
          return Origin.Copy(
            partitionByExpr: Option.New((this.partitionByExpr.Builder as IBuilder<OraPartitionByExpression> )?.Build() ?? partitionByExpr.Value),
            parenthesizedDimensionExpr: parenthesizedDimensionExpr.GetValue(),
            parenthesizedMeasureExpr: parenthesizedMeasureExpr.GetValue(),
            trackerTokenSource: CopyTrackerToken);
        }
        
        // A missing required expression surfaces as an ArgumentNullException from OraEmit and is
        // converted into a missing-member error. Only this no-origin path is wrapped this way.
        try
        {
          return OraEmit.Instance.ModelColumnClauses(
            parenthesizedDimensionExpr: parenthesizedDimensionExpr.GetValue(),
            parenthesizedMeasureExpr: parenthesizedMeasureExpr.GetValue(),
            partitionByExpr: (this.partitionByExpr.Builder as IBuilder<OraPartitionByExpression> )?.Build() ?? partitionByExpr.Value,
            comments: Comments           );
        }
        catch (System.ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }
    
    //
    // Copy Method
    //
    [ExcludeFromCodeCoverage]
    public OraModelColumnClauses Copy(
        Option<OraPartitionByExpression>? partitionByExpr = null,
        SqlExpr parenthesizedDimensionExpr = null,
        SqlExpr parenthesizedMeasureExpr = null,
        ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
      // A null argument means "keep the current value". For partitionByExpr, the nullable Option
      // separates "keep" (null) from "clear" (an empty Option). For example,
      // Copy(parenthesizedMeasureExpr: m) keeps the partition, the keywords and the dimension
      // expression and replaces only the measure expression. The keywords are always taken from
      // this node, and an expression cannot be cleared to null this way.
      OraModelColumnClauses copy = (OraModelColumnClauses)OraEmit.Instance.CreateModelColumnClauses(
        partitionByExpr: partitionByExpr.HasValue ? partitionByExpr.Value : this.PartitionByExpr,
        dimension: this.Dimension,
        @by: this.By,
        parenthesizedDimensionExpr: parenthesizedDimensionExpr ?? this.ParenthesizedDimensionExpr,
        measures: this.Measures,
        parenthesizedMeasureExpr: parenthesizedMeasureExpr ?? this.ParenthesizedMeasureExpr        );

      // The copy is recorded against this node through the given token source before it is
      // returned.
      this.TrackCopy(copy, trackerTokenSource );

      return copy;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {

      // Unlike Copy, the replacer context is applied to every member, keywords included, so any of
      // them may be substituted.
      return OraEmit.Instance.CreateModelColumnClauses(
        partitionByExpr: ctx.Apply(this.PartitionByExpr),
        dimension: ctx.Apply(this.Dimension),
        @by: ctx.Apply(this.By),
        parenthesizedDimensionExpr: ctx.Apply(this.ParenthesizedDimensionExpr),
        measures: ctx.Apply(this.Measures),
        parenthesizedMeasureExpr: ctx.Apply(this.ParenthesizedMeasureExpr)
      );
    }

    //
    // Serializer
    // 
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraModelColumnClauses> {
      //
      // Magic Number
      //
      public override long Key => uniqueKey;

      // 
      // Transformation (in)
      //
      protected override void WriteChildren(OraModelColumnClauses node, SerializerContext ctx)
      {
        // The write order and types must match the reads in CreateObject exactly; the Option
        // writes itself so that an absent partition can round-trip.
        node.PartitionByExpr.Serialize(ctx);
        ctx.Write(node.Dimension);
        ctx.Write(node.By);
        ctx.Write(node.ParenthesizedDimensionExpr);
        ctx.Write(node.Measures);
        ctx.Write(node.ParenthesizedMeasureExpr);
      }

      // 
      // Transformation (out)
      //
      protected override OraModelColumnClauses CreateObject(SerializerContext ctx) 
      {
        // Members are read back in write order and cast to their declared types, and the filler
        // overload builds the node without null validation.
        return new OraModelColumnClauses(
          Option<OraPartitionByExpression>.Read(ctx),
          (OraKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          (SqlExpr)ctx.Read(),
          (OraKeyword)ctx.Read(),
          (SqlExpr)ctx.Read(), 0);
      }
    }

    /// <summary>
    /// The Serializer's Key property returns this constant to identify this node type's serializer.
    /// </summary>
    const long uniqueKey = 639276723780665234L;
  }
}
#pragma warning restore
