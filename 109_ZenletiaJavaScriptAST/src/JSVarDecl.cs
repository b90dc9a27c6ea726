/*
 * Abstract base for variable-declaration nodes that adds no members of its own. Each of its
 * constructors passes straight through to JSCompound: plain, located with an error flag, from raw
 * text, as a located error, and from a PlainAtom.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using JSConst = Zenletia.JavaScript.AST.JSConstants;

namespace Zenletia.JavaScript.AST
{
    public abstract class JSVarDecl : JSCompound
    {
        public const string NodeName = @"VarDecl";

        [ExcludeFromCodeCoverage]
        protected JSVarDecl(int __filler) : base(0)
        {}

        [ExcludeFromCodeCoverage]
        protected JSVarDecl(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected JSVarDecl(Sequence<PlainAtom> text) : base(text)
        {}

        /// <summary>
        /// A node built this way is always flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSVarDecl(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected JSVarDecl(PlainAtom node) : base(node)
        {}
    }
}
