using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{    
    /// <summary>
    /// A node that represents a BaseTransaction.
    /// </summary>
    public abstract class SfBaseTransaction : SqlTransactionControlLanguage
    {        
        /// <summary>
        /// The keyword kept in <see cref="Keyword"/> Slot.
        /// </summary>
        public readonly SqlKeyword Keyword;
        
        /// <summary>
        /// The AST name.
        /// </summary>
        public const string NodeName = "BaseTransaction";

        /// <summary>
        ///  A dumb member whose purpose is to ensure that the static constructor of <see cref="SfLanguageServices"/> runs before any instance of <see cref="SfBaseTransaction"/> is created.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Initializes the static members.
        /// </summary>
        static SfBaseTransaction()
        {
            // Ties subclass construction to the SfLanguageServices static setup through this base
            // class.
            InitToken = SfLanguageServices.InitToken;
        }

        /// <summary>
        /// Base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfBaseTransaction(SqlKeyword keyword, int __filler)
            : base(0)
        {
            _ = InitToken;
            // Stored without validation; the concrete subclasses do the null check before calling
            // this constructor.
            Keyword = keyword;
        }
        
        /// <summary>
        /// Base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfBaseTransaction(ref LocationInfo locationInfo, SqlKeyword keyword)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Keyword = keyword;
        }
        
        /// <summary>
        /// Base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfBaseTransaction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // Error nodes leave Keyword null.
            _ = InitToken;
        }

        #region Factory
        
        /// <summary>
        /// Error-valid constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfBaseTransaction(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Error constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfBaseTransaction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Assignment constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfBaseTransaction(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion
        
        /// <summary>
        /// Strongly typed copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract SfBaseTransaction CopyBaseTransaction(ICopyTrackerTokenSource trackerTokenSource);
        
        /// <summary>
        /// Strongly typed copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfBaseTransaction Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Dispatches to the concrete subclass so that the copy keeps its runtime type.
            return CopyBaseTransaction(trackerTokenSource);
        }

        #region ILanguageServices
        
        /// <summary>
        /// Gets the associated service provider.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return SfLanguageServices.Instance;
            }
        }
        #endregion
    }    
}
