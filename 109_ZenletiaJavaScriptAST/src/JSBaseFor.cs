/*
 * Abstract base for loop-statement nodes that share a keyword, an opening and closing parenthesis
 * and a body statement. Its constructors either store those four members or forward location,
 * error or atom data to the JSStat base, and the error forms leave all four members null. Copy is
 * the public entry point and routes to the subclass's CopyBaseFor, so a caller holding only the
 * base type can still produce a copy with a different body.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
#pragma warning disable 1591

namespace Zenletia.JavaScript.AST
{
    public abstract class JSBaseFor:JSStat
    {
        public const string NodeName = "BaseFor";
        public readonly JSKeyword For;
        public readonly JSPunctuator Lpar;
        public readonly JSPunctuator Rpar;
        public readonly JSStat Body;

        [ExcludeFromCodeCoverage]
        protected abstract JSBaseFor CopyBaseFor(JSStat body, ICopyTrackerTokenSource trackerTokenSource);

        [ExcludeFromCodeCoverage]
        protected JSBaseFor(JSKeyword @for, JSPunctuator lpar, JSPunctuator rpar, JSStat body, int __filler) : base(0)
        {
            For = @for;
            Lpar = lpar;
            Rpar = rpar;
            Body = body;
        }

        [ExcludeFromCodeCoverage]
        protected JSBaseFor(ref LocationInfo locationInfo, JSKeyword @for, JSPunctuator lpar, JSPunctuator rpar, JSStat body) : base(ref locationInfo, false)
        {
            For = @for;
            Lpar = lpar;
            Rpar = rpar;
            Body = body;
        }

        /// <summary>
        /// This and the following constructors build error or placeholder nodes, so For, Lpar, Rpar
        /// and Body remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSBaseFor(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSBaseFor(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSBaseFor(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSBaseFor(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        public JSBaseFor Copy(JSStat body = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			return CopyBaseFor(body, trackerTokenSource);
		}
}

}
