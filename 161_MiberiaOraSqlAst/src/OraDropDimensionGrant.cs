using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Node for a grant that drops any dimension. All three keywords are required.
	/// </summary>
	public class OraDropDimensionGrant : OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Drop;
		public readonly SqlKeyword Any;
		public readonly OraKeyword Dimension;

		/// <summary>
		/// The AST node name.
		/// </summary>
		public const string NodeName = "DropDimensionGrant";

		private static NodeFactory factory;

		/// <summary>
		/// Identifies this node type in serialized data, so changing it stops earlier serialized
		/// trees from being read back as this node.
		/// </summary>
		private const long uniqueKey = 639276723779519444L;

		/// <summary>
		/// Normal constructor. Creates a DropDimensionGrant.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDropDimensionGrant ( SqlKeyword drop, SqlKeyword any, OraKeyword dimension)
			: this(MemberValidation(drop, any, dimension) ? drop : null, any, dimension, 0)
		{ }

		/// <summary>
		/// Validates the members before creating a valid DropDimensionGrant.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation (SqlKeyword drop, SqlKeyword any, OraKeyword dimension)
		{ 
			// Names only the first null member, checked in declaration order.
			string nullMember = drop == null ? "Drop" : any == null ? "Any" : dimension == null ? "Dimension" : null;
			if (nullMember != null) {
				throw new ArgumentNullException(nullMember, "OraDropDimensionGrant must not contain null members.");
			}
			// The bool result exists only so validation can run inside the constructor initializer
			// before the chained call.
			return true;
		}

		/// <summary>
		/// Normal constructor. Creates a DropDimensionGrant but does *not* validate the members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropDimensionGrant (SqlKeyword drop, SqlKeyword any, OraKeyword dimension, int __filler)
			: base(0)
		{ 
			// No validation here: deserialization uses this path directly, and the public
			// constructor validates first.
			Drop = drop;
			Any = any;
			Dimension = dimension;
		}


		/// <summary>
		/// Intialized an instance of DropDimensionGrant with node members and location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDropDimensionGrant (SqlKeyword drop, SqlKeyword any, OraKeyword dimension, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(drop, any, dimension) ? drop : null, any, dimension)
		{ }


		/// <summary>
		/// Sets the node location and members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropDimensionGrant (ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, OraKeyword dimension)
			: base(ref locationInfo, false)
		{
			Drop = drop;
			Any = any;
			Dimension = dimension;
		}


		/// <summary>
		/// The Ast protected constructor for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropDimensionGrant (ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }


		/// <summary>
		/// The Ast internal constructor for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraDropDimensionGrant( Sequence<PlainAtom> text ) : base(text) {}


		/// <summary>
		/// Creates an Ast error node.
		/// </summary>
		[ExcludeFromCodeCoverage]		
		protected internal OraDropDimensionGrant( ref LocationInfo locationInfo ) : base( ref locationInfo, true ) {}


		/// <summary>
		/// Called by the serializer after creating an Ast.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropDimensionGrant(PlainAtom node):base(node){}


		/// <summary>
		/// The unique NodeType assigned to this ast.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { 
			// Must match the Builder's TypeId.
			get { return OraConstants.DropDimensionGrant; } 
		}
				

		/// <summary>
		/// Gets a child node by index.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Slot order matches the keyword order, and SlotCount and the serializer depend on the
			// same order.
			switch( index ) {
				case 0: return slot.Fill( Drop );
				case 1: return slot.Fill( Any );
				case 2: return slot.Fill( Dimension );
			}
			throw new ArgumentException( "Index out of bounds" );
		} 


		/// <summary>
		/// The number of children in this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{ 
			// Three slots, one per keyword. This must stay in step with GetSlot.
			get { return 3 ; }
		}
		
		
		[ExcludeFromCodeCoverage]
		public static Factory<OraDropDimensionGrant, OraDropDimensionGrant.Builder> Factory { 
			// Lazily created. Concurrent first calls may each create a factory.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		
		[ExcludeFromCodeCoverage]	
		public OraDropDimensionGrant Copy (ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Reuses the same keyword instances; nothing is optional to vary.
			OraDropDimensionGrant result = OraEmit.Instance.CreateDropDimensionGrant(Drop, Any, Dimension);
			TrackCopy( result, trackerTokenSource );
			return result;
		}
		
			
			
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child goes through the replacer before OraEmit rebuilds the node.
			return OraEmit.Instance.CreateDropDimensionGrant(ctx.Apply(Drop), ctx.Apply(Any), ctx.Apply(Dimension));
		}
		
		
		///	<summary>
		/// The Ast factory class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraDropDimensionGrant, OraDropDimensionGrant.Builder>
		{
		    protected override OraDropDimensionGrant CreateErrorNode(ref LocationInfo location) {
				return new OraDropDimensionGrant(ref location);
			}
			
		    protected override OraDropDimensionGrant CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraDropDimensionGrant(text) ;
			}
			
		    public override OraDropDimensionGrant.Builder CreateBuilder(OraDropDimensionGrant node) {
				return new OraDropDimensionGrant.Builder( node );
		    } 
		}
		
		
		[ExcludeFromCodeCoverage]	
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDropDimensionGrant> {
		  public override long Key {
			get { return uniqueKey; }
		  }
		  
		  /// <summary>
		  /// Keep this order identical to the reads in CreateObject.
		  /// </summary>
		  protected override void WriteChildren(OraDropDimensionGrant node, SerializerContext ctx) {
		    ctx.Write(node.Drop);
			ctx.Write(node.Any);
			ctx.Write(node.Dimension);
		  }
		   
		  protected override OraDropDimensionGrant CreateObject(SerializerContext ctx) {
			// Left-to-right argument evaluation ties each Read to its written member. This
			// constructor skips the null check.
			return new OraDropDimensionGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
		  }
		}
		
		
		[ExcludeFromCodeCoverage]	
		public class Builder : CompoundBuilder<OraDropDimensionGrant> {
		  public Builder(OraDropDimensionGrant origin=null) : base(origin) {
		  }
		  public override int TypeId { get { return OraConstants.DropDimensionGrant;} }
          
		  /// <summary>
		  /// With an origin the result is a plain tracked copy; otherwise OraEmit supplies the
		  /// fixed keywords together with the comments.
		  /// </summary>
		  protected override OraDropDimensionGrant BuildImpl() {
			if ( Origin != null ) {
				return Origin.Copy(CopyTrackerToken);
			}
			try {
				return OraEmit.Instance.DropDimensionGrant(Comments);
			} catch ( ArgumentNullException ane ) {
			    throw GetMissingMemberException( ane );
			}
		  }
		}
	}
}
