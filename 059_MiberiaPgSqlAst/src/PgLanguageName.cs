/*
 * Abstract PostgreSQL-dialect syntax node for a language name, built on the shared SQL
 * language-name node. Each protected constructor passes its arguments to the matching base
 * constructor, then reads the static InitToken, which the static constructor copies from
 * PgLanguageServices.InitToken. Services ties every instance to PgLanguageServices.Instance.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Generated from the grammar rule:
    /// LanguageName :
    /// {
    /// }
    /// </summary>
    public abstract class PgLanguageName : SqlLanguageName
    {
        /// <summary>
        /// Node kind name, as a compile-time constant.
        /// </summary>
        public const string NodeName = "LanguageName";

        static readonly Nil InitToken;

        #region Constructor (isError)

        /// <summary>
        /// The filler argument is ignored, and the base always receives 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgLanguageName(int __filler)
            : base(0)
        {
            var __x = InitToken;
        }

        #endregion

        #region Constructor (loc, isError)

        [ExcludeFromCodeCoverage]
        protected PgLanguageName(
            ref LocationInfo locationInfo,
            bool isError)
            : base(
                ref locationInfo,
                isError)
        {
            var __x = InitToken;
        }

        #endregion

        #region Constructor (isError)

        [ExcludeFromCodeCoverage]
        protected PgLanguageName(Sequence<PlainAtom> text)
            : base(text)
        {
            var __x = InitToken;
        }

        #endregion

        #region Constructor (dummy for creating __missing element)

        /// <summary>
        /// Builds a placeholder node at the given location, always marked as an error because true
        /// is passed to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgLanguageName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var __x = InitToken;
        }

        #endregion

        #region Constructor (serialization)

        [ExcludeFromCodeCoverage]
        protected PgLanguageName(PlainAtom node) : base(node)
        {
            var __x = InitToken;
        }

        #endregion

        #region Language Services

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

        #endregion

        /// <summary>
        /// Runs once, before the first instance is built or a static member is used, so every
        /// constructor reads an InitToken that is already set.
        /// </summary>
        static PgLanguageName()
        {
            InitToken = PgLanguageServices.InitToken;
        }
    }
}
