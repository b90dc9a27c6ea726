using System;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.PrettyPrinter;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Converts standalone Redshift <c>BEGIN/START TRANSACTION</c> statements to ANSI BEGIN TRANSACTION.
/// Standalone RS BEGIN must not be consumed as a procedure transaction decoration.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSBeginTransactionReplacer :
    SingleReplaceAstDelegate<SqlBeginTransaction, SqlBeginTransaction, RSToSnowContext>
{
    /// <summary>
    /// Applies only to standalone BEGIN/START TRANSACTION statements outside routine-scoped consumption.
    /// </summary>
    /// <param name="node">BEGIN statement.</param>
    /// <param name="context">Conversion context.</param>
    /// <returns>True when the statement is a standalone RS transaction start.</returns>
    protected override bool IsApplicable(SqlBeginTransaction node, RSToSnowContext context)
        => !RSDecorations.ShouldConsumeTransactionStart(node, context.ItemInstance);

    /// <summary>
    /// Replaces START TRANSACTION with BEGIN TRANSACTION while preserving the rest of the BEGIN tree.
    /// </summary>
    /// <param name="node">BEGIN statement.</param>
    /// <param name="ctx">Conversion context.</param>
    /// <returns>Converted BEGIN statement.</returns>
    protected override SqlBeginTransaction NewNode(SqlBeginTransaction node, RSToSnowContext ctx)
    {
        // The copy keeps the source's transaction modes and keyword spelling context; it is
        // replaced below when the TRANSACTION keyword differs.
        SqlBeginTransaction result = node.Copy(
            BeginStartKeywords.Begin,
            node.TransactionModes,
            ctx);

        // Any spelling other than TRANSACTION (for example WORK) is rebuilt from scratch as BEGIN
        // with the same modes, dropping the original keyword.
        if (!string.Equals(node.Transaction.Text, "TRANSACTION", StringComparison.OrdinalIgnoreCase))
        {
            result = Sql.BeginTransaction(
                BeginStartKeywords.Begin,
                node.TransactionModes);
        }
        else if (node.BeginStart.Kind == (Keyword)BeginStartKeywords.Begin)
        {
            // A source already written as BEGIN TRANSACTION gets a template that prints a line
            // break between its parts.
            _ = PrettyPrinter.SetTemplate(ctx.ItemInstance, result, BeginTransactionTemplate);
        }

        return result;
    }

    /// <summary>
    /// Three slots: the middle one emits a newline, so BEGIN and TRANSACTION print on separate
    /// lines.
    /// </summary>
    private static readonly CompoundTemplate BeginTransactionTemplate = Template.New(
        null, null,
        Template.NewSlot(),
        Template.NewSlot(new[] { PrintOp.NewLine }),
        Template.NewSlot());
}
