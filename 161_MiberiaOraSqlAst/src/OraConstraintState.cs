/*
 * Represents a constraint state clause as an AST node that holds one ordered sequence of state
 * items. Around that sequence it provides validated constructors and error-node constructors, slot
 * access for generic tree walking, a lazily created factory, Copy and Replace routed through
 * OraEmit, a serializer and a mutable Builder. Items is readonly, so Copy, Replace and the Builder
 * each produce a new node rather than changing this one. Builder.BuildImpl goes through Copy when
 * it started from an existing node, and through OraEmit.Instance.ConstraintState otherwise.
 */
namespace Miberia.Ora.Sql.Ast
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.ComponentModel.Composition;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  
  public class OraConstraintState : OraCompound
  {
    #region Children

    /// <summary><code>ItemsSequence:ConstraintStateItem</code></summary>
    public readonly Sequence<OraConstraintStateItem> Items;

    #endregion
    
    #region Constructors
    
    /// <summary>
    /// This is the entry path for a well-formed node. MemberValidation either throws or returns
    /// true, so the conditional always passes items on. The check sits inside the initializer
    /// expression because a constructor initializer cannot run statements before chaining.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraConstraintState( Sequence<OraConstraintStateItem> items )
      : this( MemberValidation( items ) ? items : null, 0 ) { }
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation( Sequence<OraConstraintStateItem> items )
    {
      // Records the name of a null member so that a single ArgumentNullException can report it;
      // with only Items to check, there is at most one name.
      string memberName = null;
      if ( items == null ) memberName = "Items";
      if ( memberName != null )
        throw new System.ArgumentNullException( memberName, "OraConstraintState must not contain null members." );
      return true;
    }
    
    /// <summary>
    /// The unused int only separates this overload from the validating one that takes the same
    /// items parameter. It stores items without any check, and the serializer relies on that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraConstraintState( Sequence<OraConstraintStateItem> items, int __filler )
      : base( 0 )
    {
      this.Items = items;
    }
    
    [ExcludeFromCodeCoverage]
    internal OraConstraintState( Sequence<OraConstraintStateItem> items, ref LocationInfo locationInfo )
      : this( ref locationInfo, MemberValidation( items ) ? items : null ) { }
      
    /// <summary>
    /// Builds a non-error node that carries a source location; the base receives isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraConstraintState( ref LocationInfo locationInfo, Sequence<OraConstraintStateItem> items )
      : base( ref locationInfo, false )
    {
      this.Items = items;
    }
    
    [ExcludeFromCodeCoverage]
    protected OraConstraintState( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError ) { }
    
    /// <summary>
    /// Builds an error node that wraps raw text atoms in place of parsed items.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraConstraintState( Sequence<PlainAtom> text ) : base( text ) { }
    
    /// <summary>
    /// Builds an error node at a location: the base receives isError true and Items stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraConstraintState( ref LocationInfo locationInfo ) : base( ref locationInfo, true ) { }
    
    [ExcludeFromCodeCoverage]
    protected OraConstraintState( PlainAtom node ) : base( node ) { }
    
    #endregion
    
    #region Rawtree interface
    
    public const string NodeName = "ConstraintState";

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.ConstraintState; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref Slot slot )
    {
      if ( index == 0 )
        return this.Items.Fill( ref slot );
      throw new System.ArgumentException( "Index out of bounds" );
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }
    
    #endregion
    
    #region Factory
    
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<OraConstraintState, Builder> Factory { get { return factory ?? ( factory = new NodeFactory() ); } }
    
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraConstraintState, Builder>
    {
      protected override OraConstraintState CreateErrorNode( ref LocationInfo location ) => new OraConstraintState( ref location );
      protected override OraConstraintState CreateErrorNode( Sequence<PlainAtom> text ) => new OraConstraintState( text );
      public override OraConstraintState.Builder CreateBuilder( OraConstraintState node ) => new Builder(node);
    }
    
    #endregion
    
    #region Copy
    
    
    /// <summary>
    /// A null argument means keep the current value, so Copy() with no arguments yields a new node
    /// with the same Items. The new node is built through OraEmit, and TrackCopy then links it to
    /// this one using the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraConstraintState Copy(
          Sequence<OraConstraintStateItem> items = null
        , ICopyTrackerTokenSource trackerTokenSource = null
      )
    {
      OraConstraintState result = OraEmit.Instance.CreateConstraintState(
          items != null ? items : Items
        );
      TrackCopy(result, trackerTokenSource);
      return result;
    }
    
    /// <summary>
    /// Rebuilds the node from whatever ctx.Apply returns for Items, leaving this node unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace( ReplacerContext ctx )
      => OraEmit.Instance.CreateConstraintState(
          ctx.Apply<OraConstraintStateItem>( Items )
        );
    
    #endregion
    
    #region Serialization
    
    [ExcludeFromCodeCoverage]
    [Export( typeof( ISerializerDelegate ) )]
    internal class Serializer : CompoundSerializer<OraConstraintState>
    {
      public override long Key { get { return uniqueKey; } }
      
      protected override void WriteChildren( OraConstraintState node, SerializerContext ctx )
      {
        SequenceExt.Serialize<OraConstraintStateItem>( node.Items, ctx );
      }
      /// <summary>
      /// Must read children in the same order WriteChildren wrote them. It uses the filler
      /// constructor, so deserialized data skips MemberValidation.
      /// </summary>
      protected override OraConstraintState CreateObject( SerializerContext ctx )
        => new OraConstraintState(
          Sequence<OraConstraintStateItem>.Read( ctx )
          , 0
        );
    }

    private const long uniqueKey = 639276723778340812L;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraConstraintState>
    {
      private Sequence<OraConstraintStateItem> items;
      private SequenceBuilder<OraConstraintStateItem> itemsBuilder;
      
      public Builder( OraConstraintState origin = null ) : base(origin)
      {
        if ( origin != null )
        {
          this.items = origin.Items;
        }
      }
      
      public override int TypeId { get { return OraConstants.ConstraintState; } }
      /// <summary>
      /// Created on first use from the current items. Once it exists, BuildImpl uses its output in
      /// preference to the items field.
      /// </summary>
      public SequenceBuilder<OraConstraintStateItem> ItemsBuilder {
        get { return this.itemsBuilder ?? ( this.itemsBuilder = CreateSequenceBuilder(items)); }
      }
      public Sequence<OraConstraintStateItem> Items
      {
        get { return this.items; }
        // Discarding the sequence builder makes the newly assigned sequence win at build time;
        // otherwise an earlier ItemsBuilder would still override it.
        set { items = value; SetModified(); itemsBuilder = null; }
      }
      protected override OraConstraintState BuildImpl()
      {
        if ( Origin != null )
        {
          // Example: a builder made from an existing node with no edits holds origin.Items, so
          // Copy yields an equal new node tracked through CopyTrackerToken. If items were set to
          // null with no ItemsBuilder, Copy would fall back to Origin.Items.
          return Origin.Copy(
            itemsBuilder?.Build() ?? items
            , CopyTrackerToken);
        }
        else
        {
          // Without an origin, a null items value reaches OraEmit. The ArgumentNullException it
          // raises is rethrown as the builder's missing-member exception.
          try { return OraEmit.Instance.ConstraintState( itemsBuilder?.Build() ?? items ); }
          catch( ArgumentNullException e ) { throw GetMissingMemberException( e ); }
        }
      }
    }
    
    #endregion
  }
}
