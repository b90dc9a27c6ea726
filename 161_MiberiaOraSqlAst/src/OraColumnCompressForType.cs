/*
 * Represents a parsed compression option made of a required For keyword, a required
 * ForCompressKeywordCKeyword and an optional HighOrLowKeyw, all held in readonly fields. Nodes
 * come from three places: the internal constructors, which reject null required members; the
 * nested Serializer, which writes the three children in order and reads them back in that same
 * order; and Builder. Builder records edits and, when it started from an existing node, turns them
 * into a new node through Copy. GetSlot exposes the children by index, and Replace rebuilds the
 * node from transformed children.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraColumnCompressForType : OraTableCompressionOption
	{
		public readonly SqlKeyword For;
		
		public readonly OraForCompressKeyword ForCompressKeywordCKeyword;
		
		/// <summary>
		/// Optional, so an empty Option means no high-or-low keyword was given. GetSlot and
		/// WriteChildren hand it to the Option's own Fill and Serialize rather than treating it as
		/// a bare atom.
		/// </summary>
		public readonly Option<OraHighOrLowKeyword> HighOrLowKeyw;

		#region Node Factory
		
		public const string NodeName = "ColumnCompressForType";
		/// <summary>
		/// Created by the Factory property on first read and reused after that.
		/// </summary>
		private static NodeFactory factory;
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraColumnCompressForType, Builder>
		{
			protected override OraColumnCompressForType CreateErrorNode(ref LocationInfo location)
			{
				// Error nodes built from a location go through the constructor that passes isError
				// true to the base, which leaves For and ForCompressKeywordCKeyword null.
				return new OraColumnCompressForType(ref location);
			}

			protected override OraColumnCompressForType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraColumnCompressForType(text);
			}

			public override Builder CreateBuilder(OraColumnCompressForType node)
			{
				return new Builder(node);
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export( typeof( ISerializerDelegate ) )]
		internal class Serializer : CompoundSerializer<OraColumnCompressForType>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren( OraColumnCompressForType node, SerializerContext ctx )
			{
				// The write order here must match the read order in CreateObject, because children
				// are read back by position, not by name.
				ctx.Write( node.For );
				ctx.Write( node.ForCompressKeywordCKeyword );
				node.HighOrLowKeyw.Serialize( ctx );
			}

			protected override OraColumnCompressForType CreateObject( SerializerContext ctx )
			{
				// The trailing 0 picks the protected constructor that skips MemberValidation, so
				// deserialized values are stored as read.
				return new OraColumnCompressForType(
					 (SqlKeyword)ctx.Read(),(OraForCompressKeyword)ctx.Read(),Option< OraHighOrLowKeyword >.Read( ctx ), 0
				);
			}
		}
		
		private const long uniqueKey = 639276723779971137;
		#endregion
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraColumnCompressForType( SqlKeyword For, OraForCompressKeyword ForCompressKeywordCKeyword, Option<OraHighOrLowKeyword> HighOrLowKeyw ) : 
				this( MemberValidation(For,ForCompressKeywordCKeyword) ? For : null, ForCompressKeywordCKeyword, HighOrLowKeyw, 0 )
		{}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword For, OraForCompressKeyword ForCompressKeywordCKeyword)
		{
			// Members are checked in declaration order and only the first null one is named; if
			// both are null, the exception names For.
			string paramName =
				For == null ? "For" :
				ForCompressKeywordCKeyword == null ? "ForCompressKeywordCKeyword" :
				null;
			
			if( paramName != null )
				throw new ArgumentNullException( paramName, "OraColumnCompressForType must not contain null members." );
			
			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraColumnCompressForType( SqlKeyword For, OraForCompressKeyword ForCompressKeywordCKeyword, Option<OraHighOrLowKeyword> HighOrLowKeyw, int __filler ) : base(0)
		{
			this.For = For;
			this.ForCompressKeywordCKeyword = ForCompressKeywordCKeyword;
			this.HighOrLowKeyw = HighOrLowKeyw;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraColumnCompressForType( SqlKeyword For, OraForCompressKeyword ForCompressKeywordCKeyword, Option<OraHighOrLowKeyword> HighOrLowKeyw, ref LocationInfo locationInfo ) : 
			    this( ref locationInfo, MemberValidation(For,ForCompressKeywordCKeyword) ? For : null, ForCompressKeywordCKeyword, HighOrLowKeyw ) 
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraColumnCompressForType( 
			  ref LocationInfo locationInfo
			, SqlKeyword For, OraForCompressKeyword ForCompressKeywordCKeyword, Option<OraHighOrLowKeyword> HighOrLowKeyw ) : base( ref locationInfo, false )
		{
			this.For = For;
			this.ForCompressKeywordCKeyword = ForCompressKeywordCKeyword;
			this.HighOrLowKeyw = HighOrLowKeyw;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraColumnCompressForType( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError )
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraColumnCompressForType( Sequence<PlainAtom> text ) : base( text )
		{}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraColumnCompressForType( ref LocationInfo locationInfo ) : base( ref locationInfo, true )
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraColumnCompressForType( PlainAtom node ) : base( node ) 
		{}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.ColumnCompressForType; } }
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot )
		{
			// Slot indexes follow declaration order from 0 to 2, matching SlotCount, and any other
			// index throws. The optional member at index 2 fills the slot through the Option
			// itself.
			switch(index)
			{
				case 0: return slot.Fill(( Atom )For);
				case 1: return slot.Fill(( Atom )ForCompressKeywordCKeyword);
				case 2: return HighOrLowKeyw.Fill( ref slot );
				default: throw new ArgumentException( "Index out of bounds" );
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraColumnCompressForType, Builder> Factory
		{
			get { return factory ?? ( factory = new NodeFactory() ); }
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraColumnCompressForType Copy( 
			  ForCompressKeyword? forCompressKeywordCKeyword = null
			, Option<OraHighOrLowKeyword>? highOrLowKeyw = null
			  , Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null )
		{
			// A null argument keeps the current value. A null forCompressKeywordCKeyword keeps the
			// existing keyword node; otherwise a new keyword node is emitted from the enum value.
			// For is always reused.
			var copy = OraEmit.Instance.CreateColumnCompressForType(
				For, forCompressKeywordCKeyword == null ? ForCompressKeywordCKeyword : OraEmit.Instance.ForCompressKeyword(forCompressKeywordCKeyword.Value), 
				highOrLowKeyw != null ? highOrLowKeyw.Value : HighOrLowKeyw
			);
			TrackCopy( copy, trackerTokenSource );
			return copy;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace( Zenletia.Common.Tools.ReplacerContext ctx )
		{
			// Each child goes through the replacer context in slot order, and a new node is built
			// from the results.
			return OraEmit.Instance.CreateColumnCompressForType(
				ctx.Apply( For ), 
				ctx.Apply( ForCompressKeywordCKeyword ), 
				ctx.Apply( HighOrLowKeyw )
			);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraColumnCompressForType>
		{
			/// <summary>
			/// The builder holds the keyword as its enum kind and the optional keyword as a plain
			/// value, which stays unset when the origin had none.
			/// </summary>
			private ForCompressKeyword forCompressKeywordCKeyword;
			private OraHighOrLowKeyword highOrLowKeyw;

			public Builder(OraColumnCompressForType origin = null) : base(origin)
			{
				if(origin != null)
				{
					// The keyword's Kind is cast to the enum so it can be edited here and turned
					// back into a node by Copy.
					forCompressKeywordCKeyword = (ForCompressKeyword)origin.ForCompressKeywordCKeyword.Kind;
					if(origin.HighOrLowKeyw.HasValue) { highOrLowKeyw = origin.HighOrLowKeyw.Value; }
				}
			}

			public override int TypeId { get { return OraConstants.ColumnCompressForType; } }
			
			public ForCompressKeyword ForCompressKeywordCKeyword
			{
				get { return forCompressKeywordCKeyword; }
				set 
				{ 
					var discardOldValueToAvoidCompilerWarningIfNotUsed = Origin;
					forCompressKeywordCKeyword = value; 
					SetModified();
				}
			}
			public OraHighOrLowKeyword HighOrLowKeyw
			{
				get { return highOrLowKeyw; }
				set { highOrLowKeyw = value; SetModified(); }
			}

			protected override OraColumnCompressForType BuildImpl()
			{
				// With an origin, the build is a Copy that applies the builder's values over the
				// original's For keyword and passes CopyTrackerToken for copy tracking.
				if(Origin != null)
					return Origin.Copy( forCompressKeywordCKeyword, highOrLowKeyw, CopyTrackerToken );

				// Without an origin, a missing member surfaces from OraEmit as
				// ArgumentNullException and is rethrown as the builder's missing-member exception.
				try
				{ return OraEmit.Instance.ColumnCompressForType( forCompressKeywordCKeyword, highOrLowKeyw, Comments ); }
				catch(ArgumentNullException exc)
				{ throw GetMissingMemberException( exc ); }
			}
		}
	}
}
