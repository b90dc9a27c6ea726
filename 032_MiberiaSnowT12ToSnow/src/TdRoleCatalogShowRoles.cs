/*
 * Builds syntax-tree pieces that stand in for queries on the DBC.ROLEINFOV view. One piece is a
 * SHOW ROLES statement. The other is a derived table that reads the previous query's result
 * through RESULT_SCAN(LAST_QUERY_ID()) and renames its columns to the Teradata ones, so it only
 * means something when it runs right after SHOW ROLES. The remaining predicates recognise the
 * two-part view name and report quoted identifiers, bare names found in the DBC word mapping, and
 * qualified names that have ROLEINFOV before their last part.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;
using static Miberia.Snow.Common.CommonUtils;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// AST builders for the Teradata role-catalog query that has no direct
    /// Snowflake equivalent.
    /// </summary>
    public static class TdRoleCatalogShowRoles
    {
        private const string Dbc = "DBC";
        private const string RoleInfoV = "ROLEINFOV";

        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;

        /// <summary>
        /// Pairs each Teradata column alias with a quoted lowercase SHOW ROLES result column, in
        /// select-list order; a null entry has no counterpart in the result and is emitted as a
        /// NULL literal.
        /// </summary>
        private static readonly (string RoleAlias, string SnowColumn)[] Columns =
        {
            ("RoleName", "\"name\""),
            ("CreatorName", null),
            ("CommentString", "\"comment\""),
            ("CreateTimeStamp", "\"created_on\""),
            ("ExtRole", null),
        };

        public static SqlTableFactor BuildRoleListDerivedTable(
            Sequence<ISqlTableFactorOption> options)
        {
            var selectExprs = new List<SqlExpr>();
            foreach (var (roleAlias, snowColumn) in Columns)
            {
                // For example, ("CreatorName", null) becomes NULL AS CreatorName, and ("RoleName",
                // "\"name\"") becomes "name" AS RoleName.
                SqlExpr target = snowColumn == null
                    ? Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null))
                    : Sql.SingleNameExpr(snowColumn);
                selectExprs.Add(Sql.ExprAlias(target, Sql.AsClause(
                    Sql.SimpleName(roleAlias), aas: true)));
            }

            // Builds the nested calls from the inside out, giving
            // TABLE(RESULT_SCAN(LAST_QUERY_ID())) as the only FROM element.
            var lastQueryId = Sql.FunctionExpr(Sql.SingleNameExpr("LAST_QUERY_ID"));
            var resultScan = Sql.FunctionExpr(Sql.SingleNameExpr("RESULT_SCAN"), Sql.ArgumentList(
                new List<SqlArgumentBase> { Sql.Argument(lastQueryId) }));
            var tableFunction = Sql.TableValuedFunctionCall(
                Sql.SimpleName("TABLE"),
                Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(resultScan) }));
            var fromClause = Sql.FromClause(
                from: true,
                Sequence.Create<SqlFromElement, SqlComma>(tableFunction));
            var select = Sql.Select(Sql.SelectBody(
                startOptions: null,
                Sequence.Create<SqlExpr, SqlComma>(selectExprs),
                Sequence.Create<SqlSelectBodyClause>(fromClause)));

            // Wraps the SELECT in parentheses and attaches the caller's table-factor options
            // unchanged.
            return Sql.DerivedTableFactor(
                Sql.SubQuery(select, lpar: true, rpar: true),
                options);
        }

        public static SfStat BuildShowRolesStatement() =>
            Sf.Stat(Sf.ShowStatement(ShowObjectKind.Roles), semicolon: true);

        public static bool IsRoleCatalogReference(ISqlName name)
        {
            // Needs exactly two dot-separated parts and compares them case-insensitively, so
            // dbc.RoleInfoV matches but X.DBC.ROLEINFOV and ROLEINFOV do not.
            var parts = name.GetName(NameFormat.WithoutComments).Split('.');
            return parts.Length == 2
                && parts[0].Equals(Dbc, StringComparison.OrdinalIgnoreCase)
                && parts[1].Equals(RoleInfoV, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Declines quoted identifiers.
        /// </summary>
        public static bool DeclinesQuotedIdent(SqlIdent ident)
            => TdDerivedTableColumnAliasCanonicalizer.IsQuoted(ident.Text);

        /// <summary>
        /// Declines bare references found in the DBC words mapping.
        /// </summary>
        public static bool DeclinesRenamedCatalogColumn(SqlSingleNameExpr singleName)
            => singleName.Name?.Text != null
                && T12ReservedWordsMapping.DbcWordsDictionary.ContainsKey(singleName.Name.Text);

        public static bool DeclinesRoleCatalogQualifier(
            SqlQualifiedNameExpr qualifiedName)
        {
            var name = qualifiedName.GetName(NameFormat.WithoutComments);
            // A null or empty name is never treated as declined.
            if (string.IsNullOrEmpty(name))
                return false;

            var parts = name.Split('.');
            // The last part is skipped, so a column under the view matches and the view name alone
            // does not; for DBC.ROLEINFOV.RoleName, parts[1] is checked and gives true, while for
            // DBC.ROLEINFOV only "DBC" is checked, giving false.
            for (var i = 0; i < parts.Length - 1; i++)
            {
                if (parts[i].Equals(RoleInfoV, StringComparison.OrdinalIgnoreCase))
                    return true;
            }

            return false;
        }
    }
}
