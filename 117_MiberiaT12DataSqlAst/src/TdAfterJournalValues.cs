/*
 * Abstract base node for the AFTER JOURNAL value forms of the syntax tree;
 * TdAfterJournalValuesEnums and TdAfterJournalValuesNotLocal derive from it and reuse these
 * constructors. It holds no members of its own, and every constructor forwards straight to
 * TdCompound.
 */
using Miberia.T12Data.Sql;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdAfterJournalValues : TdCompound
    {
        public const string NodeName = "AfterJournalValues";

        #region Constructors

        [ExcludeFromCodeCoverage]
        protected TdAfterJournalValues(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAfterJournalValues(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAfterJournalValues(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// This location-only form always passes isError true, so it produces an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAfterJournalValues(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAfterJournalValues(PlainAtom node)
            : base(node)
        {
        }

        #endregion
    }
}
