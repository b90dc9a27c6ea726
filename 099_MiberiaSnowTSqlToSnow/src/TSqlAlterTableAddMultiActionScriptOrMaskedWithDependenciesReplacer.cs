/*
 * Handles ALTER TABLE statements in the script AST in one of two ways, with the masking case tried
 * first. IsApplicable stores the statement's masking signature on the shared context. If the
 * masking policy handler resolves that signature to a policy, ReplaceNode registers the policy
 * with the optional manager, clears the signature and keeps the node unchanged. Otherwise, when
 * the first action adds or drops a table element, the statement is split by TransformAlterActions,
 * and results not decorated as commented get a semicolon terminator. ReplaceNode relies on
 * IsApplicable having run first for the same node, because both read context.MaskingSignature.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.Contexts;
using Miberia.Snow.TSqlToSnow.MaskingPolicy;
using Miberia.Snow.TSqlToSnow.Temporal;
using Miberia.Transact.Script.Ast;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

[Export(typeof(ITSqlsStatHandler))]
[method: ImportingConstructor]
public class TSqlAlterTableAddMultiActionScriptOrMaskedWithDependenciesReplacer(
    [Import(AllowDefault = true)] TSqlAlterTableAddStatementUtils alterUtils,
    [Import(AllowDefault = true)] TSqlMaskingPolicyHandler maskingPolicyHandler,
    [Import(AllowDefault = true)] IMaskingPoliciesManager maskingPoliciesManager = null) : TSqlsStatHandler
{
    public override PriorityLevel SCPriority => PriorityLevel.Top;
    private readonly TSqlAlterTableAddStatementUtils AlterUtils = alterUtils;
    private readonly TSqlMaskingPolicyHandler MaskingPolicyHandler = maskingPolicyHandler;
    private readonly IMaskingPoliciesManager maskingPoliciesManager = maskingPoliciesManager;

    public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
    {
        // Assigned before the null and error checks, so every call overwrites the signature, even
        // for nodes that are then rejected.
        context.MaskingSignature = TSqlDecorations.GetMaskingSignature(node.Statement, context.ItemInstance);

        // A statement that did not parse holds no Statement.
        if (node.Statement is null || node.Statement.IsError) return false;
        if (node.Statement is not SqlAlterTableStatement) return false;

        // Either condition is enough: a masked statement is accepted whatever its first action is.
        return IsAlterTableStatementWithMaskingPolicyDecoration(node, context)
            || IsAlterTableActionAddTableElement((SqlAlterTableStatement) node.Statement);
    }

    public override bool ReplaceNode(TSqlsStat node, TSqlToSnowContext ctx, out ITSqlsStatement[] result)
    {
        var alterTableStatement = (SqlAlterTableStatement) node.Statement;
        var resultingStatement = Array.Empty<ITSqlsStatement>();

        // The masking branch is checked first, so a statement that meets both conditions is kept
        // whole rather than split.
        if (IsAlterTableStatementWithMaskingPolicyDecoration(node, ctx))
        {
            resultingStatement = GetReplaceForAlterTableWhenHasMaskingPolicyDecoration(node, ctx);
        }
        else if (IsAlterTableActionAddTableElement(alterTableStatement))
        {
            resultingStatement = GetReplaceForAlterTableWhenIsActionTableElement(alterTableStatement, ctx);
        }
        
        // If neither branch matches, the result is an empty array.
        result = resultingStatement;
        
        return true;
    }

    private bool IsAlterTableActionAddTableElement(SqlAlterTableStatement alterTableStatement)
    {
        // Same rule as the TSqlStat splitter: statements where system versioning blocks a split
        // are not taken, and only the first action is examined.
        if (Temporal.TSqlSystemVersioningUtils.IsVersioningSplitBlocked(alterTableStatement)) return false;
        var firstAction = alterTableStatement.AlterTableAction.FirstOrDefault();

        return firstAction is SqlAddTableElement or SqlDropTableAction;
    }

    private bool IsAlterTableStatementWithMaskingPolicyDecoration(TSqlsStat node, TSqlToSnowContext context)
    {
        // A null or empty signature means no masking; a missing handler also yields false through
        // the null-conditional call.
        if (!string.IsNullOrEmpty(context.MaskingSignature)) 
        {
            return MaskingPolicyHandler?.GetMaskingPolicy(context.MaskingSignature) != null;
        }        
        return false;

    }

    /// <summary>
    /// Gets the replacement for an alter table whose actions add or drop table elements
    /// </summary>
    /// <param name="alterTable">The alter table statement to process</param>
    /// <param name="ctx">The replacement context</param>
    /// <returns>The translated replace</returns>
    private ITSqlsStatement[] GetReplaceForAlterTableWhenIsActionTableElement(SqlAlterTableStatement alterTable, TSqlToSnowContext ctx)
    {
        // A fresh context is used here because this handler has no local context passed in;
        // HasIdentity comes from the statement's decorations.
        var localContext = new TSqlAlterTableAddLocalContext();
        ISqlStatement statement = alterTable;
        localContext.HasIdentity = TSqlDecorations.GetHasIdentity(statement, ctx.ItemInstance);
        var newListOfStatements =
            AlterUtils.TransformAlterActions(alterTable, ref localContext, ctx)
            .ConvertAll<ITSqlsStatement>(item => Decorations.IsCommented(item, ctx.ItemInstance) 
                                                 ? TSqlsEmit.Instance.Stat(item, null)
                                                 : TSqlsEmit.Instance.Stat(item, TSqlsEmit.Instance.StatementTermination(StatementTerminationEnum.Semicolon)));

        foreach (var item in newListOfStatements.Where(item =>
        {
            return item is TSqlsStat stat && stat.Statement is SqlAlterStatement;
        }))
        {
            // Only results of type SqlAlterStatement take the original statement's decorations.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(item, alterTable);
        }
        return newListOfStatements.ToArray();
    }
    
    private ITSqlsStatement[] GetReplaceForAlterTableWhenHasMaskingPolicyDecoration(TSqlsStat node, TSqlToSnowContext ctx)
    {
        var signature              = ctx.MaskingSignature;
        var maskingPolicyStatement = MaskingPolicyHandler.GetMaskingPolicy(signature);

        if (maskingPolicyStatement != null)
        {
            // Registration is skipped when no manager was imported, because it is an optional
            // import.
            maskingPoliciesManager?.TryAdd(signature, maskingPolicyStatement);
        }

        // Clears the consumed signature so it does not remain on the shared context once the
        // statement has been handled.
        ctx.MaskingSignature = null;
        
        return [node];
    }
}
