/*
 * Turns each named cursor declared at package level into a PACKAGE_CURSOR.CREATE_CURSOR call.
 * IsApplicable selects named cursors in a package cursor scope. ReplaceProceduralScope takes the
 * name and parameters from the original node but the query from the transformed node, then
 * normalizes the query and escapes its quotes. It derives an open definition that carries a
 * _row_num column and substitutes parameter slot tokens into both strings. Finally it records the
 * quoted key and the parameter list in ctx.PackageCursorState and marks the cursor helper as used.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Replaces every package-level cursor declaration in place by a call to
    /// <c>PACKAGE_CURSOR.CREATE_CURSOR</c> that registers the cursor by its
    /// qualified name, its query and its open definition:
    /// <code>
    /// PACKAGE_CURSOR.CREATE_CURSOR(
    ///   '"PKGNAME.CURSORNAME"',
    ///   'SELECT deptno FROM dept WHERE loc = @@location_id@@',
    ///   'SELECT deptno, ROW_NUMBER() OVER (ORDER BY (SELECT NULL)) AS _row_num FROM dept WHERE loc = @@location_id@@');
    /// </code>
    /// <para>
    /// PL/SQL cursor parameters are replaced by their <c>@@name@@</c> slot
    /// tokens, and their names are recorded in the package cursor state.
    /// </para>
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPlPackageCursorDefinitionReplacer :
        OraProceduralScopeReplaceAstDelegate<OraPlCursorDefinition, ISqlTopLevelStatement>
    {
        /// <summary>
        /// Converts the package and cursor names to target identifier form.
        /// </summary>
        private readonly IdentifierConverter _proceduralIdentifierConverter;
        private readonly PackageCursorHelperManager _packageCursorHelperManager;

        [ImportingConstructor]
        public OraPlPackageCursorDefinitionReplacer(
                [Import("Embedded", AllowDefault = true)] ISqlCodeUnitStateHandler embeddedUnitStateHandler,
                [Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter,
                PackageCursorHelperManager packageCursorHelperManager
            ) : base(embeddedUnitStateHandler)
        {
            _proceduralIdentifierConverter = proceduralIdentifierConverter;
            _packageCursorHelperManager = packageCursorHelperManager;
        }

        public override bool PreserveInnerComments => false;

        protected override bool IsApplicable(OraPlCursorDefinition node,
                                             OraToSnowContext context)
        {
            // Unnamed cursors and cursors outside a package cursor scope are left to other
            // replacers.
            return node.CursorNameParameters?.CursorName != null
                && context.IsPackageCursorScope();
        }

        protected override bool ReplaceProceduralScope(OraPlCursorDefinition node,
                                                       OraToSnowContext ctx,
                                                       out ISqlTopLevelStatement result)
        {
            // The original node keeps the source names and parameter declarations, while node
            // holds the already transformed SELECT.
            OraPlCursorDefinition original = (OraPlCursorDefinition)ctx.OriginalNode;
            string packageName = OraPackageVariablesTransformationUtils.FixPackageName(
                _proceduralIdentifierConverter, ctx.GetImplicitHierarchyName());

            string cursorName = _proceduralIdentifierConverter.TransformIdentifierName(
                original.CursorNameParameters.CursorName.GetName(NameFormat.ABCasing),
                out bool _);

            // The key has the form "PKG.CUR", with both names inside one pair of double quotes;
            // the same string is stored in PackageCursorState.
            string quotedName = "\"" + packageName + "." + cursorName + "\"";
            // Comments are stripped before the quotes are doubled, so NormalizeSql still sees
            // literals with single quotes. The doubling lets the query sit inside a SQL string
            // literal.
            string selectQuery = NormalizeSql(
                CommonUtils.PrettyPrint(node.SelectQuery,
                            ctx.CurrentFileLocator,
                            true))
                .Replace("'", "''");

            // Built from the escaped text, so the open definition needs no further quoting.
            string openDefinition = BuildOpenDefinition(selectQuery);

            // Replace cursor parameter names with @@param@@ slot tokens and
            // collect the formal parameter names in order.
            List<string> formalParameters = new List<string>();
            Option<OraPlCursorParameterSeq> parameters = original.CursorNameParameters.CursorParameters;
            if (parameters.HasValue)
            {
                parameters = original.CursorNameParameters.CursorParameters;
                foreach (SqlParameterDeclaration param in parameters.Value.CursorParameters)
                {
                    // Parameters without a name get no slot token and are not recorded.
                    string paramName = param.GetParameterName();
                    if (string.IsNullOrEmpty(paramName))
                    {
                        continue;
                    }

                    // Group 1 matches an escaped string literal (''...'', with '''' inside), which
                    // the replacement leaves intact. The name is replaced only when it does not
                    // follow a letter, digit, underscore or dot and no identifier character
                    // follows it. For example, with p_loc, "loc = p_loc" becomes "loc =
                    // @@p_loc@@", but "t.p_loc" and "p_loc2" are left alone.
                    string pattern = @"(''(?:[^']|'''')*'')|(?<![A-Za-z0-9_.])" + Regex.Escape(paramName) + @"(?![A-Za-z0-9_])";
                    string replacement = "@@" + paramName + "@@";

                    // Matching ignores case, so P_LOC and p_loc both become the token spelled as
                    // the declaration writes it.
                    selectQuery = Regex.Replace(selectQuery,
                        pattern,
                        m => m.Groups[1].Success ? m.Value : replacement,
                        RegexOptions.IgnoreCase);

                    openDefinition = Regex.Replace(openDefinition,
                        pattern,
                        m => m.Groups[1].Success ? m.Value : replacement,
                        RegexOptions.IgnoreCase);
                    // Names are added in declaration order, which is the order stored for the
                    // cursor.
                    formalParameters.Add(paramName);
                }
            }

            SfEmit sf = Sf;
            SqlEmit sql = Sql;

            // Replace the declaration with a PACKAGE_CURSOR.CREATE_CURSOR(...) call.
            result = sf.Stat(
                sql.Call(
                    sql.RoutineInvocation(
                        sql.SimpleName("PACKAGE_CURSOR.CREATE_CURSOR"),
                        sql.ArgumentList(
                            (Sequence<SqlArgumentBase, SqlComma>)new List<SqlArgumentBase>
                            {
                                // The arguments are the quoted key, the escaped query and the open
                                // definition, in that order.
                                sql.Argument(sql.LiteralExpr(quotedName)),
                                sql.Argument(sql.LiteralExpr(selectQuery)),
                                sql.Argument(sql.LiteralExpr(openDefinition))
                            })
                    )));

            // Records that the PACKAGE_CURSOR helper is needed by this output.
            _packageCursorHelperManager.RegisterAsUsed();
            ctx.PackageCursorState.Keys.Add(quotedName);
            if (formalParameters.Count > 0)
            {
                // The key is present in FormalParameters only when at least one named parameter
                // exists.
                ctx.PackageCursorState.FormalParameters[quotedName] = formalParameters;
            }

            return true;
        }

        /// <summary>
        /// Removes -- comments that fall outside single-quoted literals, then collapses whitespace
        /// runs to one space. For example, "SELECT a -- x\n   FROM t" becomes "SELECT a FROM t".
        /// The single spaces let the later searches match " FROM " and " ORDER BY ".
        /// </summary>
        private static string NormalizeSql(string sql)
        {
            string normalized = Regex.Replace(
                sql.Trim(),
                @"('(?:[^']|'')*')|--[^\r\n]*",
                m => m.Groups[1].Success ? m.Value : string.Empty);

            return Regex.Replace(normalized, @"\s+", " ").Trim();
        }

        /// <summary>
        /// Builds the full query definition while preserving a trailing ORDER BY clause
        /// from the SELECT query.
        /// </summary>
        private static string BuildOpenDefinition(string escapedDefinition)
        {
            // The last top-level ORDER BY is moved into the OVER clause. "SELECT a FROM t ORDER BY
            // a DESC" gives the clause "ORDER BY a DESC" and the body "SELECT a FROM t". Without
            // an ORDER BY, the clause ORDER BY (SELECT NULL) is used instead.
            int orderByIdx = FindTopLevelLastIndex(escapedDefinition, " ORDER BY ");
            string orderByClause = orderByIdx >= 0
                ? "ORDER BY " + escapedDefinition.Substring(orderByIdx + " ORDER BY ".Length)
                : "ORDER BY (SELECT NULL)";

            string defWithoutOrderBy = orderByIdx >= 0
                ? escapedDefinition.Substring(0, orderByIdx)
                : escapedDefinition;
            defWithoutOrderBy = defWithoutOrderBy.TrimEnd();

            // A set operation is wrapped so that ROW_NUMBER numbers its whole result
            if (IsSetOperationQuery(escapedDefinition))
            {
                // For "SELECT a FROM t UNION SELECT a FROM u", this yields "SELECT *, ROW_NUMBER()
                // OVER (ORDER BY (SELECT NULL)) AS _row_num FROM (SELECT a FROM t UNION SELECT a
                // FROM u)".
                return $"SELECT *, ROW_NUMBER() OVER ({orderByClause}) AS _row_num FROM ({defWithoutOrderBy})";
            }

            // The column is inserted before the first top-level FROM, so a FROM inside a subquery
            // in the select list is skipped.
            int fromIdx = FindTopLevelFirstIndex(defWithoutOrderBy, " FROM ");
            string rowNumber = $", ROW_NUMBER() OVER ({orderByClause}) AS _row_num";
            if (fromIdx < 0)
            {
                // A query with no top-level FROM gets the column appended at the end.
                return defWithoutOrderBy + rowNumber;
            }

            return defWithoutOrderBy.Substring(0, fromIdx) + rowNumber + defWithoutOrderBy.Substring(fromIdx);
        }

        private static bool IsSetOperationQuery(string query)
        {
            // Only operators at parenthesis depth zero count, so a UNION inside a subquery does
            // not cause wrapping.
            return FindTopLevelFirstIndex(query, " UNION ") >= 0
                || FindTopLevelFirstIndex(query, " INTERSECT ") >= 0
                || FindTopLevelFirstIndex(query, " EXCEPT ") >= 0
                || FindTopLevelFirstIndex(query, " MINUS ") >= 0;
        }

        private static int FindTopLevelLastIndex(string sql, string token)
        {
            int depth = 0;
            // The scan runs backwards, so a ')' opens a nesting level and a '(' closes it. A match
            // is returned only at depth zero, and the result is the index of the token's leading
            // space.
            for (int i = sql.Length - 1; i >= 0; i--)
            {
                char c = sql[i];
                if (c == ')')
                {
                    depth++;
                }
                else if (c == '(')
                {
                    depth--;
                }

                if (depth == 0 && i + token.Length <= sql.Length &&
                    string.Compare(sql, i, token, 0, token.Length, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return i;
                }
            }
            return -1;
        }

        private static int FindTopLevelFirstIndex(string sql, string token)
        {
            int depth = 0;
            // The loop ends at Length - token.Length, so every comparison stays in bounds, and a
            // string shorter than the token returns -1.
            for (int i = 0; i <= sql.Length - token.Length; i++)
            {
                char c = sql[i];
                if (c == '(')
                {
                    depth++;
                }
                else if (c == ')')
                {
                    depth--;
                }

                if (depth == 0 && string.Compare(sql, i, token, 0, token.Length, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
