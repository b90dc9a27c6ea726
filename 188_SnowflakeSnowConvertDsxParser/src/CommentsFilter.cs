/*
 * Gathers comment tokens from the DSX token stream so the base filter receives only real tokens.
 * FilterTokens consumes runs of block and line comments, wraps each with its location, and appends
 * it to the single section held in currentSection. It stops at the first other token or at end of
 * input. SetTokenComments then passes that whole list to the base SetComments, and GetAllComments
 * returns it as the first of four sequences.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Common.Collections;

namespace Snowflake.SnowConvert.Dsx.Parser
{
    public class CommentsFilter : Zenletia.Common.Tools.Parser.CommentsFilter
	{
		/// <summary>
		/// The comment list is created lazily, so it stays null until the first comment arrives;
		/// readers must test for both null and an empty list.
		/// </summary>
		protected class InputSection
		{
			public ArrayList<IComment> Comments;

			public void AddComment(IComment cmt)
			{
				if (Comments == null) Comments = new ArrayList<IComment>();

				Comments.Add(cmt);
			}

			/// <summary>
			/// A null argument is ignored and does not create the list.
			/// </summary>
			public void AddComments(ArrayList<IComment> cmts)
			{
				if (cmts != null)
				{
					if (Comments == null) Comments = new ArrayList<IComment>();

					Comments.AddRange(cmts);
				}
			}
		}

		InputSection currentSection = new InputSection();

		public CommentsFilter(BaseParser parser) : base(parser, false)
		{}

		/// <summary>
		/// Returning true means tk now holds a non-comment token; returning false means the scanner
		/// ran out while comments were being consumed.
		/// </summary>
		protected override bool FilterTokens(ref Token tk, Zenletia.Common.Tools.Parser.Scanner scanner)
		{
			while (true)
			{
                switch (tk.kind)
                {
                    case Tokens.BLOCKCOMMENT:
                        LocationInfo loc = CreateLocationInfo(tk, ref commentLoc, false);

						this.currentSection.AddComment(CreateBlockComment(new (string, LocationInfo)[] { (tk.val, loc) }));
                        break;
                    case Tokens.LINECOMMENT:
                        this.currentSection.AddComment(CreateLineComment(tk.val, CreateLocationInfo(tk, ref commentLoc, false)));
                        break;
                    default:
						SetActualSkippedCommentId(commentLoc);

						return true;
                }

				// The last comment is kept so that, at end of input, commentLoc still points past
				// that comment rather than past nothing.
				var last = tk;

				if (!scanner.Next(ref tk))
				{
					CreateLocationInfo(last, ref commentLoc, false);

					SetActualSkippedCommentId(commentLoc);

                    return false;
				}
            }
		}

		protected override bool SetTokenComments(Token tk, bool isLast)
		{
			var comments = currentSection.Comments;
			if (comments != null && comments.Count > 0)
			{
				// Passing start 0 offers every collected comment, and the predicate rejects none
				// by position.
				return SetComments(tk, comments, start: 0, false, v => false);
			}

			return false;
		}

		public override Sequence<IComment>[] GetAllComments()
		{
			var comments = currentSection.Comments;
			if (comments == null || comments.Count == 0) return null;

			Sequence<IComment> cmt = null;

			// Only slot 0 is filled; the other three slots stay null.
			return new Sequence<IComment>[] 
			{ 
				comments.ToCmtSeq(0, comments.Count), 
				cmt, cmt, cmt };
		}

		protected override void AppendComment(TokenTextStore store, IComment comment)
		{
			throw new NotSupportedException();
		}

        /// <summary>
        /// Exposes the base class's protected CreateEol to other types in this assembly.
        /// </summary>
        internal Token CreateEol(Token prevTk)
        {
            return base.CreateEol(prevTk);
        }
    }
}
