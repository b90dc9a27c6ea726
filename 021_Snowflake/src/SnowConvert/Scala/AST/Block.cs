/*
 * Defines two Scala syntax tree nodes for block expressions: one holds the block after a lambda
 * arrow, and one holds brace-delimited case clauses. Each node is built through internal
 * constructors that reject null children. Each exposes its children as numbered slots for
 * traversal. New instances come from Copy, Replace or the nested Builder, and all three create
 * them through SclEmit.Instance. A nested Serializer writes the children in slot order and reads
 * them back in that same order, and a lazily created factory supplies error nodes and builders.
 */
using System;

namespace Snowflake.SnowConvert.Scala.AST
{
  // BlockExprBlockForLambda: `=>` BlockForLambda
  public class SclBlockExprBlockForLambda : SclBlockExpr
  {
    /// <summary>
    /// The only child of this node: it is slot 0 and the sole value the serializer writes.
    /// </summary>
    public readonly SclBlock Block;
    public const string NodeName = "BlockExprBlockForLambda";
    /// <summary>
    /// Validating entry point: MemberValidation either returns true, so the block passes through
    /// unchanged, or throws before the chained constructor runs. The trailing 0 selects the
    /// assigning overload below.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclBlockExprBlockForLambda( SclBlock block ) :
      this( MemberValidation( block ) ? block : default( SclBlock ), 0 )
    {}

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation( SclBlock block )
    {
      // Picks the name of the first null member, here only "Block", so the exception's parameter
      // name tells which child was missing.
      var __failedMember = block == null ? "Block" : null;
      if ( __failedMember != null ) throw new global::System.ArgumentNullException( __failedMember, "SclBlockExprBlockForLambda must not contain null members." );

      return true;
    }

    /// <summary>
    /// Assigning constructor with no null check; the unused int only gives it a signature distinct
    /// from the validating one. The serializer calls it directly.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclBlockExprBlockForLambda( SclBlock block, int __filler ) : base( 0 )
    {
      Block = block;
    }

    /// <summary>
    /// Same validation as the first constructor, but keeps the given source location and passes
    /// false as the error flag.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclBlockExprBlockForLambda( SclBlock block, ref global::Zenletia.Common.AST.LocationInfo locationInfo  ) :
      this( ref locationInfo, MemberValidation( block ) ? block : default( SclBlock ) )
    {}

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclBlockExprBlockForLambda( ref global::Zenletia.Common.AST.LocationInfo locationInfo, SclBlock block ) : base( ref locationInfo, false )
    {
      Block = block;
    }

    /// <summary>
    /// Forwards the location and the caller's error flag unchanged and assigns no child, so Block
    /// stays null.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclBlockExprBlockForLambda( ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError ) {}

    /// <summary>
    /// Error node built from raw text rather than parsed children; Block stays null.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclBlockExprBlockForLambda( global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text ) : base( text ) {}

    /// <summary>
    /// Error-node constructor: records only the location, passes true as the error flag, and leaves
    /// Block null.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclBlockExprBlockForLambda( ref global::Zenletia.Common.AST.LocationInfo locationInfo  ) : base( ref locationInfo, true ) {}

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclBlockExprBlockForLambda( global::Zenletia.Common.AST.PlainAtom node ) : base( node ) {}


    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return SclConstants.BlockExprBlockForLambda; } }
    /// <summary>
    /// Maps slot indices to children for generic traversal. The index must be in 0..SlotCount-1;
    /// anything else throws ArgumentException.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref global::Zenletia.Common.AST.Slot slot )
    {
      switch ( index )
      {
        case 0: return slot.Fill( Block );
        default: throw new global::System.ArgumentException( "Index out of bounds" );
      }
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 1; } }

    /// <summary>
    /// Created on first access and then cached in the static factory field.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static global::Zenletia.Common.AST.Factory<SclBlockExprBlockForLambda, Builder> Factory { get { return factory ?? (factory = new Factory95()); } }

    /// <summary>
    /// stats and result are not used here but handed to the inner block's Copy, so this node is
    /// copied by copying its block. The new node is then registered through TrackCopy with the
    /// tracker source.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SclBlockExprBlockForLambda Copy(
      global::Zenletia.Common.AST.Sequence<SclBlockStat, SclSemi> stats = null
      , global::Zenletia.Common.AST.Option<SclResultExpr>? result = null
      ,global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null )
    {
      var __copyInstance = SclEmit.Instance.CreateBlockExprBlockForLambda( Block.Copy( stats, result, trackerTokenSource ) );
      TrackCopy( __copyInstance, trackerTokenSource ); return __copyInstance;
    }

    /// <summary>
    /// Applies the replacer context to the single child and builds a fresh node from the result.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override global::Zenletia.Common.AST.Compound Replace( global::Zenletia.Common.Tools.ReplacerContext ctx  ) => SclEmit.Instance.CreateBlockExprBlockForLambda( ctx.Apply( Block ) );

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory95 : global::Zenletia.Common.AST.Factory<SclBlockExprBlockForLambda, Builder>
    {
      /// <summary>
      /// Both CreateErrorNode overloads yield error nodes with a null Block: one is keyed by
      /// location, the other by raw text.
      /// </summary>
      protected override SclBlockExprBlockForLambda CreateErrorNode( ref global::Zenletia.Common.AST.LocationInfo location  ) { return new SclBlockExprBlockForLambda( ref location ); }
      protected override SclBlockExprBlockForLambda CreateErrorNode( global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text ) { return new SclBlockExprBlockForLambda( text ); }
      public override Builder CreateBuilder( SclBlockExprBlockForLambda node ) { return new Builder( node ); }
    }

    /// <summary>
    /// Exported so the serialization layer can discover it. Key identifies this node type in
    /// serialized data, so it must differ from every other serializer's key.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.ComponentModel.Composition.Export( typeof( global::Zenletia.Common.Serialization.ISerializerDelegate ) )]
    internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SclBlockExprBlockForLambda>
    {
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren( SclBlockExprBlockForLambda node, global::Zenletia.Common.Serialization.SerializerContext ctx )
      {
        ctx.Write( node.Block );
      }

      /// <summary>
      /// Reads children in the order WriteChildren wrote them and uses the non-validating
      /// constructor, so any change to WriteChildren needs the same change here.
      /// </summary>
      protected override SclBlockExprBlockForLambda CreateObject( global::Zenletia.Common.Serialization.SerializerContext ctx  )
        => new SclBlockExprBlockForLambda( (SclBlock) ctx.Read(), 0 );
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : global::Zenletia.Common.AST.CompoundBuilder<SclBlockExprBlockForLambda>
    {
      /// <summary>
      /// Seeding from origin lets a caller change one member of an existing node; with no origin,
      /// Block starts unset.
      /// </summary>
      public Builder( SclBlockExprBlockForLambda origin = null ) : base( origin )
      {
        if ( origin != null )
        {
          block.Value = origin.Block;
        }
      }

      public override int TypeId { get { return SclConstants.BlockExprBlockForLambda; } }

      global::Zenletia.Common.AST.BaseBuilder.Member<SclBlock> block;
      public SclBlock Block
      {
        get { return block.Value; }
        // Null is rejected at assignment, so a missing block surfaces here rather than at Build
        // time.
        set { block.SetValue( value ?? throw new ArgumentNullException( "value", "Block value can't be null." ), this ); }
      }
      /// <summary>
      /// Returns a nested builder for the block child and stores it in the member, so BuildImpl
      /// builds it instead of using the plain value.
      /// </summary>
      public TBuilder GetBlockBuilder<TNode, TBuilder>( global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory ) where TNode : SclBlock where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> =>
        GetBuilder( factory, ref block );

      public SclBlock.Builder GetBlockBuilder() =>
        GetBlockBuilder<SclBlock, SclBlock.Builder>( SclBlock.Factory );

      public void SetBlockBuilder<TNode>( global::Zenletia.Common.AST.IAstBuilder<TNode> builder ) where TNode : SclBlock =>
              block.SetBuilder( builder, this );
      /// <summary>
      /// Proxy giving by-reference access to the block member for generic editing code.
      /// </summary>
      public global::Zenletia.Common.AST.MemberProxy<SclBlock> GetBlockSlot() => CreateMemberProxy<Builder, SclBlock>( this, ( Builder builder ) => ref builder.block );

      /// <summary>
      /// A pending nested builder wins over the stored value. If neither is set, SclEmit throws
      /// ArgumentNullException, which is rethrown as a missing-member exception.
      /// </summary>
      protected override SclBlockExprBlockForLambda BuildImpl() {
        try {
          return SclEmit.Instance.BlockExprBlockForLambda(block.Builder?.Build() ?? block.Value);
        }
        catch ( ArgumentNullException ex ) {
          throw GetMissingMemberException( ex );
        }
      }
    }
    /// <summary>
    /// Backing cache for the Factory property.
    /// </summary>
    private static Factory95 factory;
    /// <summary>
    /// Returned by Serializer.Key.
    /// </summary>
    private const long uniqueKey = 637686964819774486L;
  }


  // BlockExprCaseClause: `{` CaseClauses `}`
  public class SclBlockExprCaseClause : SclBlockExpr
  {
    /// <summary>
    /// Children in source order: opening brace, case clauses, closing brace, which are slots 0, 1
    /// and 2.
    /// </summary>
    public readonly SclPunctuator Lbrace;
    public readonly SclCaseClauses CaseClauses;
    public readonly SclPunctuator Rbrace;
    public const string NodeName = "BlockExprCaseClause";
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclBlockExprCaseClause( SclPunctuator lbrace, SclCaseClauses caseClauses, SclPunctuator rbrace ) :
      this( MemberValidation( lbrace, caseClauses, rbrace ) ? lbrace : default( SclPunctuator ), caseClauses, rbrace, 0 )
    {}

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation( SclPunctuator lbrace, SclCaseClauses caseClauses, SclPunctuator rbrace )
    {
      // Checks members in slot order and reports the first null one, so with lbrace and rbrace
      // both null the exception names "Lbrace".
      var __failedMember = lbrace == null ? "Lbrace" : caseClauses == null ? "CaseClauses" : rbrace == null ? "Rbrace" : null;
      if ( __failedMember != null ) throw new global::System.ArgumentNullException( __failedMember, "SclBlockExprCaseClause must not contain null members." );

      return true;
    }

    /// <summary>
    /// Non-validating assigning constructor, selected by the unused int and called by the
    /// serializer.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclBlockExprCaseClause( SclPunctuator lbrace, SclCaseClauses caseClauses, SclPunctuator rbrace, int __filler ) : base( 0 )
    {
      Lbrace = lbrace;
      CaseClauses = caseClauses;
      Rbrace = rbrace;
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SclBlockExprCaseClause( SclPunctuator lbrace, SclCaseClauses caseClauses, SclPunctuator rbrace, ref global::Zenletia.Common.AST.LocationInfo locationInfo  ) :
      this( ref locationInfo, MemberValidation( lbrace, caseClauses, rbrace ) ? lbrace : default( SclPunctuator ), caseClauses, rbrace )
    {}

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclBlockExprCaseClause( ref global::Zenletia.Common.AST.LocationInfo locationInfo, SclPunctuator lbrace, SclCaseClauses caseClauses, SclPunctuator rbrace ) : base( ref locationInfo, false )
    {
      Lbrace = lbrace;
      CaseClauses = caseClauses;
      Rbrace = rbrace;
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclBlockExprCaseClause( ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError ) {}

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclBlockExprCaseClause( global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text ) : base( text ) {}

    /// <summary>
    /// Error node with a location only; all three children stay null.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SclBlockExprCaseClause( ref global::Zenletia.Common.AST.LocationInfo locationInfo  ) : base( ref locationInfo, true ) {}

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclBlockExprCaseClause( global::Zenletia.Common.AST.PlainAtom node ) : base( node ) {}


    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return SclConstants.BlockExprCaseClause; } }
    /// <summary>
    /// Slot 0 is Lbrace, 1 is CaseClauses and 2 is Rbrace; SlotCount must stay 3 to match.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref global::Zenletia.Common.AST.Slot slot )
    {
      switch ( index )
      {
        case 0: return slot.Fill( Lbrace );
        case 1: return slot.Fill( CaseClauses );
        case 2: return slot.Fill( Rbrace );
        default: throw new global::System.ArgumentException( "Index out of bounds" );
      }
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static global::Zenletia.Common.AST.Factory<SclBlockExprCaseClause, Builder> Factory { get { return factory ?? (factory = new Factory96()); } }

    /// <summary>
    /// Only the case clauses can be replaced; both brace punctuators are reused from this node.
    /// Passing null keeps the current clauses.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SclBlockExprCaseClause Copy(
      SclCaseClauses caseClauses = null
      ,global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null )
    {
      var __copyInstance = SclEmit.Instance.CreateBlockExprCaseClause( Lbrace, caseClauses ?? CaseClauses, Rbrace );
      TrackCopy( __copyInstance, trackerTokenSource ); return __copyInstance;
    }

    /// <summary>
    /// Unlike Copy, runs the replacer over all three children, including the braces.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override global::Zenletia.Common.AST.Compound Replace( global::Zenletia.Common.Tools.ReplacerContext ctx  ) => SclEmit.Instance.CreateBlockExprCaseClause( ctx.Apply( Lbrace ), ctx.Apply( CaseClauses ), ctx.Apply( Rbrace ) );

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory96 : global::Zenletia.Common.AST.Factory<SclBlockExprCaseClause, Builder>
    {
      protected override SclBlockExprCaseClause CreateErrorNode( ref global::Zenletia.Common.AST.LocationInfo location  ) { return new SclBlockExprCaseClause( ref location ); }
      protected override SclBlockExprCaseClause CreateErrorNode( global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text ) { return new SclBlockExprCaseClause( text ); }
      public override Builder CreateBuilder( SclBlockExprCaseClause node ) { return new Builder( node ); }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.ComponentModel.Composition.Export( typeof( global::Zenletia.Common.Serialization.ISerializerDelegate ) )]
    internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SclBlockExprCaseClause>
    {
      public override long Key { get { return uniqueKey; } }
      /// <summary>
      /// Writes the three children in slot order. CreateObject reads them back in the same order
      /// and casts each one, so reordering either side breaks round-tripping.
      /// </summary>
      protected override void WriteChildren( SclBlockExprCaseClause node, global::Zenletia.Common.Serialization.SerializerContext ctx )
      {
        ctx.Write( node.Lbrace );
        ctx.Write( node.CaseClauses );
        ctx.Write( node.Rbrace );
      }

      protected override SclBlockExprCaseClause CreateObject( global::Zenletia.Common.Serialization.SerializerContext ctx  )
        => new SclBlockExprCaseClause( (SclPunctuator) ctx.Read(), (SclCaseClauses) ctx.Read(), (SclPunctuator) ctx.Read(), 0 );
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : global::Zenletia.Common.AST.CompoundBuilder<SclBlockExprCaseClause>
    {
      /// <summary>
      /// Only CaseClauses is seeded from origin, because the builder has no members for the braces.
      /// </summary>
      public Builder( SclBlockExprCaseClause origin = null ) : base( origin )
      {
        if ( origin != null )
        {
          caseClauses.Value = origin.CaseClauses;
        }
      }

      public override int TypeId { get { return SclConstants.BlockExprCaseClause; } }

      global::Zenletia.Common.AST.BaseBuilder.Member<SclCaseClauses> caseClauses;
      public SclCaseClauses CaseClauses
      {
        get { return caseClauses.Value; }
        // Null is rejected at assignment.
        set { caseClauses.SetValue(value ?? throw new ArgumentNullException("value", "CaseClauses value can't be null."), this); }
      }
      public TBuilder GetCaseClausesBuilder<TNode, TBuilder>( global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory ) where TNode : SclCaseClauses where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode> =>
        GetBuilder( factory, ref caseClauses );

      public SclCaseClauses.Builder GetCaseClausesBuilder() =>
        GetCaseClausesBuilder<SclCaseClauses, SclCaseClauses.Builder>( SclCaseClauses.Factory );

      public void SetCaseClausesBuilder<TNode>( global::Zenletia.Common.AST.IAstBuilder<TNode> builder ) where TNode : SclCaseClauses =>
              caseClauses.SetBuilder( builder, this );
      public global::Zenletia.Common.AST.MemberProxy<SclCaseClauses> GetCaseClausesSlot() => CreateMemberProxy<Builder, SclCaseClauses>( this, ( Builder builder ) => ref builder.caseClauses );

      /// <summary>
      /// With an origin, builds by Copy, so the origin's braces are kept and the copy is tracked
      /// with this builder's token. Without an origin, only the clauses and Comments go to SclEmit.
      /// A missing clauses value there throws ArgumentNullException, which is rethrown as a
      /// missing-member exception.
      /// </summary>
      protected override SclBlockExprCaseClause BuildImpl() {
        if ( Origin != null ) return Origin.Copy( caseClauses.Builder?.Build() ?? caseClauses.Value, CopyTrackerToken );
      
        try {
          return SclEmit.Instance.BlockExprCaseClause(caseClauses.Builder?.Build() ?? caseClauses.Value, Comments);
        }
        catch ( ArgumentNullException ex ) {
          throw GetMissingMemberException( ex );
        }
      }
    }
    /// <summary>
    /// Backing cache for the Factory property.
    /// </summary>
    private static Factory96 factory;
    private const long uniqueKey = 637665983508166143L;
  }
}
