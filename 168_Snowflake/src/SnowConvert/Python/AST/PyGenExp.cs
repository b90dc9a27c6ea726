/*
 * Abstract base for GenExp node kinds. It declares no members and only forwards each construction
 * style (plain, located, error, raw text and plain atom) to PyCompound.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public abstract class PyGenExp : PyCompound
    {
        public const string NodeName = "GenExp";

        #region Internals

        [ExcludeFromCodeCoverage]
        protected PyGenExp(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyGenExp(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyGenExp(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// The location-only constructor always creates an error node by passing isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyGenExp(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyGenExp(PlainAtom node)
            : base(node)
        {
        }

        #endregion
    }
}
