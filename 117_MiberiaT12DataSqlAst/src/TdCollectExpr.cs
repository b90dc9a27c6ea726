/*
 * Declares an abstract syntax-tree base for collect expressions that adds no members of its own.
 * Its constructors only forward to TdCompound, so subclasses keep the same construction forms:
 * plain, located, text and error.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using CA = SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdCollectExpr : TdCompound
    {

        public const string NodeName = "CollectExpr";
#line hidden
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdCollectExpr(int __filler)
          : base(0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdCollectExpr(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdCollectExpr(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// The single-argument located form always passes true, so it only ever produces error
        /// nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdCollectExpr(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TdCollectExpr(PlainAtom node)
          : base(node)
        {
        }
    }
}
