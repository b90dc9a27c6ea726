/*
 * Abstract base for the suffixes that follow an atom in PyTPrimary, such as PyTPSBracedSlices; it
 * adds no members and only forwards each constructor form to PyCompound.
 */
using System.Collections.Immutable;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public abstract class PyTPrimarySuffix : PyCompound
    {
        public const string NodeName = "TPrimarySuffix";

        /// <summary>
        /// The int is unused and only selects the base constructor that takes no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTPrimarySuffix(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTPrimarySuffix(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTPrimarySuffix(Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// This form always builds an error node, passing true for the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTPrimarySuffix(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTPrimarySuffix(PlainAtom node)
            : base(node)
        {
        }
    }
}
