/*
 * Replaces a top-level T-SQL DROP TABLE with the statements produced by a shared
 * DropTableReplacer, and marks the original drop as Migrated or NotSupported for assessment. On
 * EnterNode it publishes the renaming data on the context and registers the statement as a code
 * unit. After a replacement, the first produced drop receives the node's decorations, and the
 * code-unit flags are updated from it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers.Renaming;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;
using global::SnowFlake.Common.Script.Ast;
using Microsoft.Extensions.Logging;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow;

[Export(typeof(ITSqlsStatHandler))]
public class TSqlDropTableReplacer : TSqlsStatHandler
{
    private readonly DropTableReplacer DropTableReplacer;
    private readonly ISqlCodeUnitStateHandler CodeUnitStateHandler;
    private readonly RenamingDataObject RenamingData;

    public override PriorityLevel SCPriority => (PriorityLevel)10;

    /// <summary>
    /// All three imports allow defaults. Only the code-unit handler calls are guarded with
    /// null-conditional access.
    /// </summary>
    [ImportingConstructor]
    public TSqlDropTableReplacer(
        [Import(AllowDefault = true)] DropTableReplacer dropTableReplacer,
        [Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler codeUnitStateHandler,
        [Import("RenamingData", AllowDefault = true)] RenamingDataObject renamingData
    )
    {
        DropTableReplacer = dropTableReplacer;
        CodeUnitStateHandler = codeUnitStateHandler;
        RenamingData = renamingData;
    }

    public override void EnterNode(TSqlsStat node, TSqlToSnowContext ctx)
    {
        // This overwrites the context's renaming data on each entry, and it is null when none was
        // exported.
        ctx.RenamingDataObject = this.RenamingData;
        this.CodeUnitStateHandler?.AddCodeUnit(node.Statement, ctx);
    }

    /// <summary>
    /// Five conditions must all hold: the statement parsed, the shared replacer accepts it, it is a
    /// DROP TABLE, switch-flow drop syntax is not to be preserved, and it is not inside a
    /// procedural block.
    /// </summary>
    public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        => !Miberia.Snow.Common.Utils.ParsingErrorInformationHelper.DidNotParse(node) && DropTableReplacer.IsApplicable(node.Statement)
           && node.Statement is SqlDropTableStatement dropTable
           && !TSqlDecorations.ShouldPreserveSwitchFlowDropSyntax(dropTable, context.ItemInstance)
           && !context.IsEmbeddedInProceduralBlock;

    public override bool ReplaceNode(TSqlsStat node, TSqlToSnowContext ctx, out ITSqlsStatement[] result)
    {
        // The drop is taken from the pre-replacement node, and it is both the input for the
        // replacement and the target of the assessment mark.
        var sfOriginalDrops = ((TSqlsStat)ctx.OriginalNode).Statement;
        DropTableReplacer.Replace(node.Statement, ctx, out TSqlsStat[] statements, sfOriginalDrops);
        // When nothing is produced, the node is kept as the result and false is returned, and the
        // drop is marked NotSupported.
        if (statements.Length == 0)
        {
            // Nothing was replaced, we just leave the statement as is.
            sfOriginalDrops.MarkTransformation(ctx, AssessmentStatus.NotSupported);
            result = new[] { node };
            return false;
        }
        else
        {
            sfOriginalDrops.MarkTransformation(ctx, AssessmentStatus.Migrated);
        }

        // Decorations go to the inner statement of the first produced drop, or to the wrapper
        // itself when GetStat gives null.
        ICompound firstDrop = (ICompound)statements[0]?.GetStat() ?? statements[0];
        if (statements.Length > 0)
            ctx.CurrentItem.SourceBuilder.CopyDecorations(firstDrop, node, false);

        this.CodeUnitStateHandler?.UpdateCodeUnitContextFlags(node, firstDrop, ctx);

        // The TSqlsStat array is copied into an array of the interface type that the handler
        // contract returns.
        result = new ITSqlsStatement[statements.Length];
        for (var i = 0; i < statements.Length; i++)
            result[i] = statements[i];
        return true;
    }
}
