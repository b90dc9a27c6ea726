/*
 * Abstract base for the alternatives of IsolatedLoadingPurposeValue; TdIsolatedLoadingPurpose
 * holds it as its Value child, and TdIsolatedLoadingAll extends it. It adds no children. Each
 * constructor only forwards to TdCompound, giving subclasses the plain, located, error and
 * text-based construction paths.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// <syntax rule="IsolatedLoadingPurposeValue">
    /// abstract nonterminal IsolatedLoadingPurposeValue
    /// </syntax>
    /// </summary>
    public abstract class TdIsolatedLoadingPurposeValue : TdCompound
    {
        public new const string NodeName = "IsolatedLoadingPurposeValue";

        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingPurposeValue(int __filler)
            : base(0)
        {
        }



        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingPurposeValue(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            /* empty child constructor */
        }

        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingPurposeValue(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node shortcut that always passes isError as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingPurposeValue(ref LocationInfo locationInfo)
            : this(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingPurposeValue(PlainAtom node)
            : base(node)
        {
        }





    }
}
