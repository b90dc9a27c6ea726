/*
 * Exported under the PreProcessContract name, this step hands the statements of each visited
 * compound statement to the cursor for-loop scanner, once per node and item instance. The injected
 * migration data service drives both the positioned-key binding and the dynamic cursor declaration
 * recognizer given to the scanner.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlCursorForLoopPreprocess
        : BaseSearchAstDelegate<SqlCompoundStat, TSqlPreProcessContext>
    {
        private readonly IMigrationDataService migrationDataService;

        [ImportingConstructor]
        public TSqlCursorForLoopPreprocess(IMigrationDataService migrationDataService)
        {
            this.migrationDataService = migrationDataService;
        }

        protected override void Visit(SqlCompoundStat node, TSqlPreProcessContext ctx)
        {
            if (TSqlDecorations.IsCursorForLoopScanned(node, ctx.ItemInstance))
            {
                return;
            }

            // The mark is set before scanning, so any later visit of this node for the same item
            // instance returns at the check above.
            TSqlDecorations.MarkCursorForLoopScanned(node, ctx.ItemInstance);
            // Only the node's direct statement list is passed.
            TSqlCursorForLoopScanner.Scan(
                node.Statements,
                ctx,
                TSqlCursorForLoopScanner.BindsPositionedKeys(migrationDataService),
                TSqlDynamicCursorDeclarationRecognizer.ForEnclosingRoutine(ctx, migrationDataService));
        }
    }
}
