/*
 * An immutable syntax-tree node that pairs a string value expression with an operator node. The
 * internal constructors check that both children are non-null and then chain to protected
 * constructors that only assign fields. The other protected constructors build error nodes or
 * nodes from text. GetSlot, SlotCount and the nested Serializer all use the same child order:
 * StringValueExpr first, then Operator. The nested Builder holds editable member values, and
 * BuildImpl turns them back into a node, either by copying the origin node or through TdsEmit.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsTptStringValueExprWithSign : TdsCompound , ITptAst
{
  /// <summary>
  /// Both children are readonly, so the node is changed only by creating a new one through Copy,
  /// Replace or the Builder.
  /// </summary>
  public readonly  TdsTptStringValueExpression StringValueExpr;
  public readonly  TdsOperator Operator;
  public const string NodeName = "TptStringValueExprWithSign";

     /// <summary>
     /// MemberValidation either returns true or throws, so the conditional always passes
     /// stringValueExpr on; putting it in the initializer runs the check before the assigning
     /// constructor executes.
     /// </summary>
     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdsTptStringValueExprWithSign(  TdsTptStringValueExpression stringValueExpr, TdsOperator @operator ):
        this( MemberValidation(  stringValueExpr, @operator ) ? stringValueExpr : null, @operator, 0 )
    {}

     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(  TdsTptStringValueExpression stringValueExpr, TdsOperator @operator )
    {
        // Members are checked in declaration order, so when both are null the exception names
        // StringValueExpr.
        string nullMember = stringValueExpr == null ? "StringValueExpr"
		    : @operator == null ? "Operator"
		    : null;
        if (nullMember != null)
            throw new System.ArgumentNullException(nullMember, "TdsTptStringValueExprWithSign must not contain null members.");
        
        return true;
    }

     /// <summary>
     /// The unused int parameter only sets this overload apart from the validating one; it skips
     /// null checks, which is why the deserializer uses it.
     /// </summary>
     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsTptStringValueExprWithSign(  TdsTptStringValueExpression stringValueExpr, TdsOperator @operator, int __filler ): base(0)
    {
        StringValueExpr = stringValueExpr;
        Operator = @operator;
    }

     /// <summary>
     /// Same validation as the two-argument constructor, but the node also records the given source
     /// location and is marked as not an error.
     /// </summary>
     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdsTptStringValueExprWithSign(  TdsTptStringValueExpression stringValueExpr, TdsOperator @operator, ref Zenletia.Common.AST.LocationInfo locationInfo ):
        this( ref locationInfo, MemberValidation(  stringValueExpr, @operator ) ? stringValueExpr : null, @operator )
    {}

     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsTptStringValueExprWithSign(  ref Zenletia.Common.AST.LocationInfo locationInfo, TdsTptStringValueExpression stringValueExpr, TdsOperator @operator ): base(ref locationInfo, false)
    {
        StringValueExpr = stringValueExpr;
        Operator = @operator;
    }

     /// <summary>
     /// Lets derived types choose the error flag themselves; the child fields stay null.
     /// </summary>
     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsTptStringValueExprWithSign( ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {}

     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdsTptStringValueExprWithSign( Sequence<PlainAtom> text ): base(text)
    {}

     /// <summary>
     /// Passes true as the error flag, so this is an error node with no children; NodeFactory uses
     /// it for location-based error nodes.
     /// </summary>
     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdsTptStringValueExprWithSign( ref Zenletia.Common.AST.LocationInfo locationInfo )
        : base( ref locationInfo, true )
    {}

     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdsTptStringValueExprWithSign( PlainAtom node ): base( node )
    {}




     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdsConstants.TptStringValueExprWithSign; } }

     /// <summary>
     /// Index 0 maps to StringValueExpr and 1 to Operator, matching SlotCount of 2; any other index
     /// throws ArgumentException.
     /// </summary>
     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref Slot slot )
    {
        switch( index )
        {
            case 0: return slot.Fill( StringValueExpr );
            case 1: return slot.Fill( Operator );
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

     /// <summary>
     /// Creates error nodes from a location or from text, and creates Builders seeded from an
     /// existing node.
     /// </summary>
     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsTptStringValueExprWithSign, TdsTptStringValueExprWithSign.Builder>
    {
        protected override TdsTptStringValueExprWithSign CreateErrorNode( ref LocationInfo location )
        {
            return new TdsTptStringValueExprWithSign( ref location );
        }

        protected override TdsTptStringValueExprWithSign CreateErrorNode( Sequence<PlainAtom> text )
        {
            return new TdsTptStringValueExprWithSign( text );
        }

        public override TdsTptStringValueExprWithSign.Builder CreateBuilder( TdsTptStringValueExprWithSign node )
        {
            return new TdsTptStringValueExprWithSign.Builder( node );
        }
    }

     /// <summary>
     /// The NodeFactory is created on first access and cached in the static field below.
     /// </summary>
     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<TdsTptStringValueExprWithSign, TdsTptStringValueExprWithSign.Builder> Factory { get { return factory ?? ( factory = new TdsTptStringValueExprWithSign.NodeFactory() ); } }
    private static TdsTptStringValueExprWithSign.NodeFactory factory;



     /// <summary>
     /// A null argument means "keep the current value", so a copy cannot clear a child; for
     /// example, Copy() with no arguments reuses both existing children.
     /// </summary>
     [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdsTptStringValueExprWithSign Copy( TdsTptStringValueExpression stringValueExpr = null, Operator? @operator = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null )
    {
        // The operator is passed as a value, not as a node: when it is given, TdsEmit creates a
        // fresh operator node from it; otherwise the existing Operator node is reused.
        TdsTptStringValueExprWithSign nodeCopy = TdsEmit.Instance.CreateTptStringValueExprWithSign( stringValueExpr ?? StringValueExpr, ( !@operator.HasValue ? 
			Operator : TdsEmit.Instance.Operator(@operator.Value) ) );
        TrackCopy( nodeCopy, trackerTokenSource );
        return nodeCopy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace( Zenletia.Common.Tools.ReplacerContext ctx )
    {
        // Applies the replacer context to each child in slot order and creates a new node from the
        // results.
        return TdsEmit.Instance.CreateTptStringValueExprWithSign(  ctx.Apply( this.StringValueExpr ),  ctx.Apply( this.Operator ) );
    }
		
    [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdsTptStringValueExprWithSign>
    {
        public override long Key { get { return uniqueKey; } }
        /// <summary>
        /// Returned as this serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723739294577;

        protected override void WriteChildren( TdsTptStringValueExprWithSign node, SerializerContext ctx )
        {
            ctx.Write<TdsTptStringValueExpression>( node.StringValueExpr );
            ctx.Write<TdsOperator>( node.Operator );
        }

        protected override TdsTptStringValueExprWithSign CreateObject( SerializerContext ctx )
        {
            // Reads the children in the order WriteChildren writes them, and uses the filler
            // constructor, so deserialized nodes are not null-checked.
            return new TdsTptStringValueExprWithSign( (TdsTptStringValueExpression)ctx.Read(), (TdsOperator)ctx.Read(), 0 );
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsTptStringValueExprWithSign>
    {
        private Zenletia.Common.AST.BaseBuilder.Member<TdsTptStringValueExpression> stringValueExpr;
        /// <summary>
        /// The builder stores the operator as a plain value, not a node; without an origin it keeps
        /// the type's default value.
        /// </summary>
        private Operator @operator;

        public Builder( TdsTptStringValueExprWithSign origin = null ): base(origin)
        {
            if( origin != null )
            {
                this.stringValueExpr.Value = origin.StringValueExpr;
                // Only the operator's Kind is kept, so building always goes back through a
                // value-to-node conversion.
                this.@operator = origin.Operator.Kind;
            }
        }

        public override int TypeId {get { return TdsConstants.TptStringValueExprWithSign; } }

        public TdsTptStringValueExpression StringValueExpr
        {
            get { return this.stringValueExpr.Value; }
            set
            {
                // Null is rejected here, so it cannot be assigned through the property.
                if( value == null )
                    throw new System.ArgumentNullException("value","StringValueExpr value can't be null.");
                else
                    this.stringValueExpr.SetValue( value, this );
            }
            
        }

        /// <summary>
        /// Returns a child builder for StringValueExpr created through the given factory, tied to
        /// this member slot.
        /// </summary>
        public TBuilder GetStringValueExprBuilder<TNode, TBuilder>( Zenletia.Common.AST.IBuilderFactory<TNode,TBuilder> factory )
            where TNode : TdsTptStringValueExpression
            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return this.GetBuilder( factory, ref this.stringValueExpr );
        }

        public void SetStringValueExprBuilder<TNode>( Zenletia.Common.AST.IAstBuilder<TNode> builder ) where TNode : TdsTptStringValueExpression
        {
            this.stringValueExpr.SetBuilder( builder, this );
        }

        public Zenletia.Common.AST.MemberProxy<TdsTptStringValueExpression> GetStringValueExprSlot()
        {
            // The static lambda returns a ref to the member field, so the proxy reads and writes
            // the builder's own storage and not a copy.
            return CreateMemberProxy(this, static ( builder ) => ref builder.stringValueExpr);
        }

        public Operator Operator
        {
            get { return this.@operator; }
            set
            {
                this.@operator = value;
                // The operator is not a Member wrapper, so the builder has to be marked modified
                // by hand.
                SetModified();
            }
        }

        protected override TdsTptStringValueExprWithSign BuildImpl()
        {
            if( this.Origin != null )
                return this.Origin.Copy( this.stringValueExpr.GetValue(), (Operator?)this.@operator, this.CopyTrackerToken );
            else
            {
                try
                {
                    return TdsEmit.Instance.TptStringValueExprWithSign(  this.stringValueExpr.GetValue(), this.@operator, Comments );
                }
                catch( System.ArgumentNullException e )
                {
                    // Null children reported by TdsEmit are rethrown as the base builder's
                    // missing-member exception.
                    throw GetMissingMemberException( e );
                }
            }
        }
    }
  }
}
