/*
 * Abstract base for the opening part of an insert statement, such as SqlInsertStartKeyword. It
 * adds only a node name and forwards each constructor to SqlCompound.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlInsertStatementStart : SqlCompound
    {
        public const string NodeName = "InsertStatementStart";

        [ExcludeFromCodeCoverage]
        protected SqlInsertStatementStart(int __filler)
            : base(0) { }

        [ExcludeFromCodeCoverage]
        protected SqlInsertStatementStart(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected SqlInsertStatementStart(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Passes true for isError, so this form builds an error node from location alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertStatementStart(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlInsertStatementStart(PlainAtom node)
            : base(node) { }
    }
}
