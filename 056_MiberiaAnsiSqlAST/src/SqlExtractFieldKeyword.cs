/*
 * Abstract compound-node base that holds one SqlKeyword child and leaves copying to derived
 * classes. Its constructors store the keyword without a null check, mark location-based nodes as
 * error or non-error through the base, and build error nodes from plain atom text. The public Copy
 * is a fixed entry point that forwards to the abstract CopyExtractFieldKeyword, so each subclass
 * supplies its own copy while callers still get a SqlExtractFieldKeyword.
 */
namespace Miberia.AnsiSql.AST
{
    public abstract class SqlExtractFieldKeyword : SqlExtractKeywordBase
    {
        /// <summary>
        ///   This field stores the Keyword related to this instance
        /// </summary>
        public readonly SqlKeyword Keyword;
        /// <summary>
        ///   Node Name
        /// </summary>
        public const string NodeName = "ExtractFieldKeyword";


        #region ctor(super, member)

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExtractFieldKeyword(SqlKeyword keyword, int __filler)  : base(0)
        {
            #region Check Parameters
            
            #endregion
            #region Set Properties
            
            this.Keyword = keyword;
            
            
            #endregion
        }
        #endregion
        #region ctor(locationInfo)

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExtractFieldKeyword(ref global::Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword keyword)
            : base(ref locationInfo, false)
        {
            #region Check Parameters
            
            
            #endregion
            #region Set Properties
            
            this.Keyword = keyword;
            
            #endregion
        }
        #endregion
        #region ctor(error)

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExtractFieldKeyword(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        #endregion
        #region ctor(text)

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExtractFieldKeyword(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }
        #endregion
        #region ctor(locationInfo)

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExtractFieldKeyword(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        #endregion
        #region ctor(Text)

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlExtractFieldKeyword(global::Zenletia.Common.AST.PlainAtom node)
            : base(node)
        { }
        #endregion


        #region Copy

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlExtractFieldKeyword Copy(
        
            global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
          // Passes the token source on unchanged; the derived override decides what the copy
          // contains.
          return this.CopyExtractFieldKeyword(
              trackerTokenSource: trackerTokenSource
          );
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected abstract SqlExtractFieldKeyword CopyExtractFieldKeyword(
        
            global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource
        );
        #endregion


    }
}
