/*
 * Defines the abstract base for the on-null option nodes. It holds the shared Option_ keyword and
 * routes Copy through the abstract CopyOptionOnNull that each subclass implements. Every
 * constructor reads InitToken, and the static constructor fills it from TdLanguageServices, so
 * that class is touched before any node of this kind exists. Services returns the shared
 * TdLanguageServices instance.
 */
#pragma warning disable 1591, 0109, 0114

namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;
    using Miberia.AnsiSql.AST;
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724")]
    public abstract class TdOptionOnNull : SqlCompound, IT12DataAst, ISqlPostArgument
    {
        /// <summary>
        /// Set only by the two non-error constructors; error and raw-text nodes leave it null.
        /// </summary>
        public readonly SqlKeyword Option_; // SqlKeyword
    // members
        public new const string NodeName = "OptionOnNull";
        
        private static readonly Zenletia.Common.Nil InitToken;
        
        [ExcludeFromCodeCoverage]
        protected abstract TdOptionOnNull CopyOptionOnNull(ICopyTrackerTokenSource trackerTokenSource);
        
        /// <summary>
        /// Callers holding the base type still get a subclass-specific copy, because this forwards
        /// to the abstract CopyOptionOnNull.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdOptionOnNull Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return this.CopyOptionOnNull(trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage]
        protected TdOptionOnNull(SqlKeyword option_, int __filler) : 
            base(0)
        {
            // for InitToken check
            _ = InitToken;
            Option_ = option_;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdOptionOnNull(ref LocationInfo locationInfo, SqlKeyword option_)
            : base(ref locationInfo, false)
        {
            // for InitToken check
            _ = InitToken;
            Option_ = option_;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdOptionOnNull(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // for InitToken check
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdOptionOnNull(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        
        [ExcludeFromCodeCoverage]
        protected TdOptionOnNull(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
        /// <summary>
        /// A convenience constructor that may be used to easily create
        /// a missing node and set an original single plain atom as text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOptionOnNull(PlainAtom node) : base(node) { _ = InitToken; }
        /// <summary>
        /// Every subclass reports TdLanguageServices.Instance, since none of the shown subclasses
        /// override this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }
        
        /// <summary>
        /// Reading TdLanguageServices.InitToken here forces that class to initialize no later than
        /// this type's first use.
        /// </summary>
        static TdOptionOnNull()
        {
            InitToken = TdLanguageServices.InitToken;
        }
    }
}
