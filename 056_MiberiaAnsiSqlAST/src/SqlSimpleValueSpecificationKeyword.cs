/*
 * Defines the AST node for a simple value specification that holds one SqlKeyword child, together
 * with its factory, serializer and builder. The internal constructors reject a null keyword. The
 * error-node constructors leave All null and mark the node as an error at the base. Tree walkers
 * see All as slot 0 of exactly one slot. Copy and Replace both produce new nodes through
 * SqlEmit.Instance rather than changing this one.
 */
namespace Miberia.AnsiSql.AST {
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

public class SqlSimpleValueSpecificationKeyword  : SqlSimpleValueSpecification  {
  public const string NodeName =  "SimpleValueSpecificationKeyword";
  /// <summary>
  /// Assigned once by the constructors that take a keyword. The location-only, text and PlainAtom
  /// constructors leave it null.
  /// </summary>
  public readonly SqlKeyword All;

  [ExcludeFromCodeCoverage()]
  internal SqlSimpleValueSpecificationKeyword(SqlKeyword all) : this( MemberValidation( all ) ? all : default, 0 ) {}

  [ExcludeFromCodeCoverage()]
  static bool MemberValidation(SqlKeyword all ) {
    string memberName = all==null ? "All" : null;
    if( memberName!=null ) 
      throw new ArgumentNullException(memberName, "SqlSimpleValueSpecificationKeyword must not contain null members.");
    return true;
  }


  [ExcludeFromCodeCoverage()]
  protected SqlSimpleValueSpecificationKeyword(SqlKeyword all, int __filler) 
        : base(0) {
    All = all;
  }

  [ExcludeFromCodeCoverage()]
  internal SqlSimpleValueSpecificationKeyword(SqlKeyword all, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(all) ? all : default) {}

  [ExcludeFromCodeCoverage()]
  protected SqlSimpleValueSpecificationKeyword(ref LocationInfo locationInfo, SqlKeyword all) : base(ref locationInfo, false )
{
    All = all;
  }

  [ExcludeFromCodeCoverage()]
  protected SqlSimpleValueSpecificationKeyword(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}
	
  [ExcludeFromCodeCoverage()]
  protected internal SqlSimpleValueSpecificationKeyword(Sequence<PlainAtom> text) : base(text){}

  [ExcludeFromCodeCoverage()]
  protected internal SqlSimpleValueSpecificationKeyword( ref LocationInfo locationInfo) : base(ref locationInfo, true){}

  [ExcludeFromCodeCoverage()]
  protected SqlSimpleValueSpecificationKeyword(PlainAtom node) : base(node){}

  [ExcludeFromCodeCoverage()]
  protected override int AstType { get { return SqlConstants.SimpleValueSpecificationKeyword; } }

  [ExcludeFromCodeCoverage()]
  protected override int GetSlot(int index, ref Slot slot) {
    if(index == 0) return slot.Fill(All);
    throw new ArgumentException("Index out of bounds");
  }

  [ExcludeFromCodeCoverage()]
  protected override int SlotCount { get { return 1; } }

  private static NodeFactory factory;
    
  [ExcludeFromCodeCoverage()]
  public static Factory<SqlSimpleValueSpecificationKeyword, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

  [ExcludeFromCodeCoverage()]
  public SqlSimpleValueSpecificationKeyword Copy( ICopyTrackerTokenSource trackerTokenSource = default) {
    var clone = SqlEmit.Instance.CreateSimpleValueSpecificationKeyword(All);
    TrackCopy(clone, trackerTokenSource);
    return clone;
  }

  [ExcludeFromCodeCoverage()]
  protected override Compound Replace(ReplacerContext ctx) {
    // ctx.Apply decides the keyword child, which is either the same or a replaced one, and a fresh
    // node is always returned.
    return SqlEmit.Instance.CreateSimpleValueSpecificationKeyword(ctx.Apply<SqlKeyword>(All));
  }

  [ExcludeFromCodeCoverage()]
  private class NodeFactory : Factory<SqlSimpleValueSpecificationKeyword, Builder> {
    protected override SqlSimpleValueSpecificationKeyword CreateErrorNode(ref LocationInfo location) {
      return new SqlSimpleValueSpecificationKeyword(ref location);
    }
    
    protected override SqlSimpleValueSpecificationKeyword CreateErrorNode(Sequence<PlainAtom> text) {
      return new SqlSimpleValueSpecificationKeyword(text);
    }
    
    public override Builder CreateBuilder(SqlSimpleValueSpecificationKeyword node ) {
      return new Builder(node);
    }
  }

  [ExcludeFromCodeCoverage()]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<SqlSimpleValueSpecificationKeyword> {

    private const long uniqueKey = 639276723486409594L;

    public override long Key { get { return uniqueKey; } }

    /// <summary>
    /// CreateObject reads back exactly this one child and casts it to SqlKeyword, so writing and
    /// reading must stay in the same order.
    /// </summary>
    protected override void WriteChildren(SqlSimpleValueSpecificationKeyword node, SerializerContext ctx) {
      ctx.Write(node.All);
    }

    protected override SqlSimpleValueSpecificationKeyword CreateObject(SerializerContext ctx) {
      return new SqlSimpleValueSpecificationKeyword((SqlKeyword)ctx.Read(), 0);
    }
  }

  [ExcludeFromCodeCoverage()]
  public class Builder : CompoundBuilder<SqlSimpleValueSpecificationKeyword> {
  
    public Builder(SqlSimpleValueSpecificationKeyword origin = default) : base(origin) {}

    public override int TypeId { get {  return SqlConstants.SimpleValueSpecificationKeyword; } }

    /// <summary>
    /// When an origin was given, the result is a tracked copy of it. Otherwise a new node comes
    /// from SqlEmit, and a null-member failure there is rethrown as the builder's missing-member
    /// exception.
    /// </summary>
    protected override SqlSimpleValueSpecificationKeyword BuildImpl() {
      if(Origin != null ) 
        return Origin.Copy(CopyTrackerToken);

      try {
        return SqlEmit.Instance.SimpleValueSpecificationKeyword(Comments);
      }
      catch(ArgumentNullException e) {
        throw GetMissingMemberException(e);
      }
    }
  }
}
}
