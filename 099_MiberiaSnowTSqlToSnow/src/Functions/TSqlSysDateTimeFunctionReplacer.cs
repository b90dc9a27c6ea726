using System.ComponentModel.Composition;
using CommentPos = Zenletia.Common.AST.CommentPos;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Converts SYSDATETIME() to CURRENT_TIMESTAMP().
/// <para>SQL Server's SYSDATETIME() returns local date and time without timezone offset as DATETIME2.</para>
/// <para>Snowflake's CURRENT_TIMESTAMP() returns the current timestamp based on session timezone.</para>
/// <para>
/// Note: SQL Server's SYSDATETIME() has higher precision (100 nanoseconds) compared to Snowflake's CURRENT_TIMESTAMP() (milliseconds).
/// </para>
/// </summary>
/// <example>
/// SQL Server:
/// SELECT SYSDATETIME();
/// -- Returns: 2024-01-15 10:30:45.1234567 (DATETIME2)
///
/// Snowflake:
/// SELECT CURRENT_TIMESTAMP();
/// -- Returns: 2024-01-15 10:30:45.123000000 -08:00 (TIMESTAMP_TZ)
/// </example>
/// <remarks>
/// Reference: <see href="https://learn.microsoft.com/en-us/sql/t-sql/functions/sysdatetime-transact-sql"/>
/// </remarks>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSysDateTimeFunctionReplacer
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override object SelectionKey => "SYSDATETIME";

    /// <summary>
    /// Calls that pass arguments do not match the SQL Server signature and are left untouched.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // SYSDATETIME() takes no arguments
        return !node.ArgumentList.Arguments.Any();
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // Set the migration status on the original node to Full
        if(ctx.OriginalNode is SqlFunctionExpr originalFunction)
            AssessmentDecorations.SetMigrationStatus(originalFunction,
                    ctx.ItemInstance, FunctionMigrationStatus.Transformation);

        // The copy keeps the empty argument list, so the output is CURRENT_TIMESTAMP() with
        // parentheses.
        var currentTimestampFunction = node.Copy(
            Sql.SingleNameExpr("CURRENT_TIMESTAMP"),
            node.ArgumentList,
            ctx
        );

        // Add transformation EWI
        EwiProcessor.AddEwiDecoration(
            currentTimestampFunction,
            ctx,
            IssueName.SSC_NORVEVEX_TS0029,
            CommentPos.Ignore,
            "SYSDATETIME()"
        );

        return currentTimestampFunction;
    }
}
