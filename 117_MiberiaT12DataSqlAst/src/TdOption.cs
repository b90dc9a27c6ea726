/*
 * Abstract base for table option nodes, holding no children and only passing each kind of
 * construction, normal, located, error or raw text, on to TdCompound.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdOption : TdCompound
    {
        public new const string NodeName = "Option";
        /// <summary>
        /// Ignores its int argument and always passes 0 to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdOption(int __filler) : base(0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdOption(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdOption(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// A location alone always yields an error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdOption(PlainAtom node) : base(node)
        {
        }
    }
}
