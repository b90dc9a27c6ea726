/*
 * Represents a syntax-tree node made of a Type keyword, an operator type option and an external
 * name, all three required to be non-null on the validating paths. Constructors cover validated
 * nodes, error nodes and deserialization. GetSlot exposes the three children in field order, and
 * Copy and Replace rebuild the node through TdsEmit. The nested serializer writes and reads the
 * children in one fixed order. The Builder tracks OperatorType and ExternalName as builder
 * members, each settable as a value, a nested builder or through a slot proxy, and BuildImpl
 * either copies an origin node with those values or asks TdsEmit for a new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Script.Ast
{
  [ExcludeFromCodeCoverage()]
  public class TdsTptGenericOperatorSpecification : TdsCompound,
                                          ITptAst, IAst, IVisitable<IAst>, ILocatable
  {
    /// <summary>
    /// Child at slot 0. The Builder exposes no member for it, so a node built from an origin keeps
    /// the origin's keyword.
    /// </summary>
    public readonly TdsKeyword Type;
    public readonly TdsTptOperatorTypeOption OperatorType;
    public readonly TdsTptExternalName ExternalName;

    public const string NodeName = "TptGenericOperatorSpecification";
    /// <summary>
    /// Validation runs in the argument list of the chained call, so it throws before anything is
    /// stored. Because it only returns true, type is always forwarded.
    /// </summary>
    internal TdsTptGenericOperatorSpecification(TdsKeyword type, TdsTptOperatorTypeOption operatorType, TdsTptExternalName externalName):
    this(MemberValidation(type, operatorType, externalName)? type : null,  operatorType, externalName, default) { }

    /// <summary>
    /// Checks in the order Type, OperatorType, ExternalName and names only the first null member.
    /// For example, with operatorType and externalName both null, the exception names OperatorType.
    /// </summary>
    private static bool MemberValidation(TdsKeyword type, TdsTptOperatorTypeOption operatorType, TdsTptExternalName externalName)
    {
      string namePlaceholder32 = null;
      if(type == null) namePlaceholder32= "Type";
      else if(operatorType == null) namePlaceholder32= "OperatorType";
      else if(externalName == null) namePlaceholder32= "ExternalName";
      if (namePlaceholder32 != null) throw new System.ArgumentNullException(namePlaceholder32, "TdsTptGenericOperatorSpecification must not contain null members.");
      return true;
    }
    
    /// <summary>
    /// Stores members without validation. The int parameter only separates this overload from the
    /// validating one, and the serializer passes 0.
    /// </summary>
    protected TdsTptGenericOperatorSpecification(TdsKeyword type, TdsTptOperatorTypeOption operatorType, TdsTptExternalName externalName, int __filler) : base(0)
    {
      this.Type = type;
      this.OperatorType = operatorType;
      this.ExternalName = externalName;
      
    }
    
    internal TdsTptGenericOperatorSpecification(TdsKeyword type, TdsTptOperatorTypeOption operatorType, TdsTptExternalName externalName, ref LocationInfo locationInfo): 
    this(ref locationInfo, MemberValidation(type, operatorType, externalName)? type : null,  operatorType, externalName) { }
    
    protected TdsTptGenericOperatorSpecification(ref LocationInfo locationInfo, TdsKeyword type, TdsTptOperatorTypeOption operatorType, TdsTptExternalName externalName) : base(ref locationInfo, false)
    {
      this.Type = type;
      this.OperatorType = operatorType;
      this.ExternalName = externalName;
      
    }
    
    /// <summary>
    /// No members are stored, so all three fields stay null while the base receives the given error
    /// flag.
    /// </summary>
    protected TdsTptGenericOperatorSpecification(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      
    }
    
    protected internal TdsTptGenericOperatorSpecification(Sequence<PlainAtom> text) : base(text) { }
    
    /// <summary>
    /// Error-node constructor used by the factory: it passes true as the error flag and leaves
    /// every member null.
    /// </summary>
    protected internal TdsTptGenericOperatorSpecification(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      
    }

    protected TdsTptGenericOperatorSpecification(PlainAtom node) : base(node) { }
    
    protected override int AstType { get { return TdsConstants.TptGenericOperatorSpecification; } }
    
    /// <summary>
    /// Index 0 is Type, 1 is OperatorType and 2 is ExternalName. Any other value throws, and
    /// SlotCount must stay 3 to match.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0: return slot.Fill(Type);
        case 1: return slot.Fill(OperatorType);
        case 2: return slot.Fill(ExternalName);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }
    
    protected override int SlotCount { get { return 3; }}

    [ExcludeFromCodeCoverage()]
    private class NodeFactory : Factory<TdsTptGenericOperatorSpecification, Builder>
    {
      protected override TdsTptGenericOperatorSpecification CreateErrorNode(ref LocationInfo location)
      {
        return new TdsTptGenericOperatorSpecification(ref location);
      }
      
      protected override TdsTptGenericOperatorSpecification CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TdsTptGenericOperatorSpecification(text);
      }
      
      public override Builder CreateBuilder(TdsTptGenericOperatorSpecification node)
      {
        return new Builder(node);
      }
    }
  
    private static NodeFactory factory;
    /// <summary>
    /// Creates the factory on first access and reuses that instance afterwards.
    /// </summary>
    public static Factory<TdsTptGenericOperatorSpecification, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); }}
    /// <summary>
    /// Null arguments keep this node's children, and Type is always reused. For example,
    /// Copy(externalName: n) returns a node with the same Type and OperatorType but n as
    /// ExternalName, and TrackCopy then records it against trackerTokenSource.
    /// </summary>
    public TdsTptGenericOperatorSpecification Copy(TdsTptOperatorTypeOption operatorType = null, TdsTptExternalName externalName = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var tdsTptGenericOperatorSpecification = TdsEmit.Instance.CreateTptGenericOperatorSpecification((this.Type), (operatorType ?? this.OperatorType), (externalName ?? this.ExternalName));
      TrackCopy(tdsTptGenericOperatorSpecification, trackerTokenSource);
      return tdsTptGenericOperatorSpecification;
    }
    
    /// <summary>
    /// Passes every child, Type included, through the context and builds a new node from the
    /// results.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TdsEmit.Instance.CreateTptGenericOperatorSpecification((ctx.Apply<TdsKeyword>(this.Type)), (ctx.Apply<TdsTptOperatorTypeOption>(this.OperatorType)), (ctx.Apply<TdsTptExternalName>(this.ExternalName)));
    }
    private const long uniqueKey = 639276723739206491L;

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage()]
    internal class Serializer : Compound.CompoundSerializer<TdsTptGenericOperatorSpecification>
    {
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// The write order here must match the read order in CreateObject, where the three reads are
      /// cast in the same sequence.
      /// </summary>
      protected override void WriteChildren(TdsTptGenericOperatorSpecification node, SerializerContext ctx)
      {
        ctx.Write<TdsKeyword>(node.Type);
        ctx.Write<TdsTptOperatorTypeOption>(node.OperatorType);
        ctx.Write<TdsTptExternalName>(node.ExternalName);
      }
      
      protected override TdsTptGenericOperatorSpecification CreateObject(SerializerContext ctx)
      {
        return new TdsTptGenericOperatorSpecification((TdsKeyword)ctx.Read(), (TdsTptOperatorTypeOption)ctx.Read(), (TdsTptExternalName)ctx.Read(), 0);
      }

    }
    
    [ExcludeFromCodeCoverage()]
    public class Builder : CompoundBuilder<TdsTptGenericOperatorSpecification>
    {
      public Builder(TdsTptGenericOperatorSpecification origin = null) : base(origin) 
      {
        
        // Writes the members' Value directly rather than going through the property setters, so
        // the null checks in those setters do not run here.
        if (origin != null)
        {
          this.operatorType.Value = origin.OperatorType;
          this.externalName.Value = origin.ExternalName;
          
        }
      }
      
      public override int TypeId { get{ return TdsConstants.TptGenericOperatorSpecification; } }

      private BaseBuilder.Member<TdsTptOperatorTypeOption> operatorType;
      public TdsTptOperatorTypeOption OperatorType
      { 
        get
        {
          return this.operatorType.Value;
        }
        set
        {
          // The throw expression rejects null before SetValue is reached, whether or not the
          // builder has an origin.
          this.operatorType.SetValue(value ?? throw new System.ArgumentNullException("value", "OperatorType value can't be null."), this);
        }
      }
      /// <summary>
      /// Hands the member field to GetBuilder by reference together with the caller's factory and
      /// returns the nested builder that GetBuilder provides for OperatorType.
      /// </summary>
      public TBuilder GetOperatorTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode: TdsTptOperatorTypeOption where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<TdsTptOperatorTypeOption, TNode, TBuilder>(factory, ref this.operatorType);
      }
      
      /// <summary>
      /// Attaches an existing builder to the OperatorType member through the member's SetBuilder.
      /// </summary>
      public void SetOperatorTypeBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode: TdsTptOperatorTypeOption
      {
        this.operatorType.SetBuilder(builder, this);
      }
      public MemberProxy<TdsTptOperatorTypeOption> GetOperatorTypeSlot() {
        // The lambda returns the field by reference, so the proxy works on this builder's own
        // member rather than on a copy.
        return CreateMemberProxy(this, (builder)=>ref builder.operatorType);
      }

      private BaseBuilder.Member<TdsTptExternalName> externalName;
      public TdsTptExternalName ExternalName
      { 
        get
        {
          return this.externalName.Value;
        }
        set
        {
          // Same rule as OperatorType: null is refused before SetValue runs.
          this.externalName.SetValue(value ?? throw new System.ArgumentNullException("value", "ExternalName value can't be null."), this);
        }
      }
      /// <summary>
      /// Hands the ExternalName member field to GetBuilder by reference and returns the nested
      /// builder it provides.
      /// </summary>
      public TBuilder GetExternalNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode: TdsTptExternalName where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<TdsTptExternalName, TNode, TBuilder>(factory, ref this.externalName);
      }
      
      public void SetExternalNameBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode: TdsTptExternalName
      {
        this.externalName.SetBuilder(builder, this);
      }
      public MemberProxy<TdsTptExternalName> GetExternalNameSlot() {
        // As with OperatorType, the proxy reaches the field by reference.
        return CreateMemberProxy(this, (builder)=>ref builder.externalName);
      }

      protected override TdsTptGenericOperatorSpecification BuildImpl()
      {
        if (this.Origin != null)
        {
          TdsTptGenericOperatorSpecification origin = this.Origin;
          // With an origin, the GetValue results are passed to Copy, where a null result falls
          // back to the origin's child through the null-coalescing operator. Type always comes
          // from the origin.
          TdsTptGenericOperatorSpecification tdsTptGenericOperatorSpecification = origin.Copy(operatorType: this.operatorType.GetValue(), externalName: this.externalName.GetValue(), trackerTokenSource: this.CopyTrackerToken);
          return tdsTptGenericOperatorSpecification;
        }
        
        try
        {
          // Without an origin, the emitter gets the two member values and the collected comments.
          // An ArgumentNullException from a missing member is turned into the builder's
          // missing-member exception.
          var node = TdsEmit.Instance.TptGenericOperatorSpecification(this.operatorType.GetValue(), this.externalName.GetValue(), this.Comments);
          return node;
        }
        catch(System.ArgumentNullException ex)
        {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
