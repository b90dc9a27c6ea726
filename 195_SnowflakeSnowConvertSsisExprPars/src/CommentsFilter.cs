/*
 * Defines the numeric token kinds for an expression scanner, plus a comments filter that takes
 * block-comment tokens out of the token stream and holds them for later use. FilterTokens consumes
 * each run of consecutive block-comment tokens, turns each one into a block comment, and adds it
 * to a single InputSection. SetTokenComments passes that collected list to the base SetComments
 * for each token it is called with. GetAllComments returns the same list as the first of four
 * comment sequences. The only shared state is currentSection, and nothing in this class clears it,
 * so comments build up for the whole life of the filter.
 */
namespace Snowflake.SnowConvert.SsisExpr.Parser
{
    using System;
    using System.Collections.Generic;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Parser;
    using Miberia.Common.Collections;
    using Zenletia.Parsers.Coco;

    // {{{ GenTokensClasses
    public class Tokens
    {

        /// block comment (excluded)

        internal const Int32 BLOCKCOMMENT = 20000;


        /// end of file symbol

        internal const Int32 EOF = 0;


        /// alphabetic identifiers or anything else

        internal const Int32 IDENT = 1;

        internal const Int32 QUALIFIED_IDENT = 2;


        /// Starts with a '@'

        internal const Int32 VARIABLE = 3;

        internal const Int32 SPECIAL_OPERATOR = 4;


        /// integer numbers

        internal const Int32 INTCON = 5;


        /// real numbers

        internal const Int32 REALCON = 6;


        /// string constant

        internal const Int32 STRINGCON = 7;

        internal const Int32 NOT = 8;

        internal const Int32 QUESTION = 9;


        /// -

        internal const Int32 MINUS = 10;


        /// +

        internal const Int32 PLUS = 11;

        internal const Int32 COLON = 12;


        /// *

        internal const Int32 TIMES = 13;

        internal const Int32 DIVISION = 14;

        internal const Int32 EXP = 15;


        /// <

        internal const Int32 LT = 16;


        /// >

        internal const Int32 GT = 17;


        /// ==

        internal const Int32 EQL = 18;

        internal const Int32 NOTEQUALS = 19;


        /// >=

        internal const Int32 GTEQ = 20;


        /// <=

        internal const Int32 LTEQ = 21;

        internal const Int32 AND_VEC = 22;


        /// &&

        internal const Int32 AND = 23;


        /// ||

        internal const Int32 OR = 24;


        /// &

        internal const Int32 CONCATEXCL = 25;


        /// =

        internal const Int32 ASSIGN = 26;


        /// [

        internal const Int32 LBRACK = 27;


        /// ]

        internal const Int32 RBRACK = 28;


        /// ,

        internal const Int32 COMMA = 29;


        /// .

        internal const Int32 DOT = 30;


        /// (

        internal const Int32 LPAR = 31;


        /// )

        internal const Int32 RPAR = 32;


        /// {

        internal const Int32 LBRACE = 33;


        /// }

        internal const Int32 RBRACE = 34;

        internal const Int32 SEMICOLON = 35;

        internal const Int32 MODULUS = 36;

        //========================================
        //          Table of symbol names
        //========================================
        public static readonly Int32 _BLOCKCOMMENT = 20000;
        /// <summary>
        /// One past BLOCKCOMMENT (20000), so a new token kind can be numbered here without clashing
        /// with the block-comment kind or the ordinary kinds 0 to 36.
        /// </summary>
        public static readonly Int32 NEXT_TOKEN_KIND = 20001;
        /// <summary>
        /// Repeats the internal constants as public static readonly fields, so code outside this
        /// assembly can read the same numbers; each value must match its constant above.
        /// </summary>
        public static readonly Int32 _EOF = 0;
        public static readonly Int32 _IDENT = 1;
        public static readonly Int32 _QUALIFIED_IDENT = 2;
        public static readonly Int32 _VARIABLE = 3;
        public static readonly Int32 _SPECIAL_OPERATOR = 4;
        public static readonly Int32 _INTCON = 5;
        public static readonly Int32 _REALCON = 6;
        public static readonly Int32 _STRINGCON = 7;
        public static readonly Int32 _NOT = 8;
        public static readonly Int32 _QUESTION = 9;
        public static readonly Int32 _MINUS = 10;
        public static readonly Int32 _PLUS = 11;
        public static readonly Int32 _COLON = 12;
        public static readonly Int32 _TIMES = 13;
        public static readonly Int32 _DIVISION = 14;
        public static readonly Int32 _EXP = 15;
        public static readonly Int32 _LT = 16;
        public static readonly Int32 _GT = 17;
        public static readonly Int32 _EQL = 18;
        public static readonly Int32 _NOTEQUALS = 19;
        public static readonly Int32 _GTEQ = 20;
        public static readonly Int32 _LTEQ = 21;
        public static readonly Int32 _AND_VEC = 22;
        public static readonly Int32 _AND = 23;
        public static readonly Int32 _OR = 24;
        public static readonly Int32 _CONCATEXCL = 25;
        public static readonly Int32 _ASSIGN = 26;
        public static readonly Int32 _LBRACK = 27;
        public static readonly Int32 _RBRACK = 28;
        public static readonly Int32 _COMMA = 29;
        public static readonly Int32 _DOT = 30;
        public static readonly Int32 _LPAR = 31;
        public static readonly Int32 _RPAR = 32;
        public static readonly Int32 _LBRACE = 33;
        public static readonly Int32 _RBRACE = 34;
        public static readonly Int32 _SEMICOLON = 35;
        public static readonly Int32 _MODULUS = 36;

        /// <summary>
        /// Equals the highest ordinary kind, 36. BLOCKCOMMENT (20000) is kept outside this range.
        /// </summary>
        public static readonly Int32 Extent = MODULUS;

    }
    // }}} GenTokensClasses


    /// <summary>
    /// A custom comments filter for blocks encoded as tokens.
    /// </summary>
    public class CommentsFilter	: Zenletia.Common.Tools.Parser.CommentsFilter
    {
        /// holds the comments collected from a section of the input
        protected class InputSection
        {
            /// <summary>
            /// Stays null until the first comment is added, so readers must check for null as well
            /// as for an empty list.
            /// </summary>
            public ArrayList<IComment> Comments;

            public void AddComment(IComment cmt)
            {
                if (this.Comments == null)
                {
                    this.Comments = new ArrayList<IComment> ();
                }
                this.Comments.Add(cmt);
            }

            /// <summary>
            /// A null argument is ignored and does not create the list; otherwise the list is
            /// created when needed and the new comments are appended in order.
            /// </summary>
            public void AddComments(ArrayList<IComment> cmts)
            {
                if (cmts != null)
                {
                    if (this.Comments == null)
                    {
                        this.Comments = new ArrayList<IComment> ();
                    }
                    this.Comments.AddRange(cmts);
                }
            }
        }

        /// <summary>
        /// A single section for the whole filter instance; every comment found by FilterTokens goes
        /// here.
        /// </summary>
        InputSection currentSection = new InputSection();

        public CommentsFilter(BaseParser parser) : base (parser, false)
        {
        }

        /// <summary>
        /// Loops over a run of tokens. For each BLOCKCOMMENT it records a comment and fetches the
        /// next token through scanner.Next. It returns true at the first other kind, with tk now
        /// holding that token. For example, comment, comment, IDENT adds two comments and returns
        /// true with tk set to IDENT. If the scanner runs out during the run, it returns false.
        /// </summary>
        protected override bool FilterTokens(ref Token tk, Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            //Those tokens need to be filtered because they are not supported by comments extension
            LocationInfo li, prevLocInfo = default(LocationInfo);
            do
            {
                switch (tk.kind)
                {
                    case Tokens.BLOCKCOMMENT:
                        li = CreateLocationInfo(tk, ref prevLocInfo, false);
                        // Wraps the token text and its location in a one-element array, so each
                        // comment token becomes its own block comment.
                        currentSection.AddComment(CreateBlockComment(new[] { (tk.val, li) }, 0));
                        break;
                    default:
                        return true; // we don't want to filter out this token
                }
            }
            while (scanner.Next(ref tk));

            return false;
        }

        /// <summary>
        /// Called for each token in the buffer, it assigns those comments found to their description token.
        /// </summary>
        protected override bool SetTokenComments(Token tk, bool isLast)
        {
            ArrayList<IComment> comments = null;
            {
                comments = currentSection.Comments;
            }

            // When no comments have been collected, nothing is attached and the method reports
            // false.
            if (comments != null && comments.Count > 0)
            {
                // Hands over the whole collected list starting at index 0; the predicate returns
                // false for every comment.
                return this.SetComments(tk, comments, 0, false, cmt => false);
            }
            return false;
        }

        /// Retrurns all comment buffers
        public override Zenletia.Common.AST.Sequence<IComment>[] GetAllComments()
        {
            ArrayList<IComment> comments = null;
            {
                comments = this.currentSection.Comments;
            }
            // Returns null instead of an empty array when there are no comments at all.
            if (comments == null || comments.Count == 0)
                return null;

            Zenletia.Common.AST.Sequence<IComment> empty = null;

            // Builds a four-slot array. Only the first slot is filled, with every collected
            // comment from index 0 through Count; the other three slots are null.
            return new Zenletia.Common.AST.Sequence<IComment> []
			{
				comments.ToCmtSeq(0,comments.Count),
				empty, empty, empty
			};
        }

        /// <summary>
        /// Uses new to hide the base CreateEol, exposing it inside this assembly as an internal
        /// method that just forwards to the base.
        /// </summary>
        internal new Token CreateEol(Token prevTk)
        {
            return base.CreateEol(prevTk);
        }
    }
}
