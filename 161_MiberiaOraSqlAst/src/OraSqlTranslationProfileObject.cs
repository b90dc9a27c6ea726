/*
 * Models the three-keyword object type SQL TRANSLATION PROFILE as an immutable syntax-tree node
 * that can be used where a privileged object type is expected. Internal constructors require all
 * three keywords to be non-null, then chain to protected constructors that only assign them; the
 * serializer also calls those protected constructors directly. GetSlot, the serializer and Replace
 * all visit the keywords in the order Sql, Translation, Profile. The Builder has no editable
 * members, so it either copies an origin node or asks OraEmit.Instance for a new one.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using ICompound = Zenletia.Common.AST.ICompound;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Nil = Zenletia.Common.Nil;

namespace Miberia.Ora.Sql.Ast
{
	public class OraSqlTranslationProfileObject: OraCompound, ISqlPrivilegedObjectType
	{
		public readonly SqlKeyword Sql;
	
		public readonly SqlKeyword Translation;
	
		public readonly SqlKeyword Profile;
	

		public const string NodeName = "SqlTranslationProfileObject";

		
		/// <summary>
		/// MemberValidation throws or returns true, so sql always passes through. The call only
		/// makes the check run before chaining, and the 0 selects the unchecked overload.
		/// </summary>
		internal OraSqlTranslationProfileObject( SqlKeyword sql, SqlKeyword translation, SqlKeyword profile )
			: this( MemberValidation( sql, translation, profile )
				? sql
				: default ,
				translation,
				profile,
			 0 )
		{}

		/// <summary>
		/// Checks Sql, then Translation, then Profile, and names only the first null one; with
		/// translation and profile both null, the message names Translation.
		/// </summary>
		private static bool MemberValidation(  SqlKeyword sql, SqlKeyword translation, SqlKeyword profile )
		{
			string message = (
				sql == null ? "Sql" :
				translation == null ? "Translation" :
				profile == null ? "Profile" :
				null );
			if( message != null )
				throw new ArgumentNullException( message, "OraSqlTranslationProfileObject must not contain null members." );
			
			return true;
		}

		/// <summary>
		/// Assigns without checks; reached after validation or from the serializer's CreateObject.
		/// </summary>
		protected OraSqlTranslationProfileObject( SqlKeyword sql, SqlKeyword translation, SqlKeyword profile, int __filler )
			: base(  0 )
		{
		
			this.Sql = sql;
			this.Translation = translation;
			this.Profile = profile;
		}

		/// <summary>
		/// Runs the same null check and keeps the caller's source location.
		/// </summary>
		internal OraSqlTranslationProfileObject( SqlKeyword sql, SqlKeyword translation, SqlKeyword profile, ref LocationInfo locationInfo )
			: this( ref locationInfo,
				MemberValidation( sql, translation, profile )
				? sql
				: default ,
				translation,
				profile )
		{}

		protected OraSqlTranslationProfileObject( ref LocationInfo locationInfo, SqlKeyword sql, SqlKeyword translation, SqlKeyword profile )
			: base( ref locationInfo, false  )
		{
		
			this.Sql = sql;
			this.Translation = translation;
			this.Profile = profile;
		}

		/// <summary>
		/// Error-node constructor: none of the three keywords is assigned, so all stay null.
		/// </summary>
		protected OraSqlTranslationProfileObject( ref LocationInfo locationInfo, bool isError )
			: base( ref locationInfo, isError )
		{  }

		// For parser error-management only.
		// Keep it visible only inside the Ast assembly!
		protected internal OraSqlTranslationProfileObject( Sequence<PlainAtom> text ) : base( text ) { }
		protected internal OraSqlTranslationProfileObject( ref LocationInfo locationInfo ) : base( ref locationInfo, true ) { }

		protected OraSqlTranslationProfileObject( PlainAtom node ) : base( node ) { }

		protected override int AstType { get { return OraConstants.SqlTranslationProfileObject; } }

		/// <summary>
		/// Indices must agree with SlotCount and with the serializer's order; any index outside 0
		/// to 2 throws.
		/// </summary>
		protected override int GetSlot( int index, ref Slot slot )
		{
			switch( index )
			{
				case 0: return slot.Fill( Sql );
				case 1: return slot.Fill( Translation );
				case 2: return slot.Fill( Profile );
				default: throw new ArgumentException( "Index out of bounds" );
			}
		}

		protected override int SlotCount { get { return 3; } }
		

		#region Factory

		private class NodeFactory : Factory<OraSqlTranslationProfileObject, Builder>
		{
			protected override OraSqlTranslationProfileObject CreateErrorNode( ref LocationInfo location )
			{
				return new OraSqlTranslationProfileObject( ref location );
			}

			protected override OraSqlTranslationProfileObject CreateErrorNode( Sequence<PlainAtom> text )
			{
				return new OraSqlTranslationProfileObject( text );
			}

			public override Builder CreateBuilder( OraSqlTranslationProfileObject node )
			{
				return new Builder( node );
			}
		}

		private static NodeFactory factory;

		/// <summary>
		/// Creates the NodeFactory on first access and reuses that instance afterwards.
		/// </summary>
		public static Factory<OraSqlTranslationProfileObject, Builder> Factory
		{
			get
			{
				if(factory == null) factory = new NodeFactory();

				return factory;
			}
		}

		#endregion

		#region Clonable<Ast> Members

		/// <summary>
		/// Reuses the same three keyword objects for the new node and records it as a copy of this
		/// one through TrackCopy.
		/// </summary>
		public OraSqlTranslationProfileObject Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateSqlTranslationProfileObject(Sql, Translation, Profile);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Passes each keyword through the replacer context and builds a new node, leaving this
		/// node as it is.
		/// </summary>
		protected override Compound Replace( ReplacerContext ctx )
		{
			return OraEmit.Instance.CreateSqlTranslationProfileObject( ctx.Apply( Sql ), ctx.Apply( Translation ), ctx.Apply( Profile ) );
		}
		#endregion

		#region Serialization

		[Export( typeof( ISerializerDelegate ) )]
		internal class Serializer : CompoundSerializer<OraSqlTranslationProfileObject>
		{
			public override long Key { get { return OraSqlTranslationProfileObject.uniqueKey; } }

			protected override void WriteChildren( OraSqlTranslationProfileObject node, SerializerContext ctx )
			{
				ctx.Write( node.Sql );
				ctx.Write( node.Translation );
				ctx.Write( node.Profile );
			}

			/// <summary>
			/// Reads the keywords in the order WriteChildren wrote them and uses the unchecked
			/// constructor, so no null check runs here.
			/// </summary>
			protected override OraSqlTranslationProfileObject CreateObject( SerializerContext ctx )
			{
				return new OraSqlTranslationProfileObject( (SqlKeyword) ctx.Read(),
				 (SqlKeyword) ctx.Read(),
				 (SqlKeyword) ctx.Read(),
			 0 );
			}
		}

		/// <summary>
		/// Identifier returned by Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723779705786;

		#endregion
		public class Builder: CompoundBuilder<OraSqlTranslationProfileObject>
		{
			public Builder(OraSqlTranslationProfileObject origin = null)
				: base(origin)
			{}

			public override int TypeId { get { return OraConstants.SqlTranslationProfileObject; } }

			/// <summary>
			/// An origin node is copied with tracking. Without one,
			/// OraEmit.Instance.SqlTranslationProfileObject builds the node from the comments
			/// alone, and any ArgumentNullException it throws is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override OraSqlTranslationProfileObject BuildImpl()
			{
				if( this.Origin != null )
					return Origin.Copy( CopyTrackerToken );

				try
				{
					return OraEmit.Instance.SqlTranslationProfileObject( Comments );
				}
				catch( ArgumentNullException ex )
				{
					throw GetMissingMemberException( ex );
				}
			}
			}
	}
}
