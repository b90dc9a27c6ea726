using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Script.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Matches a bare rowid name, in any case, in the Pg-&gt;Snow pipeline only, and reports
    /// RowidNotSupported with no message arguments through the comment-out base class.
    /// </summary>
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    public class PgRowidPseudocolumnReplacer : BaseCommentOutEwiReplacer<SqlExprName, PgToSnowContext>
    {
        private const string RowId = "rowid";

        /// <summary>
        /// The parent check excludes the member part of t.rowid, because PgRowidExprReplacer
        /// already matches that whole member access. Without the check, one occurrence would be
        /// reported twice.
        /// </summary>
        protected override bool IsApplicable(SqlExprName node, PgToSnowContext ctx)
            => node.GetName(NameFormat.SimpleQualified).Equals(RowId, StringComparison.OrdinalIgnoreCase)
                && ctx.Parent is not SqlMemberAccessExpr;

        protected override IssueName IssueToApply(SqlExprName node, PgToSnowContext ctx)
            => IssueName.RowidNotSupported;

        protected override string[] EwiArguments(SqlExprName node, PgToSnowContext ctx)
            => Array.Empty<string>();
    }
}
