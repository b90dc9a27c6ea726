/*
 * An exported Ora->Snow replacer that comments out INTO clauses of dynamic SQL and tags them with
 * OraIssueDynamicSqlIsCommentedOut. It handles only a SqlInto directly under an Oracle dynamic
 * RETURNING clause or an execute body INTO.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSExecuteImmediateIntoClauseReplacer : BaseCommentOutEwiReplacer<SqlInto, OraToSnowContext>
{
    private const string ExecuteIntoClauseNotSupported = "EXECUTE IMMEDIATE RETURNING CLAUSE";

    protected override bool IsApplicable(SqlInto node, OraToSnowContext context)
    {
        if (context.Parent is not OraPlDynamicReturningClause
            && context.Parent is not SqlExecuteBodyInto)
        {
            return false;
        }

        // An execute-body INTO is left alone when the nearest enclosing SqlExecute is judged a
        // provable EXECUTE IMMEDIATE SELECT INTO. RETURNING-clause INTOs are always commented out.
        if (context.Parent is SqlExecuteBodyInto)
        {
            var matchedExecute = context.GetParents().FirstOrDefault(
                context,
                static (_, parent) => parent is SqlExecute) as SqlExecute;
            if (matchedExecute is not null
                && OraToSSCursorOpenCloseStatementReplacer.IsProvableExecuteImmediateSelectInto(matchedExecute, context))
            {
                return false;
            }
        }

        return true;
    }

    protected override IssueName IssueToApply(SqlInto node, OraToSnowContext ctx)
        => IssueName.OraIssueDynamicSqlIsCommentedOut;

    /// <summary>
    /// The one argument is this fixed text describing the unsupported construct.
    /// </summary>
    protected override string[] EwiArguments(SqlInto node, OraToSnowContext ctx)
        => [ExecuteIntoClauseNotSupported];
}
