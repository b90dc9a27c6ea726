/*
 * Supplies the WindowClause issue that the base comment-out replacer attaches to WINDOW clauses.
 * Which clauses qualify is left to the base class.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Comment out a <code>WINDOW</code> clause with an EWI.
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQWindowClauseReplacer : BaseCommentOutEwiReplacer<SqlWindowClause, BQToSnowContext>
{
    protected override IssueName IssueToApply(SqlWindowClause node, BQToSnowContext ctx)
    {
        return IssueName.WindowClause;
    }
}
