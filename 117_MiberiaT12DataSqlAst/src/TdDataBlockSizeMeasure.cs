/*
 * Declares the abstract base for data-block-size measure nodes, which hold one TdKeyword child.
 * Its constructors cover plain, located and error forms, and Copy forwards to an abstract hook so
 * that each subclass produces its own copy.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public abstract
    class TdDataBlockSizeMeasure
        : TdCompound
    {
        /// <summary>
        /// This field is not readonly, unlike the children of the concrete nodes here, so it can be
        /// reassigned after construction.
        /// </summary>
        public TdKeyword Keyword;
        public new const string NodeName = "DataBlockSizeMeasure";

        [ExcludeFromCodeCoverage]
        protected abstract TdDataBlockSizeMeasure CopyDataBlockSizeMeasure(
            ICopyTrackerTokenSource trackerTokenSource
        );

        [ExcludeFromCodeCoverage]
        public TdDataBlockSizeMeasure Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copying is delegated entirely to the subclass override.
            return CopyDataBlockSizeMeasure(trackerTokenSource);
        }

        /// <summary>
        /// Stores Keyword without a null check; the int parameter only distinguishes this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeMeasure(TdKeyword Keyword, int __filler)
            : base(0)
        {
            this.Keyword = Keyword;

        }

        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeMeasure(ref LocationInfo locationInfo, TdKeyword Keyword)
            : base(ref locationInfo, false)
        {
            this.Keyword = Keyword;

        }

        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeMeasure(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeMeasure(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeMeasure(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeMeasure(PlainAtom node)
            : base(node)
        {
        }
    }

}
