/*
 * Abstract base for Oracle ALTER TABLE property clauses, derived from SqlAlterTableAction and
 * marked IOraAst; OraAlterTablePropertiesSequence derives from it. It declares no members of its
 * own. Its constructors pass location, error flag, raw text or an atom to the base. Each one also
 * reads InitToken, which ties construction to the static initializer that fetches
 * OraLanguageServices.InitToken.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// OraAlterTableProperties
    /// Represents a SQL statement: OraAlterTableProperties
    /// </summary>
    ///
    /// ASTGEN-Ignore-Line //INFO: this is the abstract class that represent to alter table clauses base
    public abstract partial class OraAlterTableProperties : SqlAlterTableAction, IOraAst
    {
        public const string NodeName = @"AlterTableProperties";

        private static readonly Nil InitToken;

        /// <summary>
        /// Copying OraLanguageServices.InitToken here means that member is evaluated before the
        /// first instance of any subclass is created.
        /// </summary>
        static OraAlterTableProperties()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterTableProperties(int __filler)
            : base(0)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterTableProperties(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterTableProperties(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }


        /// <summary>
        /// Error-node form: unlike the overload that takes isError, this one always passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterTableProperties(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }


        [ExcludeFromCodeCoverage]
        protected OraAlterTableProperties(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }


        /// <summary>
        /// Every subclass inherits this, so each resolves its language services to
        /// OraLanguageServices.Instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;
    }
}
