/*
 * Abstract base shared by GPExecuteLocationNumberSegments and GPExecuteLocationSegment, and the
 * declared type of GPExternalTableOnOption.ExecuteOnOption, so either option can fill that slot.
 * It adds no members; each constructor forwards to GPCompound along one construction path.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
    public abstract class GPExternalTableExecuteLocationOption :
        GPCompound
    {
        public const string NodeName = "ExternalTableExecuteLocationOption";

        [ExcludeFromCodeCoverage]
        protected GPExternalTableExecuteLocationOption(int __filler)
            : 
            base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPExternalTableExecuteLocationOption(ref LocationInfo locationInfo, bool isError)
            : 
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPExternalTableExecuteLocationOption(Sequence<PlainAtom> text)
            : 
            base(text)
        {
        }

        /// <summary>
        /// Always passes isError true, so this overload only produces error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPExternalTableExecuteLocationOption(ref LocationInfo locationInfo)
            : 
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPExternalTableExecuteLocationOption(PlainAtom node)
            : 
            base(node)
        {
        }
    }
}
