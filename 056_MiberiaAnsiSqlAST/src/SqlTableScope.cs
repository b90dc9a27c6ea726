/*
 * Abstract base for table scope nodes such as SqlTemporaryScope. It holds no children and only
 * passes regular, located, error and raw-text construction through to SqlCompound.
 */
using Zenletia.Common.AST;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlTableScope : SqlCompound {
        public const string NodeName = "TableScope";
        [ExcludeFromCodeCoverage]
        protected SqlTableScope(
            int __filler) : base(0) { }
        [ExcludeFromCodeCoverage]
        protected SqlTableScope(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected SqlTableScope(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Builds a located error node: isError is passed as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableScope(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SqlTableScope(PlainAtom node) : base(node) { }
    }
}
