/*
 * Matches a member access whose member is named rowid, such as t.rowid, in the Pg->Snow pipeline
 * only. It hands the node to the comment-out base class with the RowidNotSupported issue and no
 * message arguments.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Script.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    public class PgRowidExprReplacer : BaseCommentOutEwiReplacer<SqlMemberAccessExpr, PgToSnowContext>
    {
        private const string RowId = "rowid";

        /// <summary>
        /// The member name is read in simple qualified form and compared without regard to case, so
        /// ROWID and RowId also match.
        /// </summary>
        protected override bool IsApplicable(SqlMemberAccessExpr node, PgToSnowContext ctx)
            => node.Member.GetName(NameFormat.SimpleQualified).Equals(RowId, StringComparison.OrdinalIgnoreCase);

        protected override IssueName IssueToApply(SqlMemberAccessExpr node, PgToSnowContext ctx)
            => IssueName.RowidNotSupported;

        protected override string[] EwiArguments(SqlMemberAccessExpr node, PgToSnowContext ctx)
            => Array.Empty<string>();
    }
}
