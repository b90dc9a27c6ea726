/*
 * Models a DEFERRABLE constraint state item with an optional NOT keyword. Only Deferrable is
 * required; an empty Not stands for the plain DEFERRABLE form. Copy and the Builder express the
 * NOT part as a nullable bool: null keeps the existing Not, true creates the Not keyword and false
 * clears it. Copy always carries Deferrable over from the source node. GetSlot, Replace and the
 * serializer visit Not first and Deferrable second.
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
  
  public class OraNotDeferrable : OraConstraintStateItem
  {
    #region Children

    /// <summary><code>(id:Not id:DeferrableKeyword)?</code></summary>
    public readonly Option<SqlKeyword> Not;
    /// <summary><code>DeferrableKeyword</code></summary>
    public readonly SqlKeyword Deferrable;

    #endregion
    
    #region Constructors
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation( SqlKeyword deferrable )
    {
      string memberName = null;
      if ( deferrable == null ) memberName = "Deferrable";
      if ( memberName != null )
        throw new System.ArgumentNullException( memberName, "OraNotDeferrable must not contain null members." );
      return true;
    }

    /// <summary>
    /// MemberValidation runs first and returns true or throws, so default is never reached and not
    /// passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraNotDeferrable(Option<SqlKeyword> not, SqlKeyword deferrable) : this(MemberValidation(deferrable) ? not : default, deferrable, 0) { }

    [ExcludeFromCodeCoverage]
    internal OraNotDeferrable(Option<SqlKeyword> not, SqlKeyword deferrable, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(deferrable) ? not : default, deferrable) { }

    /// <summary>
    /// This overload differs from the validating one only by the int and stores both children
    /// without checks. The serializer uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraNotDeferrable( Option<SqlKeyword> not, SqlKeyword deferrable, int __filler )
      : base( 0 )
    {
      this.Not = not;
      this.Deferrable = deferrable;
    }
    
    [ExcludeFromCodeCoverage]
    protected OraNotDeferrable( ref LocationInfo locationInfo, Option<SqlKeyword> not, SqlKeyword deferrable )
      : base( ref locationInfo, false )
    {
      this.Not = not;
      this.Deferrable = deferrable;
    }
    
    [ExcludeFromCodeCoverage]
    protected OraNotDeferrable( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError ) { }
    
    [ExcludeFromCodeCoverage]
    protected internal OraNotDeferrable( Sequence<PlainAtom> text ) : base( text ) { }
    
    [ExcludeFromCodeCoverage]
    protected internal OraNotDeferrable( ref LocationInfo locationInfo ) : base( ref locationInfo, true ) { }
    
    [ExcludeFromCodeCoverage]
    protected OraNotDeferrable( PlainAtom node ) : base( node ) { }
    
    #endregion
    
    #region Rawtree interface
    
    public const string NodeName = "NotDeferrable";

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.NotDeferrable; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref Slot slot )
    {
      if ( index == 0 )
        return this.Not.Fill(ref slot);
      if ( index == 1 )
        return slot.Fill(this.Deferrable);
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
    public static Factory<OraNotDeferrable, Builder> Factory { get { return factory ?? ( factory = new NodeFactory() ); } }
    
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraNotDeferrable, Builder>
    {
      protected override OraNotDeferrable CreateErrorNode( ref LocationInfo location ) => new OraNotDeferrable( ref location );
      protected override OraNotDeferrable CreateErrorNode( Sequence<PlainAtom> text ) => new OraNotDeferrable( text );
      public override OraNotDeferrable.Builder CreateBuilder( OraNotDeferrable node ) => new Builder(node);
    }
    
    #endregion
    
    #region Copy
    
    [ExcludeFromCodeCoverage]
    public OraNotDeferrable Copy(
          bool? not = null
        , ICopyTrackerTokenSource trackerTokenSource = null
      )
    {
      OraNotDeferrable result = OraEmit.Instance.CreateNotDeferrable(
          not != null ? (not.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Not : Option.Empty) : this.Not
        , this.Deferrable
        );
      TrackCopy(result, trackerTokenSource);
      return result;
    }
    
    /// <summary>
    /// Both the Not option and Deferrable go through ctx.Apply, so a replacer may change either
    /// one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace( ReplacerContext ctx )
      => OraEmit.Instance.CreateNotDeferrable(
          ctx.Apply<SqlKeyword>( this.Not)
        , ctx.Apply<SqlKeyword>( this.Deferrable)
        );
    
    #endregion
    
    #region Serialization
    
    [ExcludeFromCodeCoverage]
    [Export( typeof( ISerializerDelegate ) )]
    internal class Serializer : CompoundSerializer<OraNotDeferrable>
    {
      public override long Key { get { return uniqueKey; } }
      
      /// <summary>
      /// The option serializes itself, and it must precede Deferrable because CreateObject reads in
      /// that order.
      /// </summary>
      protected override void WriteChildren( OraNotDeferrable node, SerializerContext ctx )
      {
        node.Not.Serialize( ctx );
        ctx.Write( node.Deferrable );
      }
      /// <summary>
      /// Option&lt;SqlKeyword&gt;.Read mirrors node.Not.Serialize before the Deferrable keyword is
      /// read.
      /// </summary>
      protected override OraNotDeferrable CreateObject( SerializerContext ctx )
        => new OraNotDeferrable(
          Option<SqlKeyword>.Read( ctx )
          , (SqlKeyword)ctx.Read()
          , 0
        );
    }

    private const long uniqueKey = 639276723778343488L;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraNotDeferrable>
    {
      /// <summary>
      /// A null value means leave Not as it is on the origin.
      /// </summary>
      private bool? not;
      
      public Builder( OraNotDeferrable origin = null ) : base(origin)
      {
        if ( origin != null )
        {
          // An origin that has NOT starts the builder at true. Without NOT, the field stays null,
          // which Copy treats as keeping the existing empty option, so the builder never starts at
          // false.
          if ( origin.Not.HasValue )
          {
            this.not = origin.Not.HasValue;
          }
        }
      }
      
      public override int TypeId { get { return OraConstants.NotDeferrable; } }
      public bool? Not
      {
        get { return this.not; }
        // On a builder with an origin, assigning false removes NOT at build time, while assigning
        // null keeps the origin's Not.
        set { not = value; SetModified(); }
      }
      protected override OraNotDeferrable BuildImpl()
      {
        if ( Origin != null )
        {
          return Origin.Copy(
              not
            , CopyTrackerToken);
        }
        else
        {
          // A fresh builder holds no Deferrable keyword, so only not and Comments reach OraEmit.
          // Any ArgumentNullException from that call becomes a missing-member exception.
          try { return OraEmit.Instance.NotDeferrable(
              not
            , this.Comments
            ); }
          catch( ArgumentNullException e ) { throw GetMissingMemberException( e ); }
        }
      }
    }
    
    #endregion
  }
}
