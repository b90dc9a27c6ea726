/*
 * Declares an abstract syntax-node base for compress bodies that adds no children or slots of its
 * own. Its constructors only forward to TdCompound, covering a normal node, an error node at a
 * location, and nodes built from raw text or from a single atom.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdCompressBody : TdCompound
    {
        public const string NodeName = @"CompressBody";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressBody(int __filler) : base(0)

        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressBody(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes isError as true, so subclasses use this overload for error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressBody(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCompressBody(PlainAtom node) : base(node)
        {
        }
        
    }
}
