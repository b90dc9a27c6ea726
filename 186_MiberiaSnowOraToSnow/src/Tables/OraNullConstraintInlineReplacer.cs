/*
 * Rewrites inline column constraints of the SqlNullColumnConstraint kind that carry a constraint
 * state clause. When no state item is DISABLE, the constraint is re-emitted without its state
 * clause. In that case an OR0263 EWI listing the state keywords is attached to its right, unless
 * the first state item is ENABLE. When any item is DISABLE, NewNode returns null.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Tables;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraNullConstraintInlineReplacer
    : OraSingleReplaceAstDelegate<OraColumnInlineConstraint, OraColumnInlineConstraint, OraToSnowContext>
{
    protected override bool IsApplicable(OraColumnInlineConstraint node, OraToSnowContext context)
    {
        // Only null-kind constraints with a state clause qualify; the null-conditional lets a null
        // node fail the test rather than throw.
        return node?.ColumnConstraint is SqlNullColumnConstraint &&
               node.State.HasValue;
    }

    protected override OraColumnInlineConstraint NewNode(OraColumnInlineConstraint node, OraToSnowContext ctx)
    {
        // This stays null when a DISABLE item is present, and that null is what NewNode returns.
        OraColumnInlineConstraint newNode = null;

        if (!HasDisableState(node))
        {
            // The constraint is rebuilt from the same column constraint with null in place of the
            // state, which drops the whole state clause.
            newNode = OraEmit.Instance.ColumnInlineConstraint(node.ColumnConstraint, null);

            // Only the first state item is examined. For example, ENABLE NOVALIDATE gets no EWI,
            // while NOVALIDATE ENABLE or RELY alone does, because their first item is not an
            // enable/disable keyword.
            OraConstraintStateEnableDisable? enableDisableState =
                node.State.Value.Items.First as OraConstraintStateEnableDisable;

            if (enableDisableState is null ||
                !enableDisableState.EnableDisableKeyword.Text.Equals("ENABLE", StringComparison.OrdinalIgnoreCase))
            {
                // The EWI parameter is the keyword text of every recognized state item joined with
                // spaces; for example, RELY ENABLE gives "RELY ENABLE".
                string ewiParameter = GetNameFromOraConstraintStateItem(node.State.Value);

                string[] ewiParameters = { ewiParameter };
                EwiProcessor.AddEwiDecoration(
                    newNode,
                    ctx,
                    IssueName.OR0263_CONSTRAINT_STATE_COMMENTED_OUT,
                    CommentPos.Right,
                    ewiParameters);
            }
        }

        return newNode;
    }

    private static bool HasDisableState(OraColumnInlineConstraint node)
    {
        // A DISABLE keyword in any position and in any letter case counts.
        foreach (var item in node.State.Value.Items)
        {
            if (item is OraConstraintStateEnableDisable { EnableDisableKeyword.Text: var text } &&
                text.Equals("DISABLE", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Concatenates the source-level keyword text of each item in the
    /// state clause (e.g. <c>"RELY ENABLE NOVALIDATE"</c>)
    /// for use in EWI parameters.
    /// </summary>
    private static string GetNameFromOraConstraintStateItem(OraConstraintState node)
    {
        List<string> names = new();
        // Items of any other kind add no text to the result.
        foreach (OraConstraintStateItem? item in node.Items)
        {
            switch (item)
            {
                case OraConstraintStateValidateNoValidate validate:
                    names.Add(validate.ValidateNoValidateKeyword.Text);
                    break;
                case OraConstraintStateRelyNoRely rely:
                    names.Add(rely.RelyNorelyKeyword.Text);
                    break;
                case OraConstraintStateEnableDisable enableDisable:
                    names.Add(enableDisable.EnableDisableKeyword.Text);
                    break;
            }
        }

        return string.Join(" ", names);
    }
}
