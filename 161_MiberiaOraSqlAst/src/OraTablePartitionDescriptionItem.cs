/*
 * Declares an abstract syntax-tree node type with no children of its own. It serves as the element
 * type of OraTablePartitionDescription's sequence and as the base of OraTableOrPrefixCompression.
 * Its constructors only forward to OraCompound, so subclasses choose plain, located, error,
 * raw-text or PlainAtom-based construction.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    public abstract class OraTablePartitionDescriptionItem : OraCompound
    {
        public const string NodeName = "TablePartitionDescriptionItem";

        #region GeneratedMembers

        #region Constructors
        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDescriptionItem(int __filler)
            : base(__filler = 0) // this dummy parameter gets optimized away, and it's needed to distinguish from a wider constructor
        {
        }

        /// <summary>
        /// Forwards the location and error flag unchanged; subclasses decide whether the node
        /// counts as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDescriptionItem(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDescriptionItem(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Always passes isError true, so this form yields error nodes only.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDescriptionItem(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraTablePartitionDescriptionItem(PlainAtom node)
            : base(node)
        { }
        #endregion

        #endregion
    }
}
