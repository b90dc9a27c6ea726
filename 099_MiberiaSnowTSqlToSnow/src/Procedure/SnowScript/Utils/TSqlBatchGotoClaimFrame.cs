/*
 * Pairs a T-SQL batch with its own forward-goto skip and exit-label claims and those of its
 * enclosing batch, plus settable per-batch state.
 */
namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils
{
    public sealed record TSqlBatchGotoClaimFrame(
        Miberia.Transact.Script.Ast.TSqlsBatch Batch,
        TSqlForwardGotoSkipClaim ForwardSkip,
        TSqlBatchExitLabelClaim ExitLabel,
        TSqlForwardGotoSkipClaim EnclosingForwardSkip,
        TSqlBatchExitLabelClaim EnclosingExitLabel)
    {
        public bool NestedBatchConverted { get; set; } = false;

        /// <summary>
        /// Null until assigned, unlike HoistedDeclarationMarkers.
        /// </summary>
        public System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlDeclarationItemWithSemiColon> DisplacedDeclarations { get; set; }

        public bool DisplacedDeclarationsSaved { get; set; } = false;

        /// <summary>
        /// Init-only, so fixed once the frame is built.
        /// </summary>
        public bool IsDynamicSqlString { get; init; } = false;

        /// <summary>
        /// Each frame gets its own list, which can be added to but not replaced.
        /// </summary>
        public System.Collections.Generic.List<Zenletia.Common.AST.IComment> HoistedDeclarationMarkers { get; } =
            new System.Collections.Generic.List<Zenletia.Common.AST.IComment>();

        public Miberia.Snow.TSqlToSnow.Utilities.TSqlDynamicSqlStringScope StringScope { get; set; }
    }
}
