/*
 * Defines the AST node for a simple value specification that refers to a parameter by an SqlName,
 * plus its factory, serializer and builder. A well-formed node always has a non-null
 * ParameterReference because the validating constructors throw on null. Error nodes from a
 * location or from text are flagged at the base and leave it null. Nodes never change after
 * construction: Copy and Replace go through SqlEmit.Instance. The Builder holds the reference as
 * either a value or a nested builder until BuildImpl resolves it.
 */
namespace Miberia.AnsiSql.AST {
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

public class SqlSimpleValueSpecificationName  : SqlSimpleValueSpecification  {
  public const string NodeName =  "SimpleValueSpecificationName";
  /// <summary>
  /// Set only by the constructors that take a name; every error-node constructor leaves it null.
  /// </summary>
  public readonly SqlName ParameterReference;

  [ExcludeFromCodeCoverage()]
  internal SqlSimpleValueSpecificationName(SqlName parameterReference) : this( MemberValidation( parameterReference ) ? parameterReference : default, 0 ) {}

  [ExcludeFromCodeCoverage()]
  static bool MemberValidation(SqlName parameterReference ) {
    string memberName = parameterReference==null ? "ParameterReference" : null;
    if( memberName!=null ) 
      throw new ArgumentNullException(memberName, "SqlSimpleValueSpecificationName must not contain null members.");
    return true;
  }


  [ExcludeFromCodeCoverage()]
  protected SqlSimpleValueSpecificationName(SqlName parameterReference, int __filler) 
        : base(0) {
    ParameterReference = parameterReference;
  }

  [ExcludeFromCodeCoverage()]
  internal SqlSimpleValueSpecificationName(SqlName parameterReference, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(parameterReference) ? parameterReference : default) {}

  [ExcludeFromCodeCoverage()]
  protected SqlSimpleValueSpecificationName(ref LocationInfo locationInfo, SqlName parameterReference) : base(ref locationInfo, false )
{
    ParameterReference = parameterReference;
  }

  [ExcludeFromCodeCoverage()]
  protected SqlSimpleValueSpecificationName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}
	
  [ExcludeFromCodeCoverage()]
  protected internal SqlSimpleValueSpecificationName(Sequence<PlainAtom> text) : base(text){}

  /// <summary>
  /// The base receives isError true, which produces an error node with ParameterReference left
  /// null.
  /// </summary>
  [ExcludeFromCodeCoverage()]
  protected internal SqlSimpleValueSpecificationName( ref LocationInfo locationInfo) : base(ref locationInfo, true){}

  [ExcludeFromCodeCoverage()]
  protected SqlSimpleValueSpecificationName(PlainAtom node) : base(node){}

  [ExcludeFromCodeCoverage()]
  protected override int AstType { get { return SqlConstants.SimpleValueSpecificationName; } }

  [ExcludeFromCodeCoverage()]
  protected override int GetSlot(int index, ref Slot slot) {
    if(index == 0) return slot.Fill(ParameterReference);
    throw new ArgumentException("Index out of bounds");
  }

  [ExcludeFromCodeCoverage()]
  protected override int SlotCount { get { return 1; } }

  private static NodeFactory factory;
    
  [ExcludeFromCodeCoverage()]
  public static Factory<SqlSimpleValueSpecificationName, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

  [ExcludeFromCodeCoverage()]
  public SqlSimpleValueSpecificationName Copy( SqlName parameterReference = default , ICopyTrackerTokenSource trackerTokenSource = default) {
    var clone = SqlEmit.Instance.CreateSimpleValueSpecificationName(parameterReference ?? ParameterReference);
    TrackCopy(clone, trackerTokenSource);
    return clone;
  }

  [ExcludeFromCodeCoverage()]
  protected override Compound Replace(ReplacerContext ctx) {
    // The rebuilt node takes ctx.Apply's result for the name child, whether that result is
    // unchanged or replaced.
    return SqlEmit.Instance.CreateSimpleValueSpecificationName(ctx.Apply<SqlName>(ParameterReference));
  }

  [ExcludeFromCodeCoverage()]
  private class NodeFactory : Factory<SqlSimpleValueSpecificationName, Builder> {
    protected override SqlSimpleValueSpecificationName CreateErrorNode(ref LocationInfo location) {
      return new SqlSimpleValueSpecificationName(ref location);
    }
    
    protected override SqlSimpleValueSpecificationName CreateErrorNode(Sequence<PlainAtom> text) {
      return new SqlSimpleValueSpecificationName(text);
    }
    
    public override Builder CreateBuilder(SqlSimpleValueSpecificationName node ) {
      return new Builder(node);
    }
  }

  [ExcludeFromCodeCoverage()]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<SqlSimpleValueSpecificationName> {

    private const long uniqueKey = 639276723486412176L;

    public override long Key { get { return uniqueKey; } }

    protected override void WriteChildren(SqlSimpleValueSpecificationName node, SerializerContext ctx) {
      // One child is written, and CreateObject reads one back and casts it to SqlName; both sides
      // must agree on that.
      ctx.Write(node.ParameterReference);
    }

    protected override SqlSimpleValueSpecificationName CreateObject(SerializerContext ctx) {
      return new SqlSimpleValueSpecificationName((SqlName)ctx.Read(), 0);
    }
  }

  [ExcludeFromCodeCoverage()]
  public class Builder : CompoundBuilder<SqlSimpleValueSpecificationName> {
  
    /// <summary>
    /// Copies the origin's reference into the member so the builder starts from the existing node's
    /// state.
    /// </summary>
    public Builder(SqlSimpleValueSpecificationName origin = default) : base(origin) {
      if(origin != null ) {
        parameterReference.Value = origin.ParameterReference;
      }
    }

    public override int TypeId { get {  return SqlConstants.SimpleValueSpecificationName; } }

    /// <summary>
    /// Stores either a plain SqlName or a nested builder for it, and BuildImpl resolves either form
    /// with GetValue.
    /// </summary>
    Member<SqlName> parameterReference;
    public SqlName ParameterReference {
      get {
        return parameterReference.Value;
      }
      set {
        // Setting null throws immediately, so the member can only lack a value if it was never
        // given one.
        parameterReference.SetValue(value ?? throw new ArgumentNullException("value", "ParameterReference value can't be null."), this);
      }
    }
 
    public TBuilder GetParameterReferenceBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode> {
      // Uses factory to create or fetch the nested builder for this member, passing the field by
      // ref so GetBuilder can update it.
      return GetBuilder<SqlName, TNode, TBuilder>( factory, ref parameterReference );
    }
     
    public void SetParameterReferenceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName {
      parameterReference.SetBuilder(builder, this );
    }
      
    public MemberProxy<SqlName> GetParameterReferenceSlot() {
      // The ref-returning accessor lets the proxy act on this builder's own field rather than a
      // copy.
      return CreateMemberProxy(this, new MemberAccessor<SqlName,Builder>( builder => ref builder.parameterReference));
    }
    protected override SqlSimpleValueSpecificationName BuildImpl() {
      // With an origin, the result is a tracked copy using the resolved name, and a null result
      // falls back to the origin's reference through Copy.
      if(Origin != null ) 
        return Origin.Copy(parameterReference.GetValue(), CopyTrackerToken);

      try {
        return SqlEmit.Instance.SimpleValueSpecificationName(parameterReference.GetValue());
      }
      catch(ArgumentNullException e) {
        throw GetMissingMemberException(e);
      }
    }
  }
}
}
