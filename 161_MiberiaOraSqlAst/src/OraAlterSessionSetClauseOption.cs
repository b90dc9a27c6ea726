/*
 * Abstract base for the nodes that follow SET in an ALTER SESSION set clause, tying each of them
 * to OraLanguageServices through Services and a static InitToken.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraAlterSessionSetClauseOption : SqlCompound
    {
        public const string NodeName = "AlterSessionSetClauseOption";
        private static readonly Nil InitToken;

        #region Constructors
        [ExcludeFromCodeCoverage]
        protected OraAlterSessionSetClauseOption(int __filler)
            : base(0)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected OraAlterSessionSetClauseOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected OraAlterSessionSetClauseOption(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected OraAlterSessionSetClauseOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected OraAlterSessionSetClauseOption(PlainAtom node) : base(node) { _ = InitToken; }
        /// <summary>
        /// Reads OraLanguageServices.InitToken, so that class is initialized before the first node
        /// of this type is built. The discards in each constructor only reference the stored token.
        /// </summary>
        static OraAlterSessionSetClauseOption()
        {
            InitToken = OraLanguageServices.InitToken;
        }
        #endregion

        /// <summary>
        /// Every derived option reports the same shared OraLanguageServices instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
    }
}
