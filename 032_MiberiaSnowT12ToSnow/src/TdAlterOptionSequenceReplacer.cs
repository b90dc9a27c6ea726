/*
 * Turns an ALTER TABLE option sequence whose options are all drop-identity options into one
 * Snowflake drop-column action. IsApplicable picks the transformation and stores it in the local
 * context, and NewNode reads that choice to build the node, listing each option's name as a
 * dropped column.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Replacer for the Sql.TdAlterTableSequenceAlterOptions node.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdAlterOptionSequenceReplacer : TdSingleReplaceAstDelegate
    <TdAlterTableSequenceAlterOptions, SfAlterTableAction, T12ToSnowReplacerContext, AlterOptionSequenceContext> {
    
    public override PriorityLevel SCPriority => PriorityLevel.DEFAULT;

    protected override bool IsApplicable(TdAlterTableSequenceAlterOptions node, T12ToSnowReplacerContext context,
        out AlterOptionSequenceContext localCtx) {
        // The out context must be assigned on every path, including the one that returns false.
        localCtx = new();

        // All is also true for an empty option list.
        if (node.AlterOptions.All(x => x is TdAlterOptionsDropIdentity)) {
            localCtx.Option = AlterOptionSequenceTransformations.DropColumn;
            return true;
        }

        return false;
    }

    protected override SfAlterTableAction NewNode(TdAlterTableSequenceAlterOptions node,
        T12ToSnowReplacerContext ctx, ref AlterOptionSequenceContext localCtx) {
        
        return HandleTransformation(node, localCtx);
    }
    
    private SfAlterTableAction HandleTransformation(TdAlterTableSequenceAlterOptions node,
        AlterOptionSequenceContext localCtx) =>
        localCtx.Option switch {
            AlterOptionSequenceTransformations.DropColumn => TransformDropColumn(node),
        };

    private SfAlterTableDropColumn TransformDropColumn(TdAlterTableSequenceAlterOptions node) {
        var columns = new System.Collections.Generic.List<SqlName>();

        foreach (var alterOption in node.AlterOptions) {
            // The cast holds because IsApplicable accepted only drop-identity options; the names
            // keep their source order.
            columns.Add(((TdAlterOptionsDropIdentity)alterOption).Name);
        }

        return SfEmit.Instance.AlterTableDropColumn(Sequence.Create<SqlName, SqlComma>(columns));
    }
}
