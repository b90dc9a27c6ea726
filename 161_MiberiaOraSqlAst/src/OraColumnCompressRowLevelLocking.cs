/*
 * Represents a parsed row-level-locking compression option: an optional No keyword followed by
 * required Row, Level and Locking keywords, all held in readonly fields. The nested Serializer
 * writes the four children in order, and CreateObject reads them back in the same order. GetSlot
 * exposes the children by index, and Replace rebuilds the node from transformed children. Builder
 * tracks only whether No is present, so Row, Level and Locking are always taken from the origin
 * node when building from one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraColumnCompressRowLevelLocking : OraTableCompressionOption
	{
		/// <summary>
		/// Empty when the option is written without No.
		/// </summary>
		public readonly Option<SqlKeyword> No;
		
		public readonly SqlKeyword Row;
		
		public readonly SqlKeyword Level;
		
		public readonly OraKeyword Locking;

		#region Node Factory
		
		public const string NodeName = "ColumnCompressRowLevelLocking";
		/// <summary>
		/// Created by the Factory property on first read and reused after that.
		/// </summary>
		private static NodeFactory factory;
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraColumnCompressRowLevelLocking, Builder>
		{
			protected override OraColumnCompressRowLevelLocking CreateErrorNode(ref LocationInfo location)
			{
				return new OraColumnCompressRowLevelLocking(ref location);
			}

			protected override OraColumnCompressRowLevelLocking CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraColumnCompressRowLevelLocking(text);
			}

			public override Builder CreateBuilder(OraColumnCompressRowLevelLocking node)
			{
				return new Builder(node);
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export( typeof( ISerializerDelegate ) )]
		internal class Serializer : CompoundSerializer<OraColumnCompressRowLevelLocking>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren( OraColumnCompressRowLevelLocking node, SerializerContext ctx )
			{
				// The write order must match the read order in CreateObject, since children are
				// read back by position; the optional No goes first through the Option's own
				// Serialize.
				node.No.Serialize( ctx );
				ctx.Write( node.Row );
				ctx.Write( node.Level );
				ctx.Write( node.Locking );
			}

			protected override OraColumnCompressRowLevelLocking CreateObject( SerializerContext ctx )
			{
				return new OraColumnCompressRowLevelLocking(
					 Option< SqlKeyword >.Read( ctx ),(SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(),(OraKeyword)ctx.Read(), 0
				);
			}
		}
		
		private const long uniqueKey = 639276723779974552;
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword Row, SqlKeyword Level, OraKeyword Locking)
		{
			string paramName =
				Row == null ? "Row" :
				Level == null ? "Level" :
				Locking == null ? "Locking" :
				null;
			
			if( paramName != null )
				throw new ArgumentNullException( paramName, "OraColumnCompressRowLevelLocking must not contain null members." );
			
			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraColumnCompressRowLevelLocking(Option<SqlKeyword> No, SqlKeyword Row, SqlKeyword Level, OraKeyword Locking) : this(No, Row, Level, Locking, 0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraColumnCompressRowLevelLocking(Option<SqlKeyword> No, SqlKeyword Row, SqlKeyword Level, OraKeyword Locking, ref LocationInfo locationInfo) : this(ref locationInfo, No, Row, Level, Locking) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraColumnCompressRowLevelLocking( Option<SqlKeyword> No, SqlKeyword Row, SqlKeyword Level, OraKeyword Locking, int __filler ) : base(0)
		{
			this.No = No;
			this.Row = Row;
			this.Level = Level;
			this.Locking = Locking;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraColumnCompressRowLevelLocking( 
			  ref LocationInfo locationInfo
			, Option<SqlKeyword> No, SqlKeyword Row, SqlKeyword Level, OraKeyword Locking ) : base( ref locationInfo, false )
		{
			this.No = No;
			this.Row = Row;
			this.Level = Level;
			this.Locking = Locking;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraColumnCompressRowLevelLocking( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError )
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraColumnCompressRowLevelLocking( Sequence<PlainAtom> text ) : base( text )
		{}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraColumnCompressRowLevelLocking( ref LocationInfo locationInfo ) : base( ref locationInfo, true )
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraColumnCompressRowLevelLocking( PlainAtom node ) : base( node ) 
		{}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.ColumnCompressRowLevelLocking; } }
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot )
		{
			// Indexes 0 to 3 follow declaration order and match SlotCount, and any other index
			// throws. Slot 0 is filled through the Option, so an absent No is handled there.
			switch(index)
			{
				case 0: return No.Fill( ref slot );
				case 1: return slot.Fill(( Atom )Row);
				case 2: return slot.Fill(( Atom )Level);
				case 3: return slot.Fill(( Atom )Locking);
				default: throw new ArgumentException( "Index out of bounds" );
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraColumnCompressRowLevelLocking, Builder> Factory
		{
			get { return factory ?? ( factory = new NodeFactory() ); }
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraColumnCompressRowLevelLocking Copy( 
			  bool? no = null
			, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null )
		{
			// The tri-state no argument decides the No keyword: null keeps the current No, true
			// installs the No keyword, and false clears it to an empty Option. For example,
			// Copy(false) on a node that has No yields a node without it, while Row, Level and
			// Locking are always reused.
			var copy = OraEmit.Instance.CreateColumnCompressRowLevelLocking(
				no != null ? no.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.No : (Option<SqlKeyword>)Option.Empty : No, 
				Row, 
				Level, 
				Locking
			);
			TrackCopy( copy, trackerTokenSource );
			return copy;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace( Zenletia.Common.Tools.ReplacerContext ctx )
		{
			// Each child goes through the replacer context in slot order, and a new node is built
			// from the results.
			return OraEmit.Instance.CreateColumnCompressRowLevelLocking(
				ctx.Apply( No ), 
				ctx.Apply( Row ), 
				ctx.Apply( Level ), 
				ctx.Apply( Locking )
			);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraColumnCompressRowLevelLocking>
		{
			/// <summary>
			/// Null means no change was requested, and the value is passed as is to Copy or to
			/// OraEmit.
			/// </summary>
			private bool? no;

			public Builder(OraColumnCompressRowLevelLocking origin = null) : base(origin)
			{
				if(origin != null)
				{
					// Inside this check HasValue is always true. An origin with No therefore
					// starts the builder at true, and one without No leaves it null, which Copy
					// treats as keep.
					if(origin.No.HasValue) { no = origin.No.HasValue; }
				}
			}

			public override int TypeId { get { return OraConstants.ColumnCompressRowLevelLocking; } }
			
			public bool? No
			{
				get { return no; }
				set { no = value; SetModified(); }
			}

			protected override OraColumnCompressRowLevelLocking BuildImpl()
			{
				// When building from an origin, setting No to false removes an existing No, true
				// adds it, and leaving it null keeps the origin's choice.
				if(Origin != null)
					return Origin.Copy( no, CopyTrackerToken );

				try
				{ return OraEmit.Instance.ColumnCompressRowLevelLocking( no, Comments ); }
				catch(ArgumentNullException exc)
				{ throw GetMissingMemberException( exc ); }
			}
		}
	}
}
