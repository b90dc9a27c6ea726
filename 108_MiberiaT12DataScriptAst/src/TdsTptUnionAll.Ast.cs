/*
 * An immutable syntax-tree node made of two keyword children, Union and All, followed by an apply
 * query spec. The internal constructors reject any null child before chaining to protected
 * constructors that assign the three fields. Other protected constructors produce error nodes from
 * a location or from text. GetSlot, SlotCount, Replace and the nested Serializer all handle the
 * children in the same order: Union, All, Applyqueryspec. The nested Builder exposes only
 * Applyqueryspec as editable; BuildImpl copies the origin node or asks TdsEmit to create a new
 * node.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsTptUnionAll : TdsExpr , ITptAst
{
  /// <summary>
  /// All three children are readonly; Copy, Replace and the Builder produce new nodes instead of
  /// changing this one.
  /// </summary>
  public readonly  TdsKeyword Union;
  public readonly  TdsKeyword All;
  public readonly  TdsTptApplyQuerySpec Applyqueryspec;
  public const string NodeName = "TptUnionAll";

     /// <summary>
     /// MemberValidation returns true or throws, so union is always passed through; putting it in
     /// the initializer makes the check run first.
     /// </summary>
     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdsTptUnionAll(  TdsKeyword union, TdsKeyword all, TdsTptApplyQuerySpec applyqueryspec ):
        this( MemberValidation(  union, all, applyqueryspec ) ? union : null, all, applyqueryspec, 0 )
    {}

     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(  TdsKeyword union, TdsKeyword all, TdsTptApplyQuerySpec applyqueryspec )
    {
        // Members are checked in declaration order, so with several null children the exception
        // names the first one, Union.
        string nullMember = union == null ? "Union"
		    : all == null ? "All"
		    : applyqueryspec == null ? "Applyqueryspec"
		    : null;
        if (nullMember != null)
            throw new System.ArgumentNullException(nullMember, "TdsTptUnionAll must not contain null members.");
        
        return true;
    }

     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsTptUnionAll(  TdsKeyword union, TdsKeyword all, TdsTptApplyQuerySpec applyqueryspec, int __filler ): base(0)
    {
        Union = union;
        All = all;
        Applyqueryspec = applyqueryspec;
    }

     /// <summary>
     /// Validates like the three-argument constructor, then records the source location with the
     /// error flag set to false.
     /// </summary>
     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdsTptUnionAll(  TdsKeyword union, TdsKeyword all, TdsTptApplyQuerySpec applyqueryspec, ref Zenletia.Common.AST.LocationInfo locationInfo ):
        this( ref locationInfo, MemberValidation(  union, all, applyqueryspec ) ? union : null, all, applyqueryspec )
    {}

     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsTptUnionAll(  ref Zenletia.Common.AST.LocationInfo locationInfo, TdsKeyword union, TdsKeyword all, TdsTptApplyQuerySpec applyqueryspec ): base(ref locationInfo, false)
    {
        Union = union;
        All = all;
        Applyqueryspec = applyqueryspec;
    }

     /// <summary>
     /// Derived types choose the error flag; the three children stay null.
     /// </summary>
     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsTptUnionAll( ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {}

     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdsTptUnionAll( Sequence<PlainAtom> text ): base(text)
    {}

     /// <summary>
     /// The error flag is true and no children are assigned; NodeFactory uses this constructor for
     /// error nodes created from a location.
     /// </summary>
     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdsTptUnionAll( ref Zenletia.Common.AST.LocationInfo locationInfo )
        : base( ref locationInfo, true )
    {}

     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsTptUnionAll( PlainAtom node ): base( node )
    {}




     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.TptUnionAll; } }

     /// <summary>
     /// Slots 0, 1 and 2 map to Union, All and Applyqueryspec, matching SlotCount of 3; any other
     /// index throws ArgumentException.
     /// </summary>
     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref Slot slot )
    {
        switch( index )
        {
            case 0: return slot.Fill( Union );
            case 1: return slot.Fill( All );
            case 2: return slot.Fill( Applyqueryspec );
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

     /// <summary>
     /// Supplies error nodes from a location or from text, and Builders seeded from a given node.
     /// </summary>
     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsTptUnionAll, TdsTptUnionAll.Builder>
    {
        protected override TdsTptUnionAll CreateErrorNode( ref LocationInfo location )
        {
            return new TdsTptUnionAll( ref location );
        }

        protected override TdsTptUnionAll CreateErrorNode( Sequence<PlainAtom> text )
        {
            return new TdsTptUnionAll( text );
        }

        public override TdsTptUnionAll.Builder CreateBuilder( TdsTptUnionAll node )
        {
            return new TdsTptUnionAll.Builder( node );
        }
    }

     /// <summary>
     /// The NodeFactory is created on first use and then reused from the static field below.
     /// </summary>
     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<TdsTptUnionAll, TdsTptUnionAll.Builder> Factory { get { return factory ?? ( factory = new TdsTptUnionAll.NodeFactory() ); } }
    private static TdsTptUnionAll.NodeFactory factory;



     /// <summary>
     /// Only Applyqueryspec can be replaced; Union and All are always carried over unchanged.
     /// Passing null keeps the current query spec.
     /// </summary>
     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdsTptUnionAll Copy( TdsTptApplyQuerySpec applyqueryspec = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null )
    {
        TdsTptUnionAll nodeCopy = TdsEmit.Instance.CreateTptUnionAll( Union, All, applyqueryspec ?? Applyqueryspec );
        TrackCopy( nodeCopy, trackerTokenSource );
        return nodeCopy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace( Zenletia.Common.Tools.ReplacerContext ctx )
    {
        // Each child, including both keywords, goes through the replacer context before a new node
        // is created.
        return TdsEmit.Instance.CreateTptUnionAll(  ctx.Apply( this.Union ),  ctx.Apply( this.All ),  ctx.Apply( this.Applyqueryspec ) );
    }
		
    [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdsTptUnionAll>
    {
        public override long Key { get { return uniqueKey; } }
        /// <summary>
        /// Returned as this serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723739296688;

        protected override void WriteChildren( TdsTptUnionAll node, SerializerContext ctx )
        {
            ctx.Write<TdsKeyword>( node.Union );
            ctx.Write<TdsKeyword>( node.All );
            ctx.Write<TdsTptApplyQuerySpec>( node.Applyqueryspec );
        }

        protected override TdsTptUnionAll CreateObject( SerializerContext ctx )
        {
            // Reads the children in the order WriteChildren writes them, through the constructor
            // that skips null validation.
            return new TdsTptUnionAll( (TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), (TdsTptApplyQuerySpec)ctx.Read(), 0 );
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsTptUnionAll>
    {
        /// <summary>
        /// The builder tracks only the query spec; the keyword children have no builder member.
        /// </summary>
        private Zenletia.Common.AST.BaseBuilder.Member<TdsTptApplyQuerySpec> applyqueryspec;

        public Builder( TdsTptUnionAll origin = null ): base(origin)
        {
            // With no origin, the member is left unset until a value or a child builder is
            // supplied.
            if( origin != null )
            {
                this.applyqueryspec.Value = origin.Applyqueryspec;
            }
        }

        public override int TypeId {get { return TdsConstants.TptUnionAll; } }

        public TdsTptApplyQuerySpec Applyqueryspec
        {
            get { return this.applyqueryspec.Value; }
            set
            {
                // Null is rejected here, so the member cannot be assigned null through the
                // property.
                if( value == null )
                    throw new System.ArgumentNullException("value","Applyqueryspec value can't be null.");
                else
                    this.applyqueryspec.SetValue( value, this );
            }
            
        }

        /// <summary>
        /// Returns a child builder for the query spec created by the given factory, bound to this
        /// member slot.
        /// </summary>
        public TBuilder GetApplyqueryspecBuilder<TNode, TBuilder>( Zenletia.Common.AST.IBuilderFactory<TNode,TBuilder> factory )
            where TNode : TdsTptApplyQuerySpec
            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return this.GetBuilder( factory, ref this.applyqueryspec );
        }

        /// <summary>
        /// A shortcut that uses TdsTptApplyQuerySpec's own Factory and Builder types.
        /// </summary>
        public TdsTptApplyQuerySpec.Builder GetApplyqueryspecBuilder()
        {
            return GetApplyqueryspecBuilder<TdsTptApplyQuerySpec, TdsTptApplyQuerySpec.Builder>( TdsTptApplyQuerySpec.Factory );
        }

        public void SetApplyqueryspecBuilder<TNode>( Zenletia.Common.AST.IAstBuilder<TNode> builder ) where TNode : TdsTptApplyQuerySpec
        {
            this.applyqueryspec.SetBuilder( builder, this );
        }

        public Zenletia.Common.AST.MemberProxy<TdsTptApplyQuerySpec> GetApplyqueryspecSlot()
        {
            // The static lambda returns a ref to the member field, so the proxy works on the
            // builder's own storage.
            return CreateMemberProxy(this, static ( builder ) => ref builder.applyqueryspec);
        }

        protected override TdsTptUnionAll BuildImpl()
        {
            if( this.Origin != null )
                return this.Origin.Copy( this.applyqueryspec.GetValue(), this.CopyTrackerToken );
            else
            {
                try
                {
                    // Only the query spec and the comments are passed here, so no keyword nodes
                    // come from the builder.
                    return TdsEmit.Instance.TptUnionAll(  this.applyqueryspec.GetValue(), Comments );
                }
                catch( System.ArgumentNullException e )
                {
                    // A null child reported by TdsEmit is rethrown as the base builder's
                    // missing-member exception.
                    throw GetMissingMemberException( e );
                }
            }
        }
    }
  }
}
