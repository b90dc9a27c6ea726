/*
 * Handles sp_add_category by reading the named arguments from the call. A non-blank @class other
 * than JOB leaves the original statement with an unsupported-class issue. Otherwise the original
 * is kept with a translated issue and followed by a new EXECUTE IMMEDIATE statement that creates
 * the JOB_CATEGORY tag.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.AgentJob;
using Miberia.Snow.Issues;
using Miberia.Transact.Script.Ast;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.AgentJob;

/// <summary>
/// Translates <c>EXEC msdb.dbo.sp_add_category @name = N'X', @class = N'JOB';</c>
/// into <c>CREATE TAG IF NOT EXISTS JOB_CATEGORY ALLOWED_VALUES 'X';</c>.
/// Non-JOB @class values are commented out with an EWI.
/// </summary>
[Export(typeof(ITSqlsStatHandler))]
public class TSqlSpAddCategoryReplacer : TSqlAgentJobBaseStatHandler
{
    private const string JobClass = "JOB";
    private const string TagName = "JOB_CATEGORY";

    protected override bool MatchesProcedure(AgentJobNodeContext context) =>
        context.ProcedureName.Equals("sp_add_category", StringComparison.OrdinalIgnoreCase);

    protected override ITSqlsStatement[] BuildResult(SqlExecute exec, AgentJobNodeContext agentCtx,
        TSqlsStat statNode, TSqlToSnowContext ctx)
    {
        var args = AgentJobReplacerHelper.ParseNamedParameters(exec);

        args.TryGetValue("@class", out var className);
        args.TryGetValue("@name", out var categoryName);

        // A missing or blank @class counts as JOB, and the comparison ignores case, so "job" is
        // accepted while "ALERT" takes this branch.
        if (!string.IsNullOrWhiteSpace(className) &&
            !className.Equals(JobClass, StringComparison.OrdinalIgnoreCase))
        {
            CommentOutWithEwi(exec, ctx, IssueName.AgentJobCategoryClassUnsupported, className);
            return [statNode];
        }

        // A missing or blank @name yields an empty allowed value, giving ALLOWED_VALUES ''.
        var tagStmt = BuildCreateTagStatement(string.IsNullOrWhiteSpace(categoryName) ? string.Empty : categoryName);
        CommentOutWithEwi(exec, ctx, IssueName.AgentJobCategoryTranslated);
        // The original statement is emitted first, then the tag statement.
        return [statNode, tagStmt];
    }

    private static TSqlsStat BuildCreateTagStatement(string categoryName)
    {
        // single-quote escape per Snowflake rules
        string escaped = categoryName.Replace("'", "''");
        // A name of O'Brien becomes ALLOWED_VALUES 'O''Brien' in the generated text.
        var sql = $"CREATE TAG IF NOT EXISTS {TagName} ALLOWED_VALUES '{escaped}'";

        // Wrap the CREATE TAG literal in an EXECUTE IMMEDIATE statement.
        var execEmit = AnsiSql.AST.SqlEmit.Instance;
        // One default Comments value is reused wherever the emitter asks for comments.
        Comments no = default;
        var literalExpr = execEmit.LiteralExpr(execEmit.Literal((LiteralValue)sql, no));
        var execBody = execEmit.ExecuteBodyExpr(literalExpr, null);
        var ansiExec = execEmit.Execute(execEmit.ExecuteImmediate(no), execBody);

        var term = (TSqlsStatementTermination)null;

        return TSqlsEmit.Instance.Stat(ansiExec, term);
    }
}
