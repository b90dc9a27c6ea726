/*
 * Abstract base for SET statement nodes that holds the SET keyword and the assignment operator
 * shared by every variant. Copying is delegated to each concrete subclass through CopySet.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    // SNOW_FLAKE language abstract nodes
    public abstract class SfSet : SqlDataDefinitionLanguage
    {
        /// <summary>
        /// Shared children; subclasses add the rest of the statement and decide how the slots are
        /// ordered.
        /// </summary>
        public readonly SqlKeyword Set;
        public readonly SqlOperator Assign;

        /// <summary>
        /// The unique Ast node type interface name
        /// </summary>
        public const string NodeName = "Set";

        /// <summary>
        /// Constructors touch this field so that the static constructor, which reads
        /// SfLanguageServices.InitToken, has run before any node exists.
        /// </summary>
        private static readonly Nil InitToken;

        static SfSet()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        /// <summary>
        /// Each subclass must produce a copy of its own concrete type, including these base
        /// members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected abstract SfSet CopySet(ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// The int parameter only separates this overload from the other constructors; it assigns
        /// the members without checking them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfSet(SqlKeyword set, SqlOperator assign, int __filler) : base(0)
        {
            _ = InitToken;
            this.Set = set;
            this.Assign = assign;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfSet(ref LocationInfo locationInfo, SqlKeyword set, SqlOperator assign) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Set = set;
            this.Assign = assign;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfSet(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfSet(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfSet(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfSet(PlainAtom node): base(node) { _ = InitToken; }

        /// <summary>
        /// Public entry point that forwards to the subclass's CopySet, so callers get a correctly
        /// typed copy without knowing which variant they hold.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfSet Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return this.CopySet(trackerTokenSource);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SfLanguageServices.Instance; } }
    }
}
