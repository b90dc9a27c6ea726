/*
 * Turns an ALTER TABLE option sequence that holds exactly one rename option into a Snowflake
 * column rename. IsApplicable stores that option in the local context, and NewNode reads the old
 * and new names from there without searching the sequence again.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>Replacer for the Sql.TdAlterTableSequenceAlterOptions node.</summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdAlterTableRenameColumnReplacer : TdSingleReplaceAstDelegate
    <TdAlterTableSequenceAlterOptions, SqlAlterTableRename, T12ToSnowReplacerContext, AlterTableRenameColumnContext> {
    
    public override PriorityLevel SCPriority => PriorityLevel.DEFAULT;

    protected override bool IsApplicable(TdAlterTableSequenceAlterOptions node,
        T12ToSnowReplacerContext context, out AlterTableRenameColumnContext localCtx) {
        if (base.IsApplicable(node, context, out localCtx)) {
            // A rename mixed with any other option, or any sequence with more than one option, is
            // not matched.
            if (node.AlterOptions.Count == 1 && node.AlterOptions[0] is TdAlterOptionsRename rename) {
                localCtx.Rename = rename;
                
                return true;
            }
        }

        return false;
    }

    protected override SqlAlterTableRename NewNode(TdAlterTableSequenceAlterOptions node, T12ToSnowReplacerContext ctx,
        ref AlterTableRenameColumnContext localCtx) {
        // The single new name is wrapped in a one-element list of names.
        var alter = Sql.AlterRename(AlterRenameElement.Column, localCtx.Rename.OldName,
            new System.Collections.Generic.List<SqlName> { localCtx.Rename.NewName });
        
        return Sql.AlterTableRename(alter);
    }
}
