using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Represents the 'ColumnsPartitioning' ast node
    /// </summary>
    /// <para>CST contain information about the file path, the character positions in the source code and
    /// other information of the input file.</para>
    public abstract class TdColumnsPartitioning
        : TdCompound
    {
        /// <summary>The name of this ast ndoe.</summary>
        public const string NodeName = "ColumnsPartitioning";

        #region Constructors
        /// <summary>
        /// Abstract base with no members of its own; each constructor only forwards to TdCompound
        /// so concrete partitioning nodes keep the same set of construction paths.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdColumnsPartitioning(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdColumnsPartitioning(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdColumnsPartitioning(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// The location-only overload always creates an error node, passing isError as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdColumnsPartitioning(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdColumnsPartitioning(PlainAtom node)
            : base(node)
        {
        }
        #endregion
    }
}
