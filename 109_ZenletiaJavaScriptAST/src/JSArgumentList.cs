/*
 * Abstract base for JavaScript argument-list nodes such as JSArgList. It adds only the
 * ArgumentList node name and constructors that pass straight through to JSCompound.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Zenletia.JavaScript.AST
{
    public abstract class JSArgumentList : JSCompound
    {
        public const string NodeName = "ArgumentList";

        /// <summary>
        /// The __filler value is ignored; the base always receives 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSArgumentList(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSArgumentList(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSArgumentList(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: isError is fixed to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSArgumentList(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSArgumentList(PlainAtom node)
            : base(node)
        {
        }
    }
}
