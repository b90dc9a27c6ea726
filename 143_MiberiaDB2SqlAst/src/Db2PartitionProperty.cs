/*
 * Abstract base for Db2 partition-property nodes. It adds no children of its own, only a node name
 * and protected constructors. Each constructor passes its arguments straight to the matching
 * Db2Compound constructor, so a derived class can be built as a plain, located, error or wildcard
 * node.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.DB2.Sql.Ast
{
    public abstract class Db2PartitionProperty : Db2Compound
    {
        public const string NodeName = "PartitionProperty";

        [ExcludeFromCodeCoverage]
        protected Db2PartitionProperty(int __filler)
            : base(default(int)) { }

        [ExcludeFromCodeCoverage]
        protected Db2PartitionProperty(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        #region Error Ctors

        [ExcludeFromCodeCoverage]
        protected Db2PartitionProperty(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected Db2PartitionProperty(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        #endregion Error Ctors

        #region Wild Card Ctors

        [ExcludeFromCodeCoverage]
        protected Db2PartitionProperty(PlainAtom node) : base(node) { }

        #endregion Wild Card Ctors
    }
}
