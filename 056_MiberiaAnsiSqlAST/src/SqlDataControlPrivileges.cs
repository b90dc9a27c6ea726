/*
 * Abstract base for data-control statements that pair a privileges body with a FROM/TO keyword, a
 * comma-separated role list and a sequence of statement options. The option accessors each scan
 * Options for the first entry of one option type. Copying is delegated to the abstract
 * CopyDataControlPrivileges, which each derived node implements.
 */
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Zenletia.Common.Visitor;
namespace Miberia.AnsiSql.AST
{
    public abstract class SqlDataControlPrivileges : SqlDataControlLanguage
    {
        public readonly ISqlPrivilegesBody Privileges;
        /// <summary>
        /// Keyword node that separates the privileges from the roles; Copy takes the keyword kind
        /// as a nullable FromToKeyword value instead of this node.
        /// </summary>
        public readonly SqlFromToKeyword FromTo;
        public readonly Sequence<ISqlDataControlRole, SqlComma> Role;
        public readonly Sequence<ISqlDataControlStatementOption> Options;
        public const string NodeName = "DataControlPrivileges";

        /// <summary>
        /// Derived classes build their own node kind here; every argument arrives as passed to
        /// Copy, including nulls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract SqlDataControlPrivileges CopyDataControlPrivileges(
            ISqlPrivilegesBody privileges,
            FromToKeyword? fromTo,
            Sequence<ISqlDataControlRole, SqlComma> role,
            Sequence<ISqlDataControlStatementOption> options,
            ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// Each of these accessors returns the first option of its type, or null when Options holds
        /// none. For example, options [AsClause, WithGrant] gives WithGrant() the second entry and
        /// WithHierarchy() null.
        /// </summary>
        public SqlWithHierarchyOption WithHierarchy()
        {
            return Options.FirstOrDefault(option => option is SqlWithHierarchyOption) as SqlWithHierarchyOption;
        }

        public SqlWithGrantOption WithGrant()
        {
            return Options.FirstOrDefault(option => option is SqlWithGrantOption) as SqlWithGrantOption;
        }

        public SqlGrantedByGrantor GrantedBy()
        {
            return Options.FirstOrDefault(option => option is SqlGrantedByGrantor) as SqlGrantedByGrantor;
        }

        public SqlAsClause AsClause()
        {
            return Options.FirstOrDefault(option => option is SqlAsClause) as SqlAsClause;
        }

        public SqlRevokeOperationOption RevokeOperation()
        {
            return Options.FirstOrDefault(option => option is SqlRevokeOperationOption) as SqlRevokeOperationOption;
        }

        /// <summary>
        /// Stores all four members with no null checks; the int argument is not read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDataControlPrivileges(
            ISqlPrivilegesBody privileges,
            SqlFromToKeyword fromTo,
            Sequence<ISqlDataControlRole, SqlComma> role,
            Sequence<ISqlDataControlStatementOption> options,
            int __filler)
            : base(0)
        {
            Privileges = privileges;
            FromTo = fromTo;
            Role = role;
            Options = options;
        }

        [ExcludeFromCodeCoverage]
        protected SqlDataControlPrivileges(ref LocationInfo locationInfo, ISqlPrivilegesBody privileges, SqlFromToKeyword fromTo, Sequence<ISqlDataControlRole, SqlComma> role, Sequence<ISqlDataControlStatementOption> options)
            : base(ref locationInfo, false)
        {
            Privileges = privileges;
            FromTo = fromTo;
            Role = role;
            Options = options;
        }

        /// <summary>
        /// Error-node constructors: the members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDataControlPrivileges(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlDataControlPrivileges(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected SqlDataControlPrivileges(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlDataControlPrivileges(PlainAtom node) : base(node) { }

        /// <summary>
        /// Passes every argument to the derived override as is; the defaults are null, and how a
        /// null is treated is decided by that override.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDataControlPrivileges Copy(
            ISqlPrivilegesBody privileges = default,
            FromToKeyword? fromTo = default,
            Sequence<ISqlDataControlRole, SqlComma> role = default,
            Sequence<ISqlDataControlStatementOption> options = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            return CopyDataControlPrivileges(privileges, fromTo, role, options, trackerTokenSource);
        }
    }
}
