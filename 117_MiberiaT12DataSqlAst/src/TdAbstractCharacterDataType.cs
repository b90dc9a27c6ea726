/*
 * Holds the members that Teradata character data type nodes share: a type keyword, a SET keyword
 * and a server character set. Copying is left to subclasses: the public Copy forwards to the
 * abstract CopyAbstractCharacterDataType, so each derived node decides how a replacement server
 * character set is applied.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Node that represents Abstract Character Data Type in Teradata.
    /// </summary>
    public abstract class TdAbstractCharacterDataType : TdCompound
    {
        #region Members

        public readonly SqlKeyword Keyword;
        public readonly SqlKeyword Set;
        public readonly TdServerCharacterSet ServerCharacterSet;
        public const string NodeName = "AbstractCharacterDataType";

        #endregion

        #region Constructors

        /// <summary>
        /// Field-setting constructor that stores the members exactly as given, with no null check.
        /// Callers that need validation must check before chaining here. The int parameter only
        /// gives this constructor a signature distinct from the others.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAbstractCharacterDataType(SqlKeyword keyword, SqlKeyword set, TdServerCharacterSet serverCharacterSet, int __filler): base(0)
        {
            this.Keyword = keyword;
            this.Set = set;
            this.ServerCharacterSet = serverCharacterSet;
        }
        #endregion

        #region Error constructors

        /// <summary>
        /// Keeps the members and a source location, but passes false to the base so the node is not
        /// flagged as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAbstractCharacterDataType(ref LocationInfo locationInfo, SqlKeyword keyword, SqlKeyword set, TdServerCharacterSet serverCharacterSet)
            : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            this.Set = set;
            this.ServerCharacterSet = serverCharacterSet;
        }

        /// <summary>
        /// Passes the caller's isError flag straight to the base and leaves all three members
        /// unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAbstractCharacterDataType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAbstractCharacterDataType(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// The location-only form always passes true, so it produces an error node with no members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAbstractCharacterDataType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAbstractCharacterDataType(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Copy

        #region Deep copy

        /// <summary>
        /// Non-virtual entry point: the concrete copy logic lives in each subclass's
        /// CopyAbstractCharacterDataType, which receives both arguments unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAbstractCharacterDataType Copy(
            TdServerCharacterSet serverCharacterSet = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyAbstractCharacterDataType(serverCharacterSet, trackerTokenSource);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected abstract TdAbstractCharacterDataType CopyAbstractCharacterDataType(
            TdServerCharacterSet serverCharacterSet,
            ICopyTrackerTokenSource trackerTokenSource);
        #endregion

        #endregion
    }
}
