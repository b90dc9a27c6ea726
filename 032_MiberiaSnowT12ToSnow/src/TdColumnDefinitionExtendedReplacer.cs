/*
 * Marks every visited TdColumnDefinition in place and returns the same node: NewNode adds a
 * leading ObjectNameChange EWI carrying the node's friendly name, then comments the node out in
 * the current item instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Visits the light pseudo AST <see cref="TdColumnDefinition"/> and applies comment out at column definition level.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdColumnDefinitionExtendedReplacer : TdSingleReplaceAstDelegate<TdColumnDefinition, TdColumnDefinition, T12ToSnowReplacerContext>
{
    protected override TdColumnDefinition NewNode(TdColumnDefinition node, T12ToSnowReplacerContext ctx)
    {
        var transformedAssn = node;

        EwiProcessor.AddEwiDecoration(transformedAssn, ctx, IssueName.ObjectNameChange, CommentPos.Leading, transformedAssn.GetFriendlyName());

        // The EWI is added before commenting out, so the warning stays attached to the
        // commented-out column text.
        PrettyPrinter.CommentOut(ctx.ItemInstance, transformedAssn);

        return transformedAssn;
    }
}
