/*
 * Represents the DROP PUBLIC DATABASE LINK privilege as an immutable syntax tree node that
 * implements ISqlGrant, with four required keyword children. The internal constructors run
 * MemberValidation before chaining to protected constructors that only store the members. The
 * nested Serializer rebuilds nodes through the unvalidated overload. GetSlot, WriteChildren and
 * CreateObject share the child order Drop, Public, Database, Link. Copy, Replace and the Builder
 * obtain new nodes from OraEmit.Instance and never change an existing one.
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
	public class OraDropDatabaseLinkGrant : OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Drop;
		public readonly SqlKeyword Public;
		public readonly SqlKeyword Database;
		/// <summary>
		/// Typed as OraKeyword, while the other three members are SqlKeyword. Copy, Replace,
		/// GetSlot and the serializer all keep it in the last position.
		/// </summary>
		public readonly OraKeyword Link;

		/// <summary>
		/// The AST node name.
		/// </summary>
		public const string NodeName = "DropDatabaseLinkGrant";

		/// <summary>
		/// Backing field for the lazily created Factory.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Exposed as Serializer.Key to associate serialized data with this type.
		/// </summary>
		private const long uniqueKey = 639276723779516590L;

		/// <summary>
		/// Normal constructor. Creates a DropDatabaseLinkGrant.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDropDatabaseLinkGrant ( SqlKeyword drop, SqlKeyword @public, SqlKeyword database, OraKeyword link)
			: this(MemberValidation(drop, @public, database, link) ? drop : null, @public, database, link, 0)
		{ }

		/// <summary>
		/// Validates the members before creating a valid DropDatabaseLinkGrant.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation (SqlKeyword drop, SqlKeyword @public, SqlKeyword database, OraKeyword link)
		{ 
			// All four members are required here. The first null in the order Drop, Public,
			// Database, Link is named, so with both Public and Link null the exception reports
			// "Public".
			string nullMember = drop == null ? "Drop" : @public == null ? "Public" : database == null ? "Database" : link == null ? "Link" : null;
			if (nullMember != null) {
				throw new ArgumentNullException(nullMember, "OraDropDatabaseLinkGrant must not contain null members.");
			}
			// The constant true lets the check run inside the constructor initializer before
			// chaining. The null branch of the caller's ternary is unreachable.
			return true;
		}

		/// <summary>
		/// Normal constructor. Creates a DropDatabaseLinkGrant but does *not* validate the members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropDatabaseLinkGrant (SqlKeyword drop, SqlKeyword @public, SqlKeyword database, OraKeyword link, int __filler)
			: base(0)
		{ 
			// No validation happens here. The __filler argument only distinguishes this overload,
			// which the serializer uses to restore stored members as they are.
			Drop = drop;
			Public = @public;
			Database = database;
			Link = link;
		}


		/// <summary>
		/// Intialized an instance of DropDatabaseLinkGrant with node members and location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDropDatabaseLinkGrant (SqlKeyword drop, SqlKeyword @public, SqlKeyword database, OraKeyword link, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(drop, @public, database, link) ? drop : null, @public, database, link)
		{ }


		/// <summary>
		/// Sets the node location and members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropDatabaseLinkGrant (ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword @public, SqlKeyword database, OraKeyword link)
			: base(ref locationInfo, false)
		{
			// Also unvalidated, because the internal location-taking constructor validates before
			// reaching here. The false argument marks the node as not an error node.
			Drop = drop;
			Public = @public;
			Database = database;
			Link = link;
		}


		/// <summary>
		/// The Ast protected constructor for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropDatabaseLinkGrant (ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }


		/// <summary>
		/// The Ast internal constructor for error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraDropDatabaseLinkGrant( Sequence<PlainAtom> text ) : base(text) {}


		/// <summary>
		/// Creates an Ast error node.
		/// </summary>
		[ExcludeFromCodeCoverage]		
		protected internal OraDropDatabaseLinkGrant( ref LocationInfo locationInfo ) : base( ref locationInfo, true ) {}


		/// <summary>
		/// Called by the serializer after creating an Ast.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropDatabaseLinkGrant(PlainAtom node):base(node){}


		/// <summary>
		/// The unique NodeType assigned to this ast.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { 
			get { return OraConstants.DropDatabaseLinkGrant; } 
		}
				

		/// <summary>
		/// Gets a child node by index.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// The index must be 0 to 3 to match SlotCount; any other value throws
			// ArgumentException.
			switch( index ) {
				case 0: return slot.Fill( Drop );
				case 1: return slot.Fill( Public );
				case 2: return slot.Fill( Database );
				case 3: return slot.Fill( Link );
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
		public static Factory<OraDropDatabaseLinkGrant, OraDropDatabaseLinkGrant.Builder> Factory { 
			// Created on first read and then cached in the factory field.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		
		[ExcludeFromCodeCoverage]	
		public OraDropDatabaseLinkGrant Copy (ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// No member can be overridden, so a copy always passes the same four members to
			// OraEmit.
			OraDropDatabaseLinkGrant result = OraEmit.Instance.CreateDropDatabaseLinkGrant(Drop, Public, Database, Link);
			TrackCopy( result, trackerTokenSource );
			return result;
		}
		
			
			
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacement result for every child feeds a new node, and this instance stays as
			// it was.
			return OraEmit.Instance.CreateDropDatabaseLinkGrant(ctx.Apply(Drop), ctx.Apply(Public), ctx.Apply(Database), ctx.Apply(Link));
		}
		
		
		///	<summary>
		/// The Ast factory class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraDropDatabaseLinkGrant, OraDropDatabaseLinkGrant.Builder>
		{
		    /// <summary>
		    /// Error nodes built here come from the location-only or text constructors, which leave
		    /// all four members null.
		    /// </summary>
		    protected override OraDropDatabaseLinkGrant CreateErrorNode(ref LocationInfo location) {
				return new OraDropDatabaseLinkGrant(ref location);
			}
			
		    protected override OraDropDatabaseLinkGrant CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraDropDatabaseLinkGrant(text) ;
			}
			
		    public override OraDropDatabaseLinkGrant.Builder CreateBuilder(OraDropDatabaseLinkGrant node) {
				return new OraDropDatabaseLinkGrant.Builder( node );
		    } 
		}
		
		
		/// <summary>
		/// The Export attribute lets a Managed Extensibility Framework container discover this
		/// serializer as an ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]	
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDropDatabaseLinkGrant> {
		  public override long Key {
			get { return uniqueKey; }
		  }
		  
		  protected override void WriteChildren(OraDropDatabaseLinkGrant node, SerializerContext ctx) {
		    ctx.Write(node.Drop);
			ctx.Write(node.Public);
			ctx.Write(node.Database);
			// CreateObject reads the four members back in exactly this order.
			ctx.Write(node.Link);
		  }
		   
		  protected override OraDropDatabaseLinkGrant CreateObject(SerializerContext ctx) {
			// Reads are evaluated left to right. The casts throw InvalidCastException if the
			// stored sequence does not match the write order.
			return new OraDropDatabaseLinkGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
		  }
		}
		
		
		[ExcludeFromCodeCoverage]	
		public class Builder : CompoundBuilder<OraDropDatabaseLinkGrant> {
		  public Builder(OraDropDatabaseLinkGrant origin=null) : base(origin) {
		  }
		  public override int TypeId { get { return OraConstants.DropDatabaseLinkGrant;} }
          
		  protected override OraDropDatabaseLinkGrant BuildImpl() {
			if ( Origin != null ) {
				// The builder has no settable members, so building from an origin is a plain
				// tracked copy.
				return Origin.Copy(CopyTrackerToken);
			}
			try {
				// Without an origin, only the comments are passed to OraEmit. An
				// ArgumentNullException from that call becomes a missing-member exception below.
				return OraEmit.Instance.DropDatabaseLinkGrant(Comments);
			} catch ( ArgumentNullException ane ) {
			    throw GetMissingMemberException( ane );
			}
		  }
		}
	}
}
