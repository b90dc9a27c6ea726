/*
 * Defines the abstract base of the Td query band option node, which holds three readonly children:
 * the Query_Band keyword, the Equal operator and the NameValuePairs literal. The two member
 * constructors set all three; the other constructors build nodes without them from an error
 * location, from raw text or from a PlainAtom. Copy hands its work to the abstract
 * CopyQueryBandBase, so each derived class decides how the copy is built.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    public abstract partial class TdQueryBandBase : TdOption
    {
        /// <summary>
        /// The three readonly children are assigned only by the two member constructors; every
        /// other constructor leaves them null.
        /// </summary>
        public readonly TdKeyword Query_Band;
        public readonly SqlOperator Equal;
        public readonly SqlLiteral NameValuePairs;
        public const string NodeName = "QueryBandBase";
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected abstract TdQueryBandBase CopyQueryBandBase(global::Miberia.AnsiSql.AST.SqlLiteral nameValuePairs, ICopyTrackerTokenSource trackerTokenSource);
        /// <summary>
        /// Only the name-value literal can be passed in; the keyword, the operator and the handling
        /// of a null (default) nameValuePairs are left to the derived CopyQueryBandBase.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdQueryBandBase Copy(global::Miberia.AnsiSql.AST.SqlLiteral nameValuePairs = default(global::Miberia.AnsiSql.AST.SqlLiteral), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return this.CopyQueryBandBase(nameValuePairs, trackerTokenSource);
        }
        /// <summary>
        /// The __filler argument is never read; it only gives this member constructor a signature
        /// of its own, and 0 goes to the base in place of a location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryBandBase(global::Miberia.T12Data.Sql.Ast.TdKeyword query_Band, global::Miberia.AnsiSql.AST.SqlOperator equal, global::Miberia.AnsiSql.AST.SqlLiteral nameValuePairs, int __filler)
        : 
        base(0)
        {
            this.Query_Band = query_Band;
            this.Equal = equal;
            this.NameValuePairs = nameValuePairs;
        }
        /// <summary>
        /// Passes isError false to the base, so a node built with a location and all three children
        /// is a normal node.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryBandBase(ref LocationInfo locationInfo, global::Miberia.T12Data.Sql.Ast.TdKeyword query_Band, global::Miberia.AnsiSql.AST.SqlOperator equal, global::Miberia.AnsiSql.AST.SqlLiteral nameValuePairs)
        : 
        base(ref locationInfo, false)
        {
            this.Query_Band = query_Band;
            this.Equal = equal;
            this.NameValuePairs = nameValuePairs;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryBandBase(ref LocationInfo locationInfo, bool isError)
        : 
        base(ref locationInfo, isError)
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryBandBase(Sequence<PlainAtom> text)
        : 
        base(text)
        {
        }
        /// <summary>
        /// Passes isError true to the base, so a node built from a location alone is an error node
        /// and has no children set.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryBandBase(ref LocationInfo locationInfo)
        : 
        base(ref locationInfo, true)
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryBandBase(global::Zenletia.Common.AST.PlainAtom node)
        :
        base(node)
        {
        }
    }
}
