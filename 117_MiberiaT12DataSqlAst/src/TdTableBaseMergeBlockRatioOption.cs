/*
 * Abstract middle layer for MERGEBLOCKRATIO table options in the Create Table grammar. It adds no
 * members and passes each constructor straight to TdTableOption, so concrete ratio options such as
 * TdTableMergeBlockRatioOption reach the table-option chain through it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    [Category("DDL Content")]
    [GrammarElement("[Create Table] MERGEBLOCKRATIO")]
    public abstract class TdTableBaseMergeBlockRatioOption : TdTableOption
    {
        public new const string NodeName = "TableBaseMergeBlockRatioOption";

        #region Constructors

        /// <summary>
        /// The int argument is not used; base always receives 0 on this path for well-formed nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTableBaseMergeBlockRatioOption(int __filler)
            : base(0)
        {

        }
        // Error control constructor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTableBaseMergeBlockRatioOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTableBaseMergeBlockRatioOption(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        /// <summary>
        /// Shortcut for an error node: it calls the two-argument base constructor with isError set
        /// to true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdTableBaseMergeBlockRatioOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
		[ExcludeFromCodeCoverage]
        protected TdTableBaseMergeBlockRatioOption(PlainAtom node)
            : base(node)
        {
        }
        #endregion
    }
}
