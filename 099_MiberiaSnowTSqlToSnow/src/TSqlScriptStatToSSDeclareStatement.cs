/*
 * Handles script statements that wrap a SQL DECLARE when the batch migrates to Snow Script. It
 * sets ctx.IsInsideDeclare before the children are visited and clears it afterwards, so replacers
 * running on the children can tell they are inside a declaration. A declare handler is injected
 * through MEF. Static helpers move analyzer marker comments into the current dynamic SQL frame and
 * unwrap an SfStat into a script statement.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Snow.Constants;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlsStatHandler))]
    public class TSqlScriptStatToSSDeclareStatement : TSqlsStatHandler
    {
        /// <summary>
        /// May be null, because the import allows a default when no export exists.
        /// </summary>
        private readonly TSqlToSSDeclareStatementHandler DeclareStatementHandler;

        [ImportingConstructor]
        public TSqlScriptStatToSSDeclareStatement([Import(AllowDefault = true)] TSqlToSSDeclareStatementHandler declareStatementHandler)
        {
            DeclareStatementHandler = declareStatementHandler;
        }

        public override bool AutoPreserveComment { get; set; }

        public override PriorityLevel SCPriority { get { return PriorityLevel.Highest; } }
        
        public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        {
            // Both conditions must hold; when ShouldMigrateToSnowScript is false, a DECLARE is
            // left to other handlers.
            return node.Statement is SqlDeclareStatement
                && context.ShouldMigrateToSnowScript;
        }

        public override void BeforeChildren(TSqlsStat node, TSqlToSnowContext ctx)
        {
            // Set before the children are visited and cleared in AfterChildren.
            ctx.IsInsideDeclare = true;
        }

        public override void AfterChildren(TSqlsStat node, TSqlToSnowContext ctx)
        {
            ctx.IsInsideDeclare = false;
        }

        // Moves the analyzer markers of the declarations into the current
        // dynamic SQL frame and removes them here
        static void TakeAnalyzerMarkers(
            Dictionary<CommentPos, List<IComment>> comments,
            TSqlToSnowContext ctx)
        {
            // Returns with comments untouched when no claim frame is on the stack or the top frame
            // is not a dynamic SQL string.
            if (!ctx.BatchGotoClaimFrames.TryPeek(out TSqlBatchGotoClaimFrame frame)
                || !frame.IsDynamicSqlString)
            {
                return;
            }

            foreach (var commentList in comments.Values)
            {
                // ToList materializes the matches before RemoveAll changes the same list, which
                // keeps the Where from reading a list that is being modified.
                var analyzerMarkers = commentList.Where(MarkerCommentFilter.IsAnalyzerMarker).ToList();
                commentList.RemoveAll(analyzerMarkers.Contains);
                // The markers are moved, not copied: they are removed from the comment list and
                // appended to the frame.
                frame.HoistedDeclarationMarkers.AddRange(analyzerMarkers);
            }
        }

        static ITSqlsStatement ToScriptStatement(SqlStat statement)
        {
            // A statement that is not an SfStat yields TSqls.Stat(null).
            return TSqls.Stat((statement as SfStat)?.Stat);
        }
    }
}
