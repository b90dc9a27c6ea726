/*
 * Abstract PyCompound base with the NodeName "Args" that declares no members of its own. It only
 * forwards the normal, error-by-location, raw-text and PlainAtom construction forms to PyCompound.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public abstract class PyArgs : PyCompound
    {
        public const string NodeName = "Args";

        #region Begin Generated code

        [ExcludeFromCodeCoverage]
        protected PyArgs(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyArgs(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyArgs(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// The location-only form always creates an error node, since isError is passed as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyArgs(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyArgs(PlainAtom node) : base(node) { }

        #endregion

        #region End Generated code
        #endregion
    }
}
