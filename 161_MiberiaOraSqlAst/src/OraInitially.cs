/*
 * Models an INITIALLY clause of a constraint state with two keyword children: the INITIALLY
 * keyword and an immediate-or-deferred keyword. The internal constructors check that both are
 * present, while serialization and error recovery use constructors that skip the check. Copy and
 * the Builder can swap only the immediate-or-deferred part; the INITIALLY keyword is carried over
 * from the source node. A Builder without an origin passes only that part and its comments to
 * OraEmit.Instance.Initially. GetSlot, Replace and the serializer all visit Initially first and
 * ImmediateOrDeferred second.
 */
namespace Miberia.Ora.Sql.Ast
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.ComponentModel.Composition;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Miberia.AnsiSql.AST;
  
  public class OraInitially : OraConstraintStateItem
  {
    #region Children

    /// <summary><code>InitiallyKeyword?</code></summary>
    public readonly SqlKeyword Initially;
    /// <summary><code>Option(id:Immediate or id:Deferred)?</code></summary>
    public readonly OraImmediateOrDeferredKeyword ImmediateOrDeferred;

    #endregion
    
    #region Constructors
    
    /// <summary>
    /// MemberValidation runs before chaining and returns true or throws, so initially always passes
    /// through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraInitially( SqlKeyword initially, OraImmediateOrDeferredKeyword immediateOrDeferred )
      : this( MemberValidation( initially, immediateOrDeferred ) ? initially : null, immediateOrDeferred, 0 ) { }
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation( SqlKeyword initially, OraImmediateOrDeferredKeyword immediateOrDeferred )
    {
      // Initially is checked first, so when both members are null the exception names Initially.
      string memberName = null;
      if ( initially == null ) memberName = "Initially";
      else if ( immediateOrDeferred == null ) memberName = "ImmediateOrDeferred";
      if ( memberName != null )
        throw new System.ArgumentNullException( memberName, "OraInitially must not contain null members." );
      return true;
    }
    
    /// <summary>
    /// This overload differs from the validating one only by the int, and it stores both children
    /// without checks. The serializer's CreateObject uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraInitially( SqlKeyword initially, OraImmediateOrDeferredKeyword immediateOrDeferred, int __filler )
      : base( 0 )
    {
      this.Initially = initially;
      this.ImmediateOrDeferred = immediateOrDeferred;
    }
    
    [ExcludeFromCodeCoverage]
    internal OraInitially( SqlKeyword initially, OraImmediateOrDeferredKeyword immediateOrDeferred, ref LocationInfo locationInfo )
      : this( ref locationInfo, MemberValidation( initially, immediateOrDeferred ) ? initially : null, immediateOrDeferred) { }
      
    /// <summary>
    /// Builds a located node that is not an error; the base receives isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraInitially( ref LocationInfo locationInfo, SqlKeyword initially, OraImmediateOrDeferredKeyword immediateOrDeferred )
      : base( ref locationInfo, false )
    {
      this.Initially = initially;
      this.ImmediateOrDeferred = immediateOrDeferred;
    }
    
    [ExcludeFromCodeCoverage]
    protected OraInitially( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError ) { }
    
    [ExcludeFromCodeCoverage]
    protected internal OraInitially( Sequence<PlainAtom> text ) : base( text ) { }
    
    /// <summary>
    /// Builds an error node at a location, leaving both children null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraInitially( ref LocationInfo locationInfo ) : base( ref locationInfo, true ) { }
    
    [ExcludeFromCodeCoverage]
    protected OraInitially( PlainAtom node ) : base( node ) { }
    
    #endregion
    
    #region Rawtree interface
    
    public const string NodeName = "Initially";

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.Initially; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref Slot slot )
    {
      if ( index == 0 )
        return slot.Fill(this.Initially);
      if ( index == 1 )
        return slot.Fill(this.ImmediateOrDeferred);
      throw new System.ArgumentException( "Index out of bounds" );
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }
    
    #endregion
    
    #region Factory
    
    private static NodeFactory factory;
    /// <summary>
    /// The factory is created on first access and reused afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OraInitially, Builder> Factory { get { return factory ?? ( factory = new NodeFactory() ); } }
    
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraInitially, Builder>
    {
      protected override OraInitially CreateErrorNode( ref LocationInfo location ) => new OraInitially( ref location );
      protected override OraInitially CreateErrorNode( Sequence<PlainAtom> text ) => new OraInitially( text );
      public override OraInitially.Builder CreateBuilder( OraInitially node ) => new Builder(node);
    }
    
    #endregion
    
    #region Copy
    
    /// <summary>
    /// There is no parameter for Initially, so every copy keeps this node's keyword. A null
    /// immediateOrDeferred keeps the current value, and TrackCopy then records the copy against the
    /// optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraInitially Copy(
          OraImmediateOrDeferredKeyword immediateOrDeferred = null
        , ICopyTrackerTokenSource trackerTokenSource = null
      )
    {
      OraInitially result = OraEmit.Instance.CreateInitially(
          this.Initially
        , immediateOrDeferred != null ? immediateOrDeferred : this.ImmediateOrDeferred
        );
      TrackCopy(result, trackerTokenSource);
      return result;
    }
    
    /// <summary>
    /// Unlike Copy, Replace passes both children through ctx.Apply, so a replacer can change the
    /// Initially keyword as well.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace( ReplacerContext ctx )
      => OraEmit.Instance.CreateInitially(
          ctx.Apply<SqlKeyword>( this.Initially)
        , ctx.Apply<OraImmediateOrDeferredKeyword>( this.ImmediateOrDeferred)
        );
    
    #endregion
    
    #region Serialization
    
    [ExcludeFromCodeCoverage]
    [Export( typeof( ISerializerDelegate ) )]
    internal class Serializer : CompoundSerializer<OraInitially>
    {
      public override long Key { get { return uniqueKey; } }
      
      /// <summary>
      /// The write order must match the order of the casts in CreateObject.
      /// </summary>
      protected override void WriteChildren( OraInitially node, SerializerContext ctx )
      {
        ctx.Write( node.Initially );
        ctx.Write( node.ImmediateOrDeferred );
      }
      /// <summary>
      /// Reads two children in the written order and casts each one. The filler overload keeps
      /// deserialization free of null validation.
      /// </summary>
      protected override OraInitially CreateObject( SerializerContext ctx )
        => new OraInitially(
          (SqlKeyword)ctx.Read()
          , (OraImmediateOrDeferredKeyword)ctx.Read()
          , 0
        );
    }

    private const long uniqueKey = 639276723778342272L;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraInitially>
    {
      private OraImmediateOrDeferredKeyword immediateOrDeferred;
      
      /// <summary>
      /// Only ImmediateOrDeferred is taken from the origin; Initially comes from Origin itself when
      /// BuildImpl calls Copy.
      /// </summary>
      public Builder( OraInitially origin = null ) : base(origin)
      {
        if ( origin != null )
        {
          this.immediateOrDeferred = origin.ImmediateOrDeferred;
        }
      }
      
      public override int TypeId { get { return OraConstants.Initially; } }
      public OraImmediateOrDeferredKeyword ImmediateOrDeferred
      {
        get { return this.immediateOrDeferred; }
        set
        {
          // Null is rejected only for a builder with no origin. With an origin, null is accepted,
          // and Copy then keeps the origin's value. Example: for a builder made from a node
          // holding Deferred, setting null and building still yields Deferred.
          if ( Origin == null && value == null )
            throw new ArgumentNullException( "value", "ImmediateOrDeferred value can't be null." );
          immediateOrDeferred = value;
          SetModified();
        }
      }
      protected override OraInitially BuildImpl()
      {
        if ( Origin != null )
        {
          return Origin.Copy(
              immediateOrDeferred
            , CopyTrackerToken);
        }
        else
        {
          // For a fresh builder the Comments are forwarded along with the keyword. If
          // ImmediateOrDeferred was never set, any ArgumentNullException from OraEmit becomes a
          // missing-member exception.
          try { return OraEmit.Instance.Initially(
              immediateOrDeferred
            , this.Comments
            ); }
          catch( ArgumentNullException e ) { throw GetMissingMemberException( e ); }
        }
      }
    }
    
    #endregion
  }
}
