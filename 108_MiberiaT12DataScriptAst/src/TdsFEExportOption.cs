/*
 * Abstract base for export-option nodes such as the mode option; it adds no members and only
 * forwards each constructor form, including the int-filler and error-node forms, to the compound
 * base.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Script.Ast
{
    public abstract class TdsFEExportOption : TdsCompound, IAst
    {
        [ExcludeFromCodeCoverage]
        protected TdsFEExportOption(int __filler) : base(default(int)) { }

        [ExcludeFromCodeCoverage]
        protected TdsFEExportOption(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected TdsFEExportOption(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Passes true as the error flag, so nodes built this way are error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFEExportOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsFEExportOption(PlainAtom node) : base(node) { }

        public const string NodeName = "FEExportOption";
    }

}
