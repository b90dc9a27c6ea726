/*
 * Abstract base for locking prepositions. It stores the single keyword child shared by derived
 * nodes and leaves slots, node type and serialization to them. Its constructors mirror those of
 * derived types, and the error and text forms leave Keyword null.
 */
#pragma warning disable CS0108
#pragma warning disable CS0114
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// TdLockingPreposition Data structure definition.
    /// </summary>
    public abstract class TdLockingPreposition : TdCompound
    {
        /// <summary>
        /// Child node: Keyword
        /// </summary>
        public readonly SqlKeyword Keyword;

        /// <summary>
        /// Node Type name.
        /// </summary>
        public const string NodeName = "LockingPreposition";

#pragma warning restore CS0108
#pragma warning restore CS0114

        /// <summary>
        /// Plain assignment with no null check; the int only separates this overload. Any null
        /// check happens in the derived constructor before this runs.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLockingPreposition(SqlKeyword keyword, int __filler) : base(0)
        {
            this.Keyword = keyword;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLockingPreposition(ref LocationInfo locationInfo, SqlKeyword keyword) : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLockingPreposition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLockingPreposition(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLockingPreposition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLockingPreposition(PlainAtom node) : base(node) { }

        /// <summary>
        /// Each derived type returns a copy of its own type here, so callers holding the base type
        /// still get the right kind of node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected abstract TdLockingPreposition CopyLockingPreposition(ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// Not virtual: TdLockingForPreposition hides it with its own Copy and routes this one
        /// through CopyLockingPreposition, so a call through either reference type produces the
        /// same copy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdLockingPreposition Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyLockingPreposition(trackerTokenSource);
        }
    }
}
