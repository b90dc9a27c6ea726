/*
 * Inspects each ALTER TABLE statement with three independent checks, and each check may add its
 * own decoration to the same node. The first looks for a masking pattern, the second for any CHECK
 * constraint action, and the third for a SET action that carries a LOCK ESCALATION option. On a
 * masking match, the extracted function signature is also passed to the injected masking policy
 * handler, so the handler sees the signature of every matching statement.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.MaskingPolicy;
using Miberia.Snow.TSqlToSnow.Utilities.Masking;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.AlterStatementsPreprocess;

/// <summary>
/// Alter table masking preprocessor
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TSqlAlterTableMaskingPreprocess([Import(AllowDefault = true)] TSqlMaskingPolicyHandler maskingPolicyHandler)
    : BaseSearchAstDelegate<SqlAlterTableStatement, TSqlPreProcessContext>
{
    /// <summary>
    /// Imported with AllowDefault, so this is null when nothing is exported for it; the masking
    /// step therefore calls it through a null-conditional.
    /// </summary>
    private readonly TSqlMaskingPolicyHandler maskingPolicyHandler = maskingPolicyHandler;

    protected override void Visit(SqlAlterTableStatement node, TSqlPreProcessContext ctx)
    {
        ProcessMaskingPattern(node, ctx);
        ProcessCheckConstraint(node, ctx);
        ProcessLockEscalation(node, ctx);
    }

    private void ProcessMaskingPattern(SqlAlterTableStatement node, TSqlPreProcessContext ctx)
    {
        var maskingStatementPatternCheck = new MaskingStatementPatternCheck();
        maskingStatementPatternCheck.AnalyzeAlter(node);
        // FunctionSignature is read only after a match, and it is used both for the node
        // decoration and for the handler.
        bool matchFound = maskingStatementPatternCheck.MatchFound;
        if (matchFound)
        {
            TSqlDecorations.SetMaskingSignature(node, maskingStatementPatternCheck.FunctionSignature, ctx.ItemInstance);
            maskingPolicyHandler?.AddValues(maskingStatementPatternCheck.FunctionSignature);
        }
    }

    private static void ProcessCheckConstraint(SqlAlterTableStatement node, TSqlPreProcessContext ctx)
    {
        // A single CHECK constraint action anywhere in the statement's action list is enough to
        // set the decoration.
        var containsCheckConstraint = node.AlterTableAction.Any(action => action is TSqlCheckConstraintAction);
        if (containsCheckConstraint)
        {
            Snow.Common.Decorations.SetCheckConstraintInsideAlterTable(
                node,
                ctx.ItemInstance);
        }
    }

    private static void ProcessLockEscalation(SqlAlterTableStatement node, TSqlPreProcessContext ctx)
    {
        // A SET action qualifies when any node yielded by Children(false) is a lock escalation
        // option.
        var actions = node.AlterTableAction.OfType<TSqlSetAlterTableAction>().Where(a =>
            a.Children(false).OfType<TSqlTableOptionLockEscalation>().Any()
        );
        if (actions.Any())
        {
            // The issue is attached with an empty detail text, and it is set once per statement
            // even when several SET actions qualify.
            Snow.Common.Decorations.SetIssueCodeForComment(
                node,
                ctx.ItemInstance,
                IssueName.LockEscalationNotSupported,
                string.Empty);
        }
    }
}
