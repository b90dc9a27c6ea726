/*
 * Serves as the abstract base for cursor option nodes; it adds no members and only passes each
 * constructor form through to SqlCompound for its subclasses.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlCursorOption : SqlCompound
    {
        // Well-known type name of this node. Used in serialization and debugging.
        public const string NodeName = "CursorOption";

        // Children MUST be initialized at the type constructor.
        [ExcludeFromCodeCoverage]
        protected SqlCursorOption(int __filler) : base(0)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlCursorOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlCursorOption(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Passes true as the error flag, so a subclass that calls this with only a location gets
        /// an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCursorOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlCursorOption(PlainAtom node) : base(node)
        {
        }
    }
}
