/*
 * Declares an abstract base for the case-specific keyword node. It adds no fields and forwards
 * each constructor form to TdCompound, so subclasses can create checked, error or raw-text nodes.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;


    [SuppressMessage("Microsoft.Naming", "CA1720")]
    [SuppressMessage("Microsoft.Naming", "CA1724")]
    public abstract class TdCaseSpecificKeywordAbstract : TdCompound
    {
        public const string NodeName = "CaseSpecificKeywordAbstract";

        [ExcludeFromCodeCoverage]
        protected TdCaseSpecificKeywordAbstract(int __filler) :
            base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCaseSpecificKeywordAbstract(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCaseSpecificKeywordAbstract(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// This form always passes true to the base, so it builds an error node from the location
        /// alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCaseSpecificKeywordAbstract(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdCaseSpecificKeywordAbstract(PlainAtom node) : base(node) { }
    }
}
