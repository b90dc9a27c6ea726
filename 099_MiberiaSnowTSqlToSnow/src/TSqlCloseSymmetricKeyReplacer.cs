/*
 * Keeps a CLOSE SYMMETRIC KEY statement unchanged and skips its children. It adds an EWI on the
 * right saying that symmetric key DDL is not supported, and the EWI names the form that was
 * written.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replaces <c>CLOSE SYMMETRIC KEY</c> with an EWI.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlCloseSymmetricKeyReplacer() :
    TSqlSingleReplaceAstDelegate<TSqlCloseSymmetricKey, TSqlCloseSymmetricKey, TSqlToSnowContext>
{
    private const string CloseSymmetricKeyStatementName = "CLOSE SYMMETRIC KEY";
    private const string CloseAllSymmetricKeysStatementName = "CLOSE ALL SYMMETRIC KEYS";

    protected override void BeforeChildren(TSqlCloseSymmetricKey node, TSqlToSnowContext ctx)
    {
        // Skipping the children leaves everything inside the statement untransformed.
        ctx.Visitor.SkipChildren();
    }

    protected override TSqlCloseSymmetricKey NewNode(TSqlCloseSymmetricKey node, TSqlToSnowContext ctx)
    {
        // The ALL option selects the plural statement text, and every other option is reported as
        // a single-key close.
        var statementName = node.CloseSymmetricOption is TSqlAllSymmetricKeys
            ? CloseAllSymmetricKeysStatementName
            : CloseSymmetricKeyStatementName;
        // This overload receives ctx.OriginalNode as well as the node it decorates.
        EwiProcessor.AddEwiDecoration(
            node,
            ctx.OriginalNode,
            ctx,
            IssueName.SymmetricKeyDdlStatementNotSupported,
            CommentPos.Right,
            statementName);
        return node;
    }
}
