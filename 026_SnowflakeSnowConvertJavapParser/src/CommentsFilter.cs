/*
 * Adapts the shared parser comment filter to the javap parser. Comments held in a single input
 * section are reported together as one section sequence, and the left, right and end slots are
 * left null. Token filtering and per-token comment setting are overridden with fixed return
 * values.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.Common.Collections;
using System;

namespace Snowflake.SnowConvert.Javap.Parser
{
    public class CommentsFilter : Zenletia.Common.Tools.Parser.CommentsFilter
    {
        #region Fields       
        /// <summary>
        /// Holds the comment list for the one section this filter tracks; Comments starts as null.
        /// </summary>
        class InputSection
        {            
            public ArrayList<IComment> Comments = null;            
        }
        InputSection currentSection = new InputSection();
        #endregion

        #region Constructors
        internal CommentsFilter(JavapParser parser)            
            :base(parser, false)
        {
        }

#endregion

        #region Public Methods

        public override Sequence<IComment>[] GetAllComments()
        {
            ArrayList<IComment> comments = this.currentSection.Comments;
            // Null and empty lists are treated alike, so callers get null rather than an array of
            // empty sequences.
            if (comments == null || comments.Count == 0)
            {
                return null;
            }

            // Section comments
            Sequence<IComment> sectionComments = comments.ToCmtSeq(0, comments.Count);
            // Left comments
            Sequence<IComment> leftComments = null;
            // End comments
            Sequence<IComment> endComments = null;
            // Right comments
            Sequence<IComment> rightComments = null; ;

            // Slot order is section, left, right, end, and only index 0 is ever non-null.
            return new Sequence<IComment>[] { sectionComments, leftComments, rightComments, endComments };            
        }

        #endregion

        #region Overridable Methods
        protected override bool FilterTokens(ref Token tk, Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            // Returns true for every token without inspecting it.
            return true;
        }
       

        protected override bool SetTokenComments(Token tk, bool isLast)
        {            
            // Returns false whatever tk or isLast is.
            return false;
        }

#endregion      
    }
}
