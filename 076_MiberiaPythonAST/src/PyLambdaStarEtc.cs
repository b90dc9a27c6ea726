/*
 * Abstract base for the lambda star-etc node variants. It declares no members and only forwards
 * location, error flag, raw text or a single atom to PyCompound, so each subclass picks which form
 * to construct.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.Python.AST
{
    public abstract class PyLambdaStarEtc : PyCompound
    {
        /// <summary>
        /// The Int32 only distinguishes this overload, which passes 0 to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtc(Int32 __filler)
            : base(0)
        {
        }

        public const string NodeName = "LambdaStarEtc";

        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtc(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtc(Sequence<PlainAtom> text)
            : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtc(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtc(PlainAtom node)
            : base(node)
        { }
    }
}
