/*
 * Abstract base for external-table format options, deriving from GPCompound without adding
 * members. Its constructors mirror those of GPExternalTableExecuteLocationOption: the __filler one
 * for valid nodes, the location overloads with or without an error flag, and the text and
 * PlainAtom overloads.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
    public abstract class GPExternalTableFormatOption :
        GPCompound
    {
        public const string NodeName = "ExternalTableFormatOption";

        [ExcludeFromCodeCoverage]
        protected GPExternalTableFormatOption(int __filler)
            : 
            base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPExternalTableFormatOption(ref LocationInfo locationInfo, bool isError)
            : 
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPExternalTableFormatOption(Sequence<PlainAtom> text)
            : 
            base(text)
        {
        }

        /// <summary>
        /// Passes isError true, so it builds only error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPExternalTableFormatOption(ref LocationInfo locationInfo)
            : 
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPExternalTableFormatOption(PlainAtom node)
            : 
            base(node)
        {
        }
    }
}
