using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Preprocess delegate that scans each routine body for the classic
/// T-SQL cursor loop shape:
/// <c>DECLARE/OPEN/FETCH NEXT INTO + WHILE @@FETCH_STATUS = 0</c>,
/// so later steps can render it as a single <c>FOR r IN cur DO</c> loop.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlRoutineBodyCursorForLoopPreprocess
    : BaseSearchAstDelegate<TSqlRoutineBody, TSqlPreProcessContext>
{
    // Injected through MEF so the scanner can look up migrated tables.
    private readonly IMigrationDataService migrationDataService;

    [ImportingConstructor]
    public TSqlRoutineBodyCursorForLoopPreprocess(
        IMigrationDataService migrationDataService)
    {
        this.migrationDataService = migrationDataService;
    }

    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Contract")]
    protected override void Visit(TSqlRoutineBody node, TSqlPreProcessContext ctx)
    {
        var statements = node.Statements;

        // Positioned-key binding depends only on the migration data, not on this routine.
        var bindsPositionedKeys = TSqlCursorForLoopScanner.BindsPositionedKeys(
            migrationDataService);
        // Both values are built once per routine body and handed to the scanner, which records its
        // findings in the preprocess context.
        var dynamicCursorRecord = TSqlDynamicCursorDeclarationRecognizer
            .ForEnclosingRoutine(ctx, migrationDataService);

        TSqlCursorForLoopScanner.Scan(
            statements,
            ctx,
            bindsPositionedKeys,
            dynamicCursorRecord);
    }
}
