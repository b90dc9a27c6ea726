/*
 * Models an Oracle privilege of the form DROP ANY CUBE, with an optional DIMENSION keyword, as an
 * immutable syntax tree node that implements ISqlGrant. The internal constructors check that the
 * three required keywords are non-null and then chain to protected constructors that only assign
 * fields. The serializer reaches the non-validating constructor directly. GetSlot, WriteChildren
 * and CreateObject all use the child order Drop, Any, Cube, Dimension. Copy, Replace and
 * Builder.BuildImpl each produce a new node through OraEmit.Instance and never change this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public class OraDropCubeGrant : OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Drop;
		public readonly SqlKeyword Any;
		public readonly SqlKeyword Cube;
		/// <summary>
		/// Optional trailing keyword. Unlike the other three members, MemberValidation does not
		/// check it, so it may be empty.
		/// </summary>
		public readonly Option<OraKeyword> Dimension;

		/// <summary>
		/// The AST node name.
		/// </summary>
		public const string NodeName = "DropCubeGrant";

		/// <summary>
		/// Cached instance behind the Factory property; it stays null until the property is first
		/// read.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned as the serializer Key, which ties serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 639276723779513630L;

		/// <summary>
		/// Normal constructor. Creates a DropCubeGrant.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDropCubeGrant ( SqlKeyword drop, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension)
			: this(MemberValidation(drop, any, cube) ? drop : null, any, cube, dimension, 0)
		{ }

		/// <summary>
		/// Validates the members before creating a valid DropCubeGrant.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation (SqlKeyword drop, SqlKeyword any, SqlKeyword cube)
		{ 
			// Checks the members in declaration order and names only the first null one, so with
			// both drop and cube null the exception names "Drop".
			string nullMember = drop == null ? "Drop" : any == null ? "Any" : cube == null ? "Cube" : null;
			if (nullMember != null) {
				throw new ArgumentNullException(nullMember, "OraDropCubeGrant must not contain null members.");
			}
			// Returning true lets the call sit inside the ternary of a constructor initializer,
			// where statements are not allowed. Validation therefore runs before the chained
			// constructor, and the ": null" branch is never taken because a failure throws
			// instead.
			return true;
		}

		/// <summary>
		/// Normal constructor. Creates a DropCubeGrant but does *not* validate the members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropCubeGrant (SqlKeyword drop, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension, int __filler)
			: base(0)
		{ 
			// The __filler argument only gives this overload a signature distinct from the
			// validating one and is otherwise ignored. No null check happens here, so callers such
			// as the serializer must supply valid members.
			Drop = drop;
			Any = any;
			Cube = cube;
			Dimension = dimension;
		}


		/// <summary>
		/// Intialized an instance of DropCubeGrant with node members and location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDropCubeGrant (SqlKeyword drop, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(drop, any, cube) ? drop : null, any, cube, dimension)
		{ }


		/// <summary>
		/// Sets the node location and members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropCubeGrant (ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, SqlKeyword cube, Option<OraKeyword> dimension)
			: base(ref locationInfo, false)
		{
			Drop = drop;
			Any = any;
			Cube = cube;
			Dimension = dimension;
		}


		/// <summary>
		/// The Ast protected constructor for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropCubeGrant (ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }


		/// <summary>
		/// The Ast internal constructor for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraDropCubeGrant( Sequence<PlainAtom> text ) : base(text) {}


		/// <summary>
		/// Creates an Ast error node.
		/// </summary>
		[ExcludeFromCodeCoverage]		
		protected internal OraDropCubeGrant( ref LocationInfo locationInfo ) : base( ref locationInfo, true ) {}


		/// <summary>
		/// Called by the serializer after creating an Ast.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropCubeGrant(PlainAtom node):base(node){}


		/// <summary>
		/// The unique NodeType assigned to this ast.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { 
			get { return OraConstants.DropCubeGrant; } 
		}
				

		/// <summary>
		/// Gets a child node by index.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Indices 0 to 3 must agree with SlotCount and with the serializer's write order.
			switch( index ) {
				case 0: return slot.Fill( Drop );
				case 1: return slot.Fill( Any );
				case 2: return slot.Fill( Cube );
				// The optional member fills the slot through Option's own Fill rather than through
				// slot.Fill.
				case 3: return Dimension.Fill( ref slot );
			}
			throw new ArgumentException( "Index out of bounds" );
		} 


		/// <summary>
		/// The number of children in this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{ 
			get { return 4 ; }
		}
		
		
		[ExcludeFromCodeCoverage]
		public static Factory<OraDropCubeGrant, OraDropCubeGrant.Builder> Factory { 
			// Creates the NodeFactory on first access and reuses it afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		
		[ExcludeFromCodeCoverage]	
		public OraDropCubeGrant Copy (System.Nullable<Boolean> dimension = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null dimension keeps the current Dimension, true replaces it with the DIMENSION
			// keyword, and false replaces it with an empty option. For example, Copy(false) on
			// DROP ANY CUBE DIMENSION yields a node without DIMENSION.
			OraDropCubeGrant result = OraEmit.Instance.CreateDropCubeGrant(Drop, Any, Cube, dimension.HasValue ? (dimension.Value ? (Option<OraKeyword>)(OraKeyword)Keyword.Dimension : (Option<OraKeyword>)Option.Empty) : Dimension);
			// Records the new node as a copy of this one using the given token source, which may
			// be null.
			TrackCopy( result, trackerTokenSource );
			return result;
		}
		
			
			
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the replacer before a fresh node is built, so this node
			// itself is left unchanged.
			return OraEmit.Instance.CreateDropCubeGrant(ctx.Apply(Drop), ctx.Apply(Any), ctx.Apply(Cube), ctx.Apply(Dimension));
		}
		
		
		///	<summary>
		/// The Ast factory class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraDropCubeGrant, OraDropCubeGrant.Builder>
		{
		    protected override OraDropCubeGrant CreateErrorNode(ref LocationInfo location) {
				return new OraDropCubeGrant(ref location);
			}
			
		    protected override OraDropCubeGrant CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraDropCubeGrant(text) ;
			}
			
		    public override OraDropCubeGrant.Builder CreateBuilder(OraDropCubeGrant node) {
				return new OraDropCubeGrant.Builder( node );
		    } 
		}
		
		
		[ExcludeFromCodeCoverage]	
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDropCubeGrant> {
		  public override long Key {
			get { return uniqueKey; }
		  }
		  
		  /// <summary>
		  /// The write order fixes the read order that CreateObject expects. The optional Dimension
		  /// serializes itself, so an empty value is written as well.
		  /// </summary>
		  protected override void WriteChildren(OraDropCubeGrant node, SerializerContext ctx) {
		    ctx.Write(node.Drop);
			ctx.Write(node.Any);
			ctx.Write(node.Cube);
			node.Dimension.Serialize(ctx);
		  }
		   
		  protected override OraDropCubeGrant CreateObject(SerializerContext ctx) {
			// Arguments are evaluated left to right, so the three Read calls return Drop, Any and
			// Cube in write order. The trailing 0 selects the non-validating constructor.
			return new OraDropCubeGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<OraKeyword>.Read(ctx), 0);
		  }
		}
		
		
		[ExcludeFromCodeCoverage]	
		public class Builder : CompoundBuilder<OraDropCubeGrant> {
			/// <summary>
			/// Null means no override, so a copy built from an origin keeps the origin's Dimension.
			/// </summary>
			System.Nullable<Boolean> dimension;
			
		  public Builder(OraDropCubeGrant origin=null) : base(origin) {
		    if ( origin != null ) {
                	// Stores true only when the origin has a Dimension. An origin without one
                	// leaves the field null rather than false.
                	if (origin.Dimension.HasValue) dimension = origin.Dimension.HasValue;
		    }
		  }
		  public override int TypeId { get { return OraConstants.DropCubeGrant;} }
          
          		
			public System.Nullable<Boolean> Dimension { 
				get { return dimension; } 
				// Marks the builder as modified on every assignment, including an assignment of
				// null.
				set { dimension = value; SetModified(); }
			}
			
		  protected override OraDropCubeGrant BuildImpl() {
			if ( Origin != null ) {
				// With an origin, building is a copy that applies only the Dimension override.
				return Origin.Copy(dimension, CopyTrackerToken);
			}
			try {
				return OraEmit.Instance.DropCubeGrant(dimension, Comments);
			} catch ( ArgumentNullException ane ) {
			    // A null required member reported by OraEmit is turned into the builder's
			    // missing-member exception.
			    throw GetMissingMemberException( ane );
			}
		  }
		}
	}
}
