/*
 * Abstract base for the body part of an insert statement. It adds only a node name and forwards
 * every constructor to SqlCompound, so concrete bodies supply their own slots, copying and
 * serialization.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlInsertStatementBody : SqlCompound
    {
        public const string NodeName = "InsertStatementBody";

        [ExcludeFromCodeCoverage]
        protected SqlInsertStatementBody(int __filler)
            : base(0) { }

        [ExcludeFromCodeCoverage]
        protected SqlInsertStatementBody(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected SqlInsertStatementBody(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// This location-only form passes true for isError, so it builds an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertStatementBody(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlInsertStatementBody(PlainAtom node)
            : base(node) { }
    }
}
