/*
 * Abstract base for Oracle column clauses used as alter-table actions, derived from
 * SqlAlterTableAction and marked IOraAst; OraAlterVarrayColProperties derives from it. Its
 * constructors only forward to the base and read InitToken. Services points every subclass to
 * OraLanguageServices.Instance.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// OraColumnClauses
    /// Represents a SQL statement: OraColumnClauses
    /// </summary>
    ///
    /// ASTGEN-Ignore-Line //INFO: Use to extend the capacity of alter column type
    public abstract partial class OraColumnClauses : SqlAlterTableAction, IOraAst
    {
        public const string NodeName = @"ColumnClauses";

        private static readonly Nil InitToken;

        static OraColumnClauses()
        {
            // Copying OraLanguageServices.InitToken here ensures that member is evaluated before
            // any OraColumnClauses instance is created.
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// The int argument only selects this overload; the base always receives 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraColumnClauses(int __filler)
            : base(0)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraColumnClauses(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraColumnClauses(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }


        /// <summary>
        /// Error-node form, with isError fixed to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraColumnClauses(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }


        [ExcludeFromCodeCoverage]
        protected OraColumnClauses(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }


        /// <summary>
        /// Inherited by every subclass, so all of them resolve their language services to
        /// OraLanguageServices.Instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;
    }
}
