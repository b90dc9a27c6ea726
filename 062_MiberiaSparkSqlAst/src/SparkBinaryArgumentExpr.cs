/*
 * Defines a Spark SQL syntax-tree node that pairs a label expression with an argument value
 * expression, along with its error-node factory, a MEF-exported serializer and a mutable Builder.
 * Public construction paths check that both children are non-null before the fields are set, while
 * the error constructors leave both null. The Builder either copies an origin node through Copy,
 * keeping any member it did not change, or creates a fresh node through SparkEmit. Children are
 * exposed in one fixed order, Label then ArgumentValue, and GetSlot, the serializer and Replace
 * all use that order.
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
  
  [Category("Common Clause", true, false)]
  [GrammarElement("BINARY", true, false)]
  public class SparkBinaryArgumentExpr : global::Miberia.AnsiSql.AST.SqlArgumentBase
  {
    /// <summary>
    /// Slot 0 and the first child written by the serializer; it is null only in nodes built by the
    /// error constructors.
    /// </summary>
    public readonly global::Miberia.AnsiSql.AST.SqlExpr Label;
    public readonly global::Miberia.AnsiSql.AST.SqlExpr ArgumentValue;
    /// <summary>
    /// Copied from SparkLanguageServices.InitToken in the static constructor, so that class is
    /// initialized before any instance of this node exists; each constructor only reads and
    /// discards it.
    /// </summary>
    private static readonly Nil InitToken;
    public const string NodeName = "BinaryArgumentExpr";
    private static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key to tag this node type when serialized, so it must stay distinct
    /// from other node keys such as the one in SparkBinaryExpr.
    /// </summary>
    private const long uniqueKey = 639276723765234356L;
    
    protected override global::Miberia.AnsiSql.AST.Precedence Precedence
    {
      get
      {
        return (global::Miberia.AnsiSql.AST.Precedence)(10);
      }
    }
    
    static SparkBinaryArgumentExpr()
    {
      InitToken = SparkLanguageServices.InitToken;
    }
    
    /// <summary>
    /// Runs MemberValidation inside the chained call, so the null check happens before any base
    /// constructor; the helper either throws or returns true, so the conditional always passes
    /// label through.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SparkBinaryArgumentExpr(global::Miberia.AnsiSql.AST.SqlExpr label, global::Miberia.AnsiSql.AST.SqlExpr argumentValue)
    : this(MemberValidation(label, argumentValue) ? label : null, argumentValue, 0)
    {
    }
    
    /// <summary>
    /// Checks label before argumentValue, so when both are null the exception names Label; it never
    /// returns false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlExpr label, global::Miberia.AnsiSql.AST.SqlExpr argumentValue)
    {
      var paramName = label is null ? "Label" :
                      argumentValue is null ? "ArgumentValue" : null;
      
      if (paramName != null)
        throw new ArgumentNullException(paramName, "SparkBinaryArgumentExpr must not contain null members.");
      
      return true;
    }

    /// <summary>
    /// The unused __filler parameter only separates this unchecked overload from the validated one
    /// with the same member types; Serializer.CreateObject also takes this path, so deserialized
    /// nodes skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SparkBinaryArgumentExpr(global::Miberia.AnsiSql.AST.SqlExpr label, global::Miberia.AnsiSql.AST.SqlExpr argumentValue, int __filler)
    : base(0)
    {
      _ = InitToken;
      this.Label = label;
      this.ArgumentValue = argumentValue;
    }
    /// <summary>
    /// Uses the same validation step as the two-argument constructor, then records the source
    /// location on a non-error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SparkBinaryArgumentExpr(global::Miberia.AnsiSql.AST.SqlExpr label, global::Miberia.AnsiSql.AST.SqlExpr argumentValue, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(label, argumentValue) ? label : null, argumentValue)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected SparkBinaryArgumentExpr(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlExpr label, global::Miberia.AnsiSql.AST.SqlExpr argumentValue)
    : base(ref locationInfo, isError: false)
    {
      _ = InitToken;
      this.Label = label;
      this.ArgumentValue = argumentValue;
    }
    
    /// <summary>
    /// Leaves Label and ArgumentValue null and passes isError straight to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SparkBinaryArgumentExpr(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }
    
    /// <summary>
    /// Builds an error node from raw text for NodeFactory; both members stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SparkBinaryArgumentExpr(Sequence<PlainAtom> text)
    : base(text)
    {
      _ = InitToken;
    }
    
    /// <summary>
    /// Builds an error node from a location only, with isError fixed to true and both members null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SparkBinaryArgumentExpr(ref LocationInfo locationInfo)
    : base(ref locationInfo, isError: true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SparkBinaryArgumentExpr(PlainAtom node)
    : base(node)
    {
      _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return SparkConstants.BinaryArgumentExpr; }
    }
    
    /// <summary>
    /// Index 0 yields Label and 1 yields ArgumentValue; any other index throws, so SlotCount must
    /// stay at 2 to match this switch.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(this.Label);
        case 1: return slot.Fill(this.ArgumentValue);
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }
    
    /// <summary>
    /// Created on first access and cached in the static field; later calls return the same
    /// NodeFactory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new static Factory<SparkBinaryArgumentExpr, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    
    /// <summary>
    /// A null argument means keep the current member, so Copy cannot clear a member; for example
    /// Copy(argumentValue: v) keeps this.Label and swaps in v. The copy is then registered through
    /// TrackCopy with the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new SparkBinaryArgumentExpr Copy(global::Miberia.AnsiSql.AST.SqlExpr label = null, global::Miberia.AnsiSql.AST.SqlExpr argumentValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = SparkEmit.Instance.CreateBinaryArgumentExpr(label ?? this.Label, argumentValue ?? this.ArgumentValue);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    
    /// <summary>
    /// Rebuilds the node with each child passed through the replacer context, in slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) =>
      SparkEmit.Instance.CreateBinaryArgumentExpr(ctx.Apply(this.Label), ctx.Apply(this.ArgumentValue));
    
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get { return SparkLanguageServices.Instance; }
    }
    
    /// <summary>
    /// Supplies the error-node constructors and a Builder seeded from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SparkBinaryArgumentExpr, Builder>
    {
      protected override SparkBinaryArgumentExpr CreateErrorNode(ref LocationInfo location)
      {
        return new SparkBinaryArgumentExpr(ref location);
      }
      
      protected override SparkBinaryArgumentExpr CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SparkBinaryArgumentExpr(text);
      }
      
      public override Builder CreateBuilder(SparkBinaryArgumentExpr node)
      {
        return new Builder(node);
      }
    }
    
    /// <summary>
    /// Exported through MEF as an ISerializerDelegate so composition can discover it by contract.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SparkBinaryArgumentExpr>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }
      
      protected override void WriteChildren(SparkBinaryArgumentExpr node, SerializerContext ctx)
      {
        ctx.Write(node.Label);
        ctx.Write(node.ArgumentValue);
      }
      
      /// <summary>
      /// C# evaluates arguments left to right, so the two Read calls return Label then
      /// ArgumentValue, matching WriteChildren; reordering either method would swap the children.
      /// </summary>
      protected override SparkBinaryArgumentExpr CreateObject(SerializerContext ctx)
      {
        return new SparkBinaryArgumentExpr((global::Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
      }
    }
    
    /// <summary>
    /// Holds each member as a value or a child builder until BuildImpl turns them into an immutable
    /// SparkBinaryArgumentExpr.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<SparkBinaryArgumentExpr>
    {
      private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr> label;
      
      private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr> argumentValue;
      
      /// <summary>
      /// With an origin, both members start as that node's values, so a builder that is never
      /// changed rebuilds an equivalent node.
      /// </summary>
      public Builder(SparkBinaryArgumentExpr origin = null) : base(origin)
      {
        if (origin is not null)
        {
          this.label.Value = origin.Label;
          this.argumentValue.Value = origin.ArgumentValue;
        }
      }
      
      public override int TypeId
      {
        get { return SparkConstants.BinaryArgumentExpr; }
      }
      
      public global::Miberia.AnsiSql.AST.SqlExpr Label
      {
        get { return this.label.Value; }
        // Null is rejected here, so a missing member can only surface at build time when it was
        // never set.
        set { this.label.SetValue(value ?? throw new ArgumentNullException("value", "Label value can't be null."), this); }
      }
      
      public TBuilder GetLabelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref this.label);
      }
      
      public void SetLabelBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlExpr
      {
        this.label.SetBuilder(builder, this);
      }
      /// <summary>
      /// The static lambda returns a ref to the field, letting the proxy read and write the member
      /// in place.
      /// </summary>
      public MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr> GetLabelSlot()
      {
        return CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlExpr>(this, static b => ref b.label);
      }

      public global::Miberia.AnsiSql.AST.SqlExpr ArgumentValue
      {
        get { return this.argumentValue.Value; }
        set { this.argumentValue.SetValue(value ?? throw new ArgumentNullException("value", "ArgumentValue value can't be null."), this); }
      }
      
      public TBuilder GetArgumentValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref this.argumentValue);
      }
      
      public void SetArgumentValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlExpr
      {
        this.argumentValue.SetBuilder(builder, this);
      }
      public MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr> GetArgumentValueSlot()
      {
        return CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlExpr>(this, static b => ref b.argumentValue);
      }
      
      protected override SparkBinaryArgumentExpr BuildImpl()
      {
        // Goes through Copy, so any member whose GetValue is null falls back to the origin's value
        // instead of failing.
        if (this.Origin is not null)
          return this.Origin.Copy(this.label.GetValue(), this.argumentValue.GetValue(), this.CopyTrackerToken);
        
        // Without an origin, whatever GetValue returns for an unset member reaches SparkEmit; an
        // ArgumentNullException raised there is rethrown as the builder's missing-member exception
        // with the original as cause.
        try
        {
          return SparkEmit.Instance.BinaryArgumentExpr(this.label.GetValue(), this.argumentValue.GetValue());
        }
        catch (ArgumentNullException cause)
        {
          throw base.GetMissingMemberException(cause);
        }
      }
    }
  }
}
