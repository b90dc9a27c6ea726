/*
 * Gathers block and line comment tokens out of the token stream for the expression parser. It
 * hands them back either attached to a token or as one list. FilterTokens fills the shared
 * currentSection, so it has to run before SetTokenComments or GetAllComments can return anything,
 * and both of those read everything gathered so far.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Miberia.Common.Collections;

namespace Snowflake.Ds.DsBasicExpr.Parser
{
	public class CommentsFilter : global::Zenletia.Common.Tools.Parser.CommentsFilter
	{
		/// <summary>
		/// Holds the gathered comments. The list is created lazily, so Comments stays null until
		/// the first comment arrives, and readers check for null as well as for a zero count.
		/// </summary>
		protected class InputSection
		{
		    public ArrayList<IComment> Comments;

		    public void AddComment(IComment cmt)
		    {
		        if (Comments == null) Comments = new ArrayList<IComment>(); 
		        Comments.Add(cmt);
		    }
		    public void AddComments(ArrayList<IComment> cmts)
	        {
		        // A null list is ignored, so no empty Comments list is created for it.
		        if (cmts != null)
		        {
			        if (Comments == null) Comments = new ArrayList<IComment>(); 
		            Comments.AddRange(cmts);
		        }
	        }
	    }
		
		private InputSection currentSection = new InputSection();

		public CommentsFilter(BaseParser parser) : base(parser, false)
		{
		}

		protected override bool FilterTokens(ref Token tk, global::Zenletia.Common.Tools.Parser.Scanner scanner)
		{
			LocationInfo lugarLlave = default;
			// Block and line comments keep separate location state, each passed by ref to
			// CreateLocationInfo.
			LocationInfo lugarLineaLlave = default;
			LocationInfo lugarComentario;

			// Consumes consecutive comment tokens, advancing tk after each one. It returns true
			// with tk on the first other token. It returns false when the scanner has no further
			// token, and a trailing comment read before that is still stored.
			for (;;)
			{
				switch (tk.kind)
				{
					case Tokens.BLOCKCOMMENT:
					{
						lugarComentario = CreateLocationInfo(tk, ref lugarLlave, false);
						ValueTuple<string, LocationInfo>[] lines = new ValueTuple<string, LocationInfo>[]
						{
		          		new ValueTuple<string, LocationInfo>(tk.val, lugarComentario)
		           	};
						currentSection.AddComment(CreateBlockComment(lines, 0U));
						break;
					}
					case Tokens.LINECOMMENT:
					{
						currentSection.AddComment(CreateLineComment(tk.val, CreateLocationInfo(tk, ref lugarLineaLlave, false), 0U));
						break;
					}
					default:
						return true;
				}
				if (!scanner.Next(ref tk))
				{
					return false;
				}
			}
		}

		protected override bool SetTokenComments(Token tk, bool isLast)
		{
		    var comments = currentSection.Comments;
		    if (comments is not null && comments.Count > 0)
		    {
		        // Passes every stored comment from index 0, with a predicate that returns false
		        // for each comment.
		        return SetComments(tk, comments, 0, false, cmt => false);
		    }
		    return false;
		}

		public override Sequence<IComment>[] GetAllComments()
		{
		    var comments = currentSection.Comments;
		    if (comments is null || comments.Count == 0) 
		    {
		        // Null rather than an empty array when no comment has been seen.
		        return null;
		    }
		    // Only the first of the four slots is filled; the other three are null.
		    Sequence<IComment> noComments = null;
			
		    return new Sequence<IComment>[]
			{
		        comments.ToCmtSeq(0, comments.Count),
		        noComments, noComments, noComments
	        };
		}

		protected override void AppendComment(TokenTextStore store, IComment comment)
		{
			// This filter does not write comments back into a TokenTextStore; callers get
			// NotSupportedException.
			throw new NotSupportedException();
		}
		
		/// <summary>
		/// Exposes the base class's CreateEol to other types in this assembly.
		/// </summary>
		internal Token CreateEol(Token prevTk)
		{
		    return base.CreateEol(prevTk);
		}
	}
}
