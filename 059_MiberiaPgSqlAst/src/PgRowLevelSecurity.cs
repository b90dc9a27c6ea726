/*
 * Models the three-keyword ROW LEVEL SECURITY phrase as an immutable syntax node that holds the
 * Row, Level and Security keywords. The internal constructors reject any null keyword and then
 * chain to protected constructors that only store the members. The other constructors build error
 * or text-based nodes through the base class. GetSlot and SlotCount expose the keywords as
 * children in a fixed order, and the Serializer writes and reads them in that same order. Copy and
 * Replace rebuild nodes through PgEmit, and the nested Builder either copies its origin or asks
 * PgEmit for a fresh node carrying only its comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Pg.Sql.Ast
{
	/// <summary>
	/// PG ROW LEVEL SECURITY keyword.
	/// </summary>
	public class PgRowLevelSecurity : PgCompound
	{
	   public readonly SqlKeyword Row;
	   public readonly SqlKeyword Level;
	   public readonly SqlKeyword Security;
	   public const string NodeName = "RowLevelSecurity";
		
		private static NodeFactory factory;

		/// <summary>
		/// Constant returned by Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723732120999L;

		#region Constructors

		/// <summary>
		/// Validation runs inside the constructor initializer, before anything is stored:
		/// MemberValidation either throws or returns true, so the conditional always passes row
		/// through unchanged. The trailing 0 only selects the storing overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgRowLevelSecurity( SqlKeyword row, SqlKeyword level, SqlKeyword security )
		: this( MemberValidation( row, level, security ) ? row : null, level, security, 0 )
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation( SqlKeyword row, SqlKeyword level, SqlKeyword security )
		{
			// Checks run in declaration order, so when row and security are both null the
			// exception names only Row.
			string paramName = 
				row == null ? "Row" :
				level == null ? "Level" :
				security == null ? "Security" :
				 null;

			if ( paramName != null )
			{
				throw new System.ArgumentNullException( paramName, "PgRowLevelSecurity must not contain null members." );
			}
			return true;
		}

		/// <summary>
		/// Stores the keywords without any null check; the Serializer calls this overload directly
		/// with keywords read from the stream.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgRowLevelSecurity( SqlKeyword row, SqlKeyword level, SqlKeyword security, int __filler )
		: base( 0 )
		{
			
			
			Row = row;
			Level = level;
			Security = security;
		}

		/// <summary>
		/// Same validation as the location-free constructor, but the storing overload passes the
		/// location on to the base and marks the node as not an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgRowLevelSecurity( SqlKeyword row, SqlKeyword level, SqlKeyword security, ref LocationInfo locationInfo )
		: this( ref locationInfo, MemberValidation( row, level, security ) ? row : null, level, security )
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgRowLevelSecurity( ref LocationInfo locationInfo, SqlKeyword row, SqlKeyword level, SqlKeyword security )
		: base( ref locationInfo, false )
		{
			
			
			Row = row;
			Level = level;
			Security = security;
		}

		/// <summary>
		/// Lets derived types choose whether the base treats the node as an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgRowLevelSecurity( ref LocationInfo locationInfo, bool isError )
		: base( ref locationInfo, isError )
		{
		}

		/// <summary>
		/// Builds a node from raw text atoms; NodeFactory uses this overload for text-based error
		/// nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgRowLevelSecurity( Sequence<PlainAtom> text )
		: base( text )
		{
		}

		/// <summary>
		/// Always passes isError true, so this overload only ever yields error nodes; NodeFactory
		/// uses it for location-based errors.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgRowLevelSecurity( ref LocationInfo locationInfo )
		: base( ref locationInfo, true )
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgRowLevelSecurity( PlainAtom node )
		: base( node )
		{
		}

		#endregion Constructors

		#region Properties

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{ 
			get
			{
				return PgConstants.RowLevelSecurity;
			}
		}

		#endregion Properties

		#region Methods

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot )
		{
			// Children are exposed as 0 Row, 1 Level, 2 Security. This order must match the
			// SlotCount of 3, and any other index throws ArgumentException.
			switch( index )
			{
				case 0:
					return slot.Fill( Row );
				case 1:
					return slot.Fill( Level );
				case 2:
					return slot.Fill( Security );
				default:
					throw new System.ArgumentException( "Index out of bounds" );
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<PgRowLevelSecurity, PgRowLevelSecurity.Builder> Factory
		{
			get
			{
				// The factory is created on first access and then reused.
				return factory ?? ( factory = new PgRowLevelSecurity.NodeFactory() );
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgRowLevelSecurity Copy(
			ICopyTrackerTokenSource trackerTokenSource = null )
		{
			// Rebuilds the node from the same keyword references through PgEmit, then records the
			// copy with TrackCopy under the optional token source.
			PgRowLevelSecurity __result = PgEmit.Instance.CreateRowLevelSecurity( Row, Level, Security );
			TrackCopy( __result, trackerTokenSource );
			return __result;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace( ReplacerContext ctx )
		{
			// Each keyword passes through ctx.Apply, so any replacement the context holds for a
			// child is carried into the rebuilt node.
			return PgEmit.Instance.CreateRowLevelSecurity(
				ctx.Apply( Row ),
				ctx.Apply( Level ),
				ctx.Apply( Security ) );
		}

		#endregion Methods

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgRowLevelSecurity,PgRowLevelSecurity.Builder>
		{
			protected override PgRowLevelSecurity CreateErrorNode( ref LocationInfo location )
			{
				return new PgRowLevelSecurity( ref location );
			}

			protected override PgRowLevelSecurity CreateErrorNode( Sequence<PlainAtom> text )
			{
				return new PgRowLevelSecurity( text );
			}

			public override PgRowLevelSecurity.Builder CreateBuilder(
				PgRowLevelSecurity node )
			{
				return new PgRowLevelSecurity.Builder( node );
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgRowLevelSecurity>
		{
			public override long Key
			{
				get
				{
					return PgRowLevelSecurity.uniqueKey;
				}
			}

			/// <summary>
			/// The write order here must stay the same as the read order in CreateObject, since the
			/// reads are positional.
			/// </summary>
			protected override void WriteChildren( PgRowLevelSecurity node, SerializerContext ctx )
			{
				ctx.Write( node.Row );
				ctx.Write( node.Level );
				ctx.Write( node.Security );
			}

			protected override PgRowLevelSecurity CreateObject( SerializerContext ctx )
			{
				// Goes through the unchecked storing overload, so null keywords read from the
				// stream are not rejected here.
				return new PgRowLevelSecurity(
					( SqlKeyword ) ctx.Read(),
					( SqlKeyword ) ctx.Read(),
					( SqlKeyword ) ctx.Read(),
					0 );
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgRowLevelSecurity>
		{
			public Builder( PgRowLevelSecurity origin = null )
				: base( origin )
			{
			}

			public override int TypeId
			{
				get
				{
					return PgConstants.RowLevelSecurity;
				}
			}

			protected override PgRowLevelSecurity BuildImpl()
			{
				// With an origin, building returns a tracked copy of it. Otherwise PgEmit builds
				// the node from the comments alone, and any ArgumentNullException is rethrown as
				// the builder's missing-member exception.
				if ( Origin != null )
				{
					return Origin.Copy( this.CopyTrackerToken );
				}

				try
				{
					return PgEmit.Instance.RowLevelSecurity(
						this.Comments);
				}
				catch ( System.ArgumentNullException ex )
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
