/*
 * Collects comment and whitespace tokens from the scanner into one shared list, so that the base
 * comments filter can attach them to parse tokens and trim them after a reset. FilterTokens
 * consumes tokens until it reaches one of another kind. Kind 20001 tokens are buffered until a
 * kind 20000 token closes them into one block comment. GetAllComments hands out the whole list,
 * and ResetComments cuts it back to an offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Miberia.Common.Collections;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Snowflake.CodeModeling.Spark.Script.AST;

namespace Snowflake.CodeModeling.Spark.Script.Parser
{
    #region Comments Filter
    
    public class CommentsFilter : Zenletia.Common.Tools.Parser.CommentsFilter
    {
        /// <summary>
        /// Created lazily by Comments() when the first comment arrives; while still null or empty,
        /// GetAllComments returns null.
        /// </summary>
        ArrayList<IComment> comments;
        
        public CommentsFilter(SparksParser parser) : base(parser, false)
        { }
        
        public override Sequence<IComment>[] GetAllComments()
        {
			if (comments == null || comments.Count == 0)
				return null;
			Sequence<IComment> endOfFile = null;
            // Every collected comment goes in the first slot; the remaining three slots are null.
            return new[]
            {
                comments.ToCmtSeq(0, comments.Count), endOfFile, endOfFile, endOfFile
            };
        }

        protected override bool FilterTokens(ref Token tk, Zenletia.Common.Tools.Parser.Scanner scanner)
        {
			#region ArrayList<IComment> Comments()
			ArrayList<IComment> Comments()
			{
				return comments ?? (comments = new ArrayList<IComment>());
			}
            #endregion
            
            var cmtlist = default(List<(string, LocationInfo)>);
			
			LocationInfo li = default;
            do
            {
				switch (tk.kind)
				{
                case 20001:
					cmtlist = cmtlist ?? new List<(string, LocationInfo)>();
                    cmtlist.Add((tk.val, CreateLocationInfo(tk, ref li, false)));
                    break;
                
                case 20000:
					// A 20000 token with nothing buffered becomes a one-part block comment;
					// otherwise it closes the buffered parts into one comment, and the buffer is
					// cleared for the next group.
					if ((cmtlist == null) || (cmtlist.Count == 0))
					{
                        Comments().Add(CreateBlockComment(new[] { (tk.val, CreateLocationInfo(tk, ref li, false)) }, 0));
					}
					else
					{
						cmtlist.Add((tk.val, CreateLocationInfo(tk, ref li, false)));
						Comments().Add(CreateBlockComment(cmtlist.ToArray(), 0));
						cmtlist.Clear();
					}
					break;
                
				case 28:
					var locdir = CreateLocationInfo(tk, ref li, false);
					Comments().Add(CreateLineComment(tk.val, ref locdir, 0));
                    break;

				case 29:
					Comments().Add(new SparksWhitespace(tk.val, ref CreateLocationInfo(tk, ref li, false)));
					break;

				default:
					// Stops at the first other token, leaving tk on it and returning true; false
					// means the scanner ran out.
					return true;					
                }
            }
			while(scanner.Next(ref tk));
			
            return false;
        }

        protected override bool SetTokenComments(Token tk, bool isLast)
        {
            return SetComments(tk, comments, 
				0, isLast, cmt => false);
        }

        protected override void ResetComments(int offset)
        {
            if (comments == null) return;

            int i = 0, l = comments.Count;
            AstLocatorToken tok = GetLocatorToken();

            FullLocation o;
            while (i < l && comments[i].GetLocation(tok, out o) && o.Offset1 < offset) i++;

            comments.RemoveRange(i, l - i);

        }

    }
    #endregion //Comments Filter
}
