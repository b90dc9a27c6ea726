using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Node that represents a a WITH DELETE/INSERT portion of a statement.
    /// </summary>
    public abstract class TdWithInsertDelete : SqlCompound, IT12DataAst
    {
        public readonly SqlKeyword With;
        public const string NodeName = "WithInsertDelete";
        private static readonly Nil InitToken;

        /// <summary>
        /// Touching InitToken in every constructor makes TdLanguageServices initialize before any
        /// derived node is built.
        /// </summary>
        static TdWithInsertDelete()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Implements the deep copy of the node.
        /// </summary>
        /// <param name="trackerTokenSource">Optional copy tracker token source.</param>
        /// <returns>The copy of the current node.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected abstract TdWithInsertDelete CopyWithInsertDelete(ICopyTrackerTokenSource trackerTokenSource);

        #region Constructor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWithInsertDelete(SqlKeyword @with, int __filler) :
            base(0)
        {
            _ = InitToken;
            this.With = @with;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWithInsertDelete(ref LocationInfo locationInfo, SqlKeyword with) :
            base(ref locationInfo, false)
        {
            _ = InitToken;
            this.With = with;
        }
        #endregion

        #region Error support
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWithInsertDelete(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWithInsertDelete(Sequence<PlainAtom> text) :
            base(text)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWithInsertDelete(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        #endregion

        /// <summary>
        /// Builds a node representing a piece of text that could not be analyzed.
        /// </summary>
        /// <param name="node">The node representing an atom that is the source of the error.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWithInsertDelete(PlainAtom node) :
            base(node)
        {
            _ = InitToken;
        }

        #region Copy
        /// <summary>
        /// Deep copy this ast and all children
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdWithInsertDelete Copy(ICopyTrackerTokenSource trackerTokenSource = null) => CopyWithInsertDelete(trackerTokenSource);
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;
    }
}
