/*
 * Serves as the abstract base of the keyword-holding cursor option nodes. It stores their one
 * Keyword field, forwards the public Copy to each subclass's typed copy, and reports T-SQL
 * language services.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public abstract class TSqlCursorReadScroll : SqlCursorOption, ITSqlAst
    {
        /// <summary>
        /// Assigned only by the two keyword constructors; the error, text and atom constructors
        /// leave it null.
        /// </summary>
        public readonly TSqlKeyword Keyword;
        private static readonly Nil InitToken;
        public const string NodeName = "CursorReadScroll";

        protected abstract TSqlCursorReadScroll CopyCursorReadScroll(ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// Dispatches to the subclass override, so the result's runtime type matches the original
        /// node's.
        /// </summary>
        public TSqlCursorReadScroll Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyCursorReadScroll(trackerTokenSource);
        }


        /// <summary>
        /// Stores the keyword without a null check; the validating subclass constructors check
        /// first. Every constructor reads InitToken into a local.
        /// </summary>
        protected TSqlCursorReadScroll(TSqlKeyword keyword, int __filler) : base(0) { 
            var __initToken = InitToken;
            Keyword = keyword;
        }
        /// <summary>
        /// The base receives false here, marking a normal node rather than an error node.
        /// </summary>
        protected TSqlCursorReadScroll(ref LocationInfo locationInfo, TSqlKeyword keyword) : base(ref locationInfo, false) {
            var __initToken = InitToken;
            Keyword = keyword;
        }

        protected TSqlCursorReadScroll(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            var __initToken = InitToken;
        }
        protected TSqlCursorReadScroll(Sequence<PlainAtom> text) : base(text) {
            var __initToken = InitToken;
        }

        protected TSqlCursorReadScroll(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            var __initToken = InitToken;
        }

        protected TSqlCursorReadScroll(PlainAtom node) : base(node) {
            var __initToken = InitToken;
        }
        public override LanguageServices Services
        {
            get { return TSqlLanguageServices.Instance; }
        }
        /// <summary>
        /// Takes InitToken from TSqlLanguageServices, so that type's static initialization has run
        /// before any node of this family is constructed.
        /// </summary>
        static TSqlCursorReadScroll()
        {
            InitToken = TSqlLanguageServices.InitToken;

        }
    } //End of class TSqlCursorReadScroll
}
