namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;

    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Tools;

    using Miberia.AnsiSql.AST;
    using SnowFlake.Common.Script.Ast;
    
    /// <summary>
    /// A node that represents a TdBaseIsolatedLoading.
    /// 
    /// </summary>
    /// <subgroup>Ast\Terminal</subgroup>
    public abstract class TdBaseIsolatedLoading : SqlStat, IT12DataAst
    {
        #region Children 

        /// <summary>
        /// The optional Concurrent keyword 
        /// </summary>
        public readonly Option<TdKeyword> Concurrent;

        /// <summary>
        /// The Isolated keyword; it is required, while Concurrent is optional.
        /// </summary>
        public readonly TdKeyword Isolated;

        /// <summary>
        /// The Loading keyword 
        /// </summary>
        public readonly TdKeyword Loading;

        /// <summary>
        /// The For keyword 
        /// </summary>
        public readonly SqlKeyword For;

        /// <summary>
        /// The QUERY_BAND keyword that precedes QueryBandValue.
        /// </summary>
        public readonly TdKeyword Query_Band;

        /// <summary>
        /// The query band value 
        /// </summary>
        public readonly SqlLiteralExpr QueryBandValue;

        #endregion
        #region Members

        /// <summary>
        /// The name of the node.
        /// </summary>
        public const string NodeName = "BaseIsolatedLoading";
        /// <summary>
        /// Read in every constructor so that TdLanguageServices.InitToken is touched first.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Ensures the language services are initialized when this type is first used.
        /// </summary>
        static TdBaseIsolatedLoading()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Constructs a modified copy from this instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected abstract TdBaseIsolatedLoading CopyBaseIsolatedLoading(bool? concurrent, SqlLiteralExpr queryBandValue, ICopyTrackerTokenSource trackerTokenSource);

        #region Construction

        /// <summary>
        /// Private constructor for non-error instances.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
        protected TdBaseIsolatedLoading(Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, SqlKeyword @for, TdKeyword query_Band, SqlLiteralExpr queryBandValue, int __filler)
            : base(0)
        {
            // Forces static initialization before the fields are set.
            _ = InitToken;
            // The fields are stored without null checks; validation, if any, belongs to the
            // derived types.
            this.Concurrent = concurrent;
            this.Isolated = isolated;
            this.Loading = loading;
            this.For = @for;
            this.Query_Band = query_Band;
            this.QueryBandValue = queryBandValue;
        }

        /// <summary>
        /// Private constructor for non-error instances with explicit location information.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
        protected TdBaseIsolatedLoading(ref LocationInfo locationInfo, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, SqlKeyword @for, TdKeyword query_Band, SqlLiteralExpr queryBandValue)
            : base(ref locationInfo, false)
        {
            // Same static-initialization touch as the constructor without a location.
            _ = InitToken;
            this.Concurrent = concurrent;
            this.Isolated = isolated;
            this.Loading = loading;
            this.For = @for;
            this.Query_Band = query_Band;
            this.QueryBandValue = queryBandValue;
        }                                

        /// <summary>
        /// Private constructor for error instances.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
        protected TdBaseIsolatedLoading(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // Error instances leave every child field unset.
            _ = InitToken;
        }

        /// <summary>
        /// Private constructor for list error instances.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
        protected TdBaseIsolatedLoading(Sequence<PlainAtom> text)
            : base(text)
        {
            // Error instances leave every child field unset.
            _ = InitToken;
        }

        /// <summary>
        /// Private constructor for extended error;
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
        protected TdBaseIsolatedLoading(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true)
        {
            // Error instances leave every child field unset.
            _ = InitToken;
        }

        /// <summary>
        /// Private constructor for simple error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
        protected TdBaseIsolatedLoading(PlainAtom node) : base(node)
        {
            // Error instances leave every child field unset.
            _ = InitToken;
        }
        
        #endregion        
        #region Construction

        /// <summary> 
        /// Constructs a modified copy from this instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdBaseIsolatedLoading Copy(bool? concurrent = null, SqlLiteralExpr queryBandValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only Concurrent and QueryBandValue can be changed; a null concurrent presumably
            // keeps the current option, and the subclass decides how to rebuild the node.
            return CopyBaseIsolatedLoading(concurrent, queryBandValue, trackerTokenSource);
        }
        #endregion       
                         
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] 
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
    }
}
