namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Visitor;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;

    /// <summary>
    /// T12Data ANSI TXT
    /// </summary>
    public abstract class TdRenameAsTo : SqlCompound
    {
        /// <summary>
        /// The name of the AST node.
        /// </summary>
        public new const string NodeName = "RenameAsTo";
        /// <summary>
        /// Holds the shared token so that reaching it in every constructor forces the static
        /// constructor to run before any instance exists.
        /// </summary>
        static readonly Nil InitToken;

        /* #region Properties */

        /* #endregion Properties */
        /* #region Constructors */

        // Broken constructors

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdRenameAsTo(int __filler) : base(0)
        { _ = InitToken; }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdRenameAsTo(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        { _ = InitToken; }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdRenameAsTo(Sequence<PlainAtom> text) : base(text)
        { _ = InitToken; }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdRenameAsTo(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { _ = InitToken; }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdRenameAsTo(PlainAtom node) : base(node)
        { _ = InitToken; }

        /* #endregion Constructors */
        /* #region Methods */

        static TdRenameAsTo()
        {
            // Copies the token from the language services, which ties this type's initialization
            // to that class being initialized first.
            InitToken = TdLanguageServices.InitToken;
        }

        /* #region Overridden methods */





        /// <summary/>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            // Both the AS and the TO forms report the same language services instance.
            get { return TdLanguageServices.Instance; }
        }

        /* #endregion Overridden methods */
        /* #endregion Methods */
    }
}
