/*
 * Abstract PyCompound base with the NodeName "ArgExpr", the common parent of PyArgAssigExpr and
 * PyArgExprExpr. It declares no members. It only forwards each construction form to PyCompound:
 * normal, by location with an error flag, raw text, and PlainAtom.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public abstract class PyArgExpr : PyCompound
    {
        public const string NodeName = "ArgExpr";

        #region Begin Generated code

        [ExcludeFromCodeCoverage]
        protected PyArgExpr(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyArgExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyArgExpr(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// The location-only form always marks the node as an error by passing isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyArgExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyArgExpr(PlainAtom node) : base(node) { }

        #endregion

        #region End Generated code
        #endregion
    }
}
