using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Catch-all replacer for <c>OBJECT_NAME</c> when no other replacer rewrites
/// the call. Its low priority places it after the other delegates registered
/// for the same selection key. The call is marked as unsupported and kept
/// with an EWI.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlObjectNameUnsupportedReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// Special priority orders this catch-all after the specific replacers for the same key, so it
    /// only sees calls they left alone.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Special;

    protected override object SelectionKey => "OBJECT_NAME";

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // Only single-part names are handled; calls flagged as a sys.sysconstraints lookup are
        // left to another path.
        return string.Equals(context.SourceLanguage,
                "Transact", StringComparison.OrdinalIgnoreCase) &&
            node.Name is ISqlSingleNameExpr &&
            !TSqlDecorations.IsSysTableSysconstraints(node, context.ItemInstance);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // Mark the source OBJECT_NAME call as unsupported for the assessment.
        if (ctx.OriginalNode is ISqlNodeWithSignatureCall callNode)
        {
            callNode.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Pending);
        }

        EwiProcessor.AddEwiDecoration(
            node,
            ctx,
            IssueName.FunctionOutOfDeclareContext,
            CommentPos.Above,
            "OBJECT_NAME");

        return node;
    }
}
