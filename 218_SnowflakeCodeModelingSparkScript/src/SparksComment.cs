/*
 * Base types for Sparks comment nodes built on CustomComment. SparksTextComment adds a Lines
 * sequence and a check that rejects line breaks inside a single line.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;

namespace Snowflake.CodeModeling.Spark.Script.AST
{
    public abstract class SparksComment : CustomComment, ISparksComment 
    {
        protected SparksComment() : base() { }
        internal SparksComment(string spaces, ref LocationInfo loc) : base(spaces, ref loc) { }

        static Zenletia.Common.Nil InitToken = SparksLanguageServices.InitToken;
    }

    public abstract class SparksTextComment : SparksComment
    {
        /// <summary>
        /// Each entry is meant to be one line, which CheckLine enforces for text passed to it.
        /// </summary>
        public abstract IEnumerable<string> Lines { get; }

        protected SparksTextComment() : base() { }
        protected SparksTextComment(string spaces, ref LocationInfo loc) : base(spaces, ref loc) { }

        internal static void CheckLine(string text)
        {
            // Any '\r' or '\n' is rejected, so "a\nb" throws while "ab" passes. A null argument
            // throws NullReferenceException instead.
            if (text.LastIndexOfAny(InvalidChars) >= 0)
                throw new ArgumentException("No new line characters allowed");
        }

        static readonly char[] InvalidChars = { '\r', '\n' };
    }
}
