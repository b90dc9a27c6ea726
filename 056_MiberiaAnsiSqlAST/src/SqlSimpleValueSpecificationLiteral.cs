/*
 * Defines the AST node for a simple value specification that wraps one SqlLiteralExpr, with a
 * lazily created factory, a MEF-exported serializer and a mutable builder. Nodes are immutable:
 * Copy and Replace create new instances through SqlEmit.Instance. The Builder is the editable
 * side. It starts from an existing node's Literal, lets callers set the value or attach a nested
 * builder, and turns the result back into a node in BuildImpl. Error nodes built from a location
 * or from raw text keep Literal null.
 */
namespace Miberia.AnsiSql.AST {
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

public class SqlSimpleValueSpecificationLiteral  : SqlSimpleValueSpecification  {
  public const string NodeName =  "SimpleValueSpecificationLiteral";
  /// <summary>
  /// Assigned only by the constructors that receive a literal; error and PlainAtom nodes leave it
  /// null.
  /// </summary>
  public readonly SqlLiteralExpr Literal;

  [ExcludeFromCodeCoverage()]
  internal SqlSimpleValueSpecificationLiteral(SqlLiteralExpr literal) : this( MemberValidation( literal ) ? literal : default, 0 ) {}

  [ExcludeFromCodeCoverage()]
  static bool MemberValidation(SqlLiteralExpr literal ) {
    string memberName = literal==null ? "Literal" : null;
    if( memberName!=null ) 
      throw new ArgumentNullException(memberName, "SqlSimpleValueSpecificationLiteral must not contain null members.");
    return true;
  }


  [ExcludeFromCodeCoverage()]
  protected SqlSimpleValueSpecificationLiteral(SqlLiteralExpr literal, int __filler) 
        : base(0) {
    Literal = literal;
  }

  [ExcludeFromCodeCoverage()]
  internal SqlSimpleValueSpecificationLiteral(SqlLiteralExpr literal, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(literal) ? literal : default) {}

  [ExcludeFromCodeCoverage()]
  protected SqlSimpleValueSpecificationLiteral(ref LocationInfo locationInfo, SqlLiteralExpr literal) : base(ref locationInfo, false )
{
    Literal = literal;
  }

  [ExcludeFromCodeCoverage()]
  protected SqlSimpleValueSpecificationLiteral(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}
	
  [ExcludeFromCodeCoverage()]
  protected internal SqlSimpleValueSpecificationLiteral(Sequence<PlainAtom> text) : base(text){}

  [ExcludeFromCodeCoverage()]
  protected internal SqlSimpleValueSpecificationLiteral( ref LocationInfo locationInfo) : base(ref locationInfo, true){}

  [ExcludeFromCodeCoverage()]
  protected SqlSimpleValueSpecificationLiteral(PlainAtom node) : base(node){}

  [ExcludeFromCodeCoverage()]
  protected override int AstType { get { return SqlConstants.SimpleValueSpecificationLiteral; } }

  [ExcludeFromCodeCoverage()]
  protected override int GetSlot(int index, ref Slot slot) {
    if(index == 0) return slot.Fill(Literal);
    throw new ArgumentException("Index out of bounds");
  }

  [ExcludeFromCodeCoverage()]
  protected override int SlotCount { get { return 1; } }

  private static NodeFactory factory;
    
  [ExcludeFromCodeCoverage()]
  public static Factory<SqlSimpleValueSpecificationLiteral, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

  [ExcludeFromCodeCoverage()]
  public SqlSimpleValueSpecificationLiteral Copy( SqlLiteralExpr literal = default , ICopyTrackerTokenSource trackerTokenSource = default) {
    var clone = SqlEmit.Instance.CreateSimpleValueSpecificationLiteral(literal ?? Literal);
    TrackCopy(clone, trackerTokenSource);
    return clone;
  }

  [ExcludeFromCodeCoverage()]
  protected override Compound Replace(ReplacerContext ctx) {
    // The result holds whatever ctx.Apply returns for the literal child.
    return SqlEmit.Instance.CreateSimpleValueSpecificationLiteral(ctx.Apply<SqlLiteralExpr>(Literal));
  }

  [ExcludeFromCodeCoverage()]
  private class NodeFactory : Factory<SqlSimpleValueSpecificationLiteral, Builder> {
    protected override SqlSimpleValueSpecificationLiteral CreateErrorNode(ref LocationInfo location) {
      return new SqlSimpleValueSpecificationLiteral(ref location);
    }
    
    protected override SqlSimpleValueSpecificationLiteral CreateErrorNode(Sequence<PlainAtom> text) {
      return new SqlSimpleValueSpecificationLiteral(text);
    }
    
    public override Builder CreateBuilder(SqlSimpleValueSpecificationLiteral node ) {
      return new Builder(node);
    }
  }

  [ExcludeFromCodeCoverage()]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<SqlSimpleValueSpecificationLiteral> {

    private const long uniqueKey = 639276723486410630L;

    public override long Key { get { return uniqueKey; } }

    /// <summary>
    /// Writes one child, which CreateObject reads back and casts to SqlLiteralExpr, so the order on
    /// both sides must match.
    /// </summary>
    protected override void WriteChildren(SqlSimpleValueSpecificationLiteral node, SerializerContext ctx) {
      ctx.Write(node.Literal);
    }

    protected override SqlSimpleValueSpecificationLiteral CreateObject(SerializerContext ctx) {
      return new SqlSimpleValueSpecificationLiteral((SqlLiteralExpr)ctx.Read(), 0);
    }
  }

  [ExcludeFromCodeCoverage()]
  public class Builder : CompoundBuilder<SqlSimpleValueSpecificationLiteral> {
  
    /// <summary>
    /// Seeds the member from origin so that getters and BuildImpl start from the existing literal.
    /// </summary>
    public Builder(SqlSimpleValueSpecificationLiteral origin = default) : base(origin) {
      if(origin != null ) {
        literal.Value = origin.Literal;
      }
    }

    public override int TypeId { get {  return SqlConstants.SimpleValueSpecificationLiteral; } }

    /// <summary>
    /// Holds either a direct value or a nested builder, set through SetValue or SetBuilder and
    /// resolved in BuildImpl with GetValue.
    /// </summary>
    Member<SqlLiteralExpr> literal;
    public SqlLiteralExpr Literal {
      get {
        return literal.Value;
      }
      set {
        // Null is rejected here, so an unset literal can only come from never assigning it.
        literal.SetValue(value ?? throw new ArgumentNullException("value", "Literal value can't be null."), this);
      }
    }
 
    public TBuilder GetLiteralBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlLiteralExpr where TBuilder: BaseBuilder, IAstBuilder<TNode> {
      // Delegates to GetBuilder, using factory to create the nested builder for the literal member
      // by reference.
      return GetBuilder<SqlLiteralExpr, TNode, TBuilder>( factory, ref literal );
    }
     
    public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlLiteralExpr {
      literal.SetBuilder(builder, this );
    }
      
    public MemberProxy<SqlLiteralExpr> GetLiteralSlot() {
      // The accessor returns the field by ref, so the proxy reads and writes this builder's own
      // member rather than a copy.
      return CreateMemberProxy(this, new MemberAccessor<SqlLiteralExpr,Builder>( builder => ref builder.literal));
    }
    protected override SqlSimpleValueSpecificationLiteral BuildImpl() {
      // Given an origin, BuildImpl copies it with the resolved literal. Since Copy treats null as
      // "keep", an unresolved member leaves the origin's literal in place.
      if(Origin != null ) 
        return Origin.Copy(literal.GetValue(), CopyTrackerToken);

      try {
        return SqlEmit.Instance.SimpleValueSpecificationLiteral(literal.GetValue());
      }
      catch(ArgumentNullException e) {
        throw GetMissingMemberException(e);
      }
    }
  }
}
}
