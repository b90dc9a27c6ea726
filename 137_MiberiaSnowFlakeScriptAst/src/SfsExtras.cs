/*
 * Defines two comment node kinds for the script syntax tree. The first is an abstract base for
 * text comments that exposes their lines and rejects a line holding a carriage return or line
 * feed. The second is a whitespace node compared by its exact text. Its exported serializer
 * creates a blank instance through the private constructor and identifies itself by a fixed key.
 */
#pragma warning disable 1591
namespace Miberia.SnowFlake.Script.Ast
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using _ = Zenletia.Common.Nil;

    public abstract class SfsTextComment : SfsComment
    {
        private static readonly char[] InvalidChars = { '\r', '\n' };

        protected SfsTextComment()
        {
        }

        protected SfsTextComment(string spaces, ref LocationInfo loc) : base(spaces, ref loc)
        {
        }

        public abstract IEnumerable<string> Lines { get; }
        
        internal static void CheckLine(string text)
        {
            // LastIndexOfAny finds either character anywhere in the text, so "a\nb" or a trailing
            // "\r" throws.
            if (text.LastIndexOfAny(InvalidChars) >= 0)
            {
                throw new ArgumentException("No new line characters allowed");
            }
        }
    }
    
    public class SfsWhitespace : CustomComment, ISfsComment
    {
        private static readonly _ InitToken = SfsLanguageServices.InitToken;
        private static readonly int nodeIndex = GetNodeIndex();
        private const long uniqueKey = 639276724058076314;

        private SfsWhitespace()
        {
        }

        internal SfsWhitespace(string spaces, ref LocationInfo loc) : base(spaces, ref loc)
        {
        }

        /// <summary>
        /// Location is not compared: two whitespace nodes match only when their text is identical.
        /// </summary>
        public override bool SEquals(IAst other) => other is SfsWhitespace sw && sw.Text == Text;

        [ExcludeFromCodeCoverage] protected override int AstType => SfsConstants.Whitespace;
        [ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : CustomComment.Serializer<SfsWhitespace>
        {
            protected override SfsWhitespace CreateObject(SerializerContext ctx) => new SfsWhitespace();

            public override long Key => uniqueKey;
        }
    }
}
