/*
 * Abstract base for table start compound nodes. It declares no children, slots or copy logic and
 * only forwards its constructors to SqlCompound.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Definition of a SqlTableStart.
    /// </summary>
    /// <heirarchy>
    /// SqlAtom
    ///  |SqlCompound
    ///   |SqlTableStart
    /// </heirarchy>
    public abstract class SqlTableStart : SqlCompound
    {
        /// <summary>
        /// The node name of the SqlTableStart.
        /// </summary>
        public new const string NodeName = "TableStart";
        /// <summary>
        /// Regular, non-error construction. The int is ignored and 0 is passed on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableStart(int __filler) :
                                                                                       base (0)

        {
        }

        /// <summary>
        /// The caller chooses the error state here, while the location-only overload below fixes it
        /// to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableStart(ref LocationInfo locationInfo, bool isError) :
                                                                                              base (ref locationInfo, isError)

        {
        }

        /// <summary>
        /// Builds the node from a sequence of plain atoms by passing it straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableStart(Sequence<PlainAtom> text) :
                base (text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTableStart(ref LocationInfo locationInfo) :
                base (ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTableStart(PlainAtom node) :
                base (node)
        {
        }

    }
}
