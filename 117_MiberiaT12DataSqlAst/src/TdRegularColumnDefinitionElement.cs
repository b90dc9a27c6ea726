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
    public abstract class TdRegularColumnDefinitionElement : SqlCompound, IT12DataAst
    {
        /// <summary>
        /// The name of the AST node.
        /// </summary>
        public new const string NodeName = "RegularColumnDefinitionElement";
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
        protected TdRegularColumnDefinitionElement(int __filler) : base(0)
        { _ = InitToken; }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdRegularColumnDefinitionElement(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        { _ = InitToken; }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdRegularColumnDefinitionElement(Sequence<PlainAtom> text) : base(text)
        { _ = InitToken; }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdRegularColumnDefinitionElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { _ = InitToken; }

        /// <summary/>
        [ExcludeFromCodeCoverage]
        protected TdRegularColumnDefinitionElement(PlainAtom node) : base(node)
        { _ = InitToken; }

        /* #endregion Constructors */
        /* #region Methods */

        static TdRegularColumnDefinitionElement()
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
            // Every column-definition element reports the same language services instance,
            // whatever its concrete subtype.
            get { return TdLanguageServices.Instance; }
        }

        /* #endregion Overridden methods */
        /* #endregion Methods */
    }
}
