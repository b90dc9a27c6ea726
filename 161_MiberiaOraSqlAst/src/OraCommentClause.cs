/*
 * Represents a parsed COMMENT clause: a required Comment keyword followed by a required
 * SqlLiteral, both stored in readonly fields. The internal constructors reject a null keyword or
 * literal. The nested Serializer writes and reads both children in the same order, GetSlot exposes
 * them as slots 0 and 1, and Replace rebuilds the node from transformed children. Builder lets
 * callers change only the literal, and building from an existing node goes through Copy, which
 * keeps the original Comment keyword.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast
{
	[GrammarElement( "COMMENT", true )]
	[Category( "Statement", true )]
	public class OraCommentClause : OraCompound
	{
		public readonly OraKeyword Comment;
		
		public readonly SqlLiteral Literal;

		#region Node Factory
		
		public const string NodeName = "CommentClause";
		private static NodeFactory factory;
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraCommentClause, Builder>
		{
			protected override OraCommentClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraCommentClause(ref location);
			}

			protected override OraCommentClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCommentClause(text);
			}

			public override Builder CreateBuilder(OraCommentClause node)
			{
				return new Builder(node);
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export( typeof( ISerializerDelegate ) )]
		internal class Serializer : CompoundSerializer<OraCommentClause>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren( OraCommentClause node, SerializerContext ctx )
			{
				// The write order must match the read order in CreateObject, because children are
				// read back by position.
				ctx.Write( node.Comment );
				ctx.Write( node.Literal );
			}

			protected override OraCommentClause CreateObject( SerializerContext ctx )
			{
				return new OraCommentClause(
					 (OraKeyword)ctx.Read(),(SqlLiteral)ctx.Read(), 0
				);
			}
		}
		
		private const long uniqueKey = 639276723779977055;
		#endregion
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraCommentClause( OraKeyword Comment, SqlLiteral Literal ) : 
				this( MemberValidation(Comment,Literal) ? Comment : null, Literal, 0 )
		{}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword Comment, SqlLiteral Literal)
		{
			// Comment is checked before Literal, so with both null the exception names Comment.
			string paramName =
				Comment == null ? "Comment" :
				Literal == null ? "Literal" :
				null;
			
			if( paramName != null )
				throw new ArgumentNullException( paramName, "OraCommentClause must not contain null members." );
			
			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommentClause( OraKeyword Comment, SqlLiteral Literal, int __filler ) : base(0)
		{
			this.Comment = Comment;
			this.Literal = Literal;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraCommentClause( OraKeyword Comment, SqlLiteral Literal, ref LocationInfo locationInfo ) : 
			    this( ref locationInfo, MemberValidation(Comment,Literal) ? Comment : null, Literal ) 
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommentClause( 
			  ref LocationInfo locationInfo
			, OraKeyword Comment, SqlLiteral Literal ) : base( ref locationInfo, false )
		{
			this.Comment = Comment;
			this.Literal = Literal;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommentClause( ref LocationInfo locationInfo, bool isError ) : base( ref locationInfo, isError )
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraCommentClause( Sequence<PlainAtom> text ) : base( text )
		{}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraCommentClause( ref LocationInfo locationInfo ) : base( ref locationInfo, true )
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraCommentClause( PlainAtom node ) : base( node ) 
		{}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.CommentClause; } }
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot )
		{
			// Index 0 is the keyword and 1 the literal, matching SlotCount of 2; any other index
			// throws.
			switch(index)
			{
				case 0: return slot.Fill(( Atom )Comment);
				case 1: return slot.Fill(( Atom )Literal);
				default: throw new ArgumentException( "Index out of bounds" );
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraCommentClause, Builder> Factory
		{
			// Created on first read and reused after that.
			get { return factory ?? ( factory = new NodeFactory() ); }
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraCommentClause Copy( 
			  SqlLiteral literal = null
			, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null )
		{
			// A null literal keeps the current Literal, so Copy cannot clear it, and the Comment
			// keyword is always reused.
			var copy = OraEmit.Instance.CreateCommentClause(
				Comment, 
				literal == null ? Literal : literal
			);
			TrackCopy( copy, trackerTokenSource );
			return copy;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace( Zenletia.Common.Tools.ReplacerContext ctx )
		{
			return OraEmit.Instance.CreateCommentClause(
				ctx.Apply( Comment ), 
				ctx.Apply( Literal )
			);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraCommentClause>
		{
			/// <summary>
			/// Starts as the origin's literal, or null for a fresh builder until it is set.
			/// </summary>
			private SqlLiteral literal;

			public Builder(OraCommentClause origin = null) : base(origin)
			{
				if(origin != null)
				{
					literal = origin.Literal;
				}
			}

			public override int TypeId { get { return OraConstants.CommentClause; } }
			
			public SqlLiteral Literal
			{
				get { return literal; }
				set 
				{ 
					// Null is refused only for a fresh builder. With an origin, null is allowed
					// because Copy reads it as keep: setting Literal to null on a builder made
					// from an existing node and then building yields a copy with the original
					// literal.
					if( Origin == null && value == null )
						throw new ArgumentNullException( "value", "Literal value can't be null." );
					
					literal = value; 
					SetModified();
				}
			}

			protected override OraCommentClause BuildImpl()
			{
				// With an origin, the build is a Copy that applies the builder's literal and
				// passes CopyTrackerToken for copy tracking.
				if(Origin != null)
					return Origin.Copy( literal, CopyTrackerToken );

				try
				{ return OraEmit.Instance.CommentClause( literal, Comments ); }
				catch(ArgumentNullException exc)
				{ throw GetMissingMemberException( exc ); }
			}
		}
	}
}
