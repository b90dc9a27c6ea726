/*
 * Replaces a DB_ID function call with a current database call, but only when the decorations mark
 * it as the current database operand. IsApplicable checks that decoration, and NewNode builds the
 * replacement. The original node is marked as transformed for assessment, and the replacement gets
 * an issue comment.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Translates T-SQL <c>DB_ID()</c> for the current database into a current database call.
/// </summary>
[Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlDbIdCurrentDatabaseFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    /// <summary>
    /// The delegate is keyed on "DB_ID", so function nodes are filtered by that key before
    /// IsApplicable runs.
    /// </summary>
    protected override object SelectionKey => "DB_ID";

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        return TSqlDecorations.IsSystemDatabasesCurrentIdOperand(node, ctx.ItemInstance);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The status goes on the original node held by the context, not on the node passed in; if
        // the original is not a function expression, no status is recorded.
        if (ctx.OriginalNode is SqlFunctionExpr original)
        {
            AssessmentDecorations.SetMigrationStatus(original, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        }

        var replacement = TSqlCurrentDatabaseCall.Create();

        // The issue is attached to the new call, so it is emitted to its right in the output.
        EwiProcessor.AddEwiDecoration(replacement, ctx, Issues.IssueName.FunctionCurrentDatabaseMappedToCurrentDatabase, Zenletia.Common.AST.CommentPos.Right);

        return replacement;
    }
}
