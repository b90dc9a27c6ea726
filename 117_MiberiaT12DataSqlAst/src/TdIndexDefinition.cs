/*
 * Abstract base for index definition nodes that adds nothing of its own; each constructor forwards
 * its arguments to TdIndexDefinitionOrPartition.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdIndexDefinition : TdIndexDefinitionOrPartition
    {
        public const string NodeName = "IndexDefinition";
        /// <summary>
        /// Passes 0 on, ignoring its own filler argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIndexDefinition(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdIndexDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdIndexDefinition(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always passes true for isError, so nodes built from a location alone are error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIndexDefinition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdIndexDefinition(PlainAtom node) : base(node)
        {
        }
    }
}
