/*
 * Abstract base shared by Create Table option nodes such as the LOG and MERGEBLOCKRATIO options.
 * It declares no members and passes each constructor straight to TdOption.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdTableOption : TdOption
    {
        public new const string NodeName = "TableOption";

        #region Constructors

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTableOption(int __filler)
            : base(0)
        {

        }
        // Error control constructor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTableOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTableOption(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        /// <summary>
        /// The single-argument location constructor makes an error node by passing true as isError.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTableOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
		[ExcludeFromCodeCoverage]
        protected TdTableOption(PlainAtom node)
            : base(node)
        {
        }
        #endregion
    }
}
