using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Snowflake.SnowConvert.Testbed.Contracts;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replaces T-SQL INSERT with OUTPUT clause capture by transforming it into a SELECT INTO
    /// followed by a regular INSERT INTO VALUES SELECT pattern.
    /// 
    /// This replacer handles statements that were identified as capturable by the 
    /// <see cref="TSqlToSSInsertOutputCaptureCollector"/>.
    ///
    /// The transformation is delegated to <see cref="ITSqlInsertOutputCapture"/>, which
    /// handles both INTO targets (temp tables and table variables).
    ///
    /// The handler uses the capture's BuildStatements method to perform the transformation.
    ///
    /// Example transformation:
    ///
    /// T-SQL: INSERT INTO TargetTable OUTPUT inserted.Id VALUES (...)
    /// Snowflake (Phase 1): SELECT Id INTO #output_capture_temp_tmp FROM (INSERT INTO TargetTable VALUES (...))
    /// Snowflake (Phase 2): INSERT INTO TargetTable VALUES ...
    /// Snowflake (Phase 3): SELECT Id FROM #output_capture_temp_tmp
    /// </summary>
    [Export(typeof(ITSqlStatHandler))]
    public class TSqlToSSInsertOutputCaptureReplacer : TSqlStatHandler
    {
        /// <summary>
        /// Injected through MEF; every decision about whether and how an insert is rewritten goes
        /// through this capture strategy.
        /// </summary>
        private readonly ITSqlInsertOutputCapture outputCapture;

        [ImportingConstructor]
        public TSqlToSSInsertOutputCaptureReplacer(ITSqlInsertOutputCapture outputCapture)
        {
            this.outputCapture = outputCapture;
        }

        /// <summary>
        /// Determines if the TSqlStat node is an INSERT statement with OUTPUT that should
        /// be transformed into SELECT INTO + INSERT pattern.
        /// 
        /// This handler only applies when:
        /// 1. ShouldMigrateToSnowScript is true 
        /// 2. Node statement is a SqlInsertStatement
        /// 3. The capture strategy confirms the insert is rewritable
        /// </summary>
        public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        {
            // Without script migration the insert is left to other handlers, even when its OUTPUT
            // could be captured.
            if (!context.ShouldMigrateToSnowScript)
                return false;

            if (node.Stat is not SqlInsertStatement insertStatement)
                return false;

            return this.outputCapture.IsRewritable(insertStatement, context);
        }

        /// <summary>
        /// Claims the DML OUTPUT channel before descending into children, so that
        /// OUTPUT @var inside the INSERT VALUES is not consumed as a path capture target.
        /// </summary>
        public override void BeforeChildren(TSqlStat node, TSqlToSnowContext context)
        {
            // Set before the children are visited and cleared after them, so nested handlers see
            // the claim only while this insert's subtree is being processed.
            context.DmlOutputCaptureClaimed = true;
        }

        public override void AfterChildren(TSqlStat node, TSqlToSnowContext context)
        {
            // Reset unconditionally; a claim left set would stop OUTPUT @var in later statements
            // from being taken as a capture target.
            context.DmlOutputCaptureClaimed = false;
        }

        /// <summary>
        /// Creates new nodes for the INSERT + OUTPUT from the capture's statements.
        /// The original T-SQL insert statement is passed along with the current one.
        /// </summary>
        protected override SqlStat[] NewNodes(TSqlStat node, TSqlToSnowContext ctx)
        {
            ISqlTopLevelStatement[] statements = null;

            // Building needs both forms: the original insert from the context and the current one,
            // which may already have rewritten children. If either is not an insert, statements
            // stays null.
            if (node.Stat is SqlInsertStatement currentInsert &&
                ctx.OriginalNode is TSqlStat originalTSqlStat &&
                originalTSqlStat.Stat is SqlInsertStatement originalInsert)
                statements = this.outputCapture.BuildStatements(originalInsert, currentInsert, ctx);

            if (statements is null)
            {
                // Fallback: the statement is kept unchanged and flagged with an unsupported OUTPUT
                // clause issue instead of being dropped.
                ewiProcessor?.AddEwiDecoration(node.Stat, ctx, IssueName.DMLUnsupportedClause, CommentPos.Right, "OUTPUT CLAUSE");
                return [node];
            }

            // One insert becomes several top-level statements, each wrapped in its own statement
            // node in the order the capture returned them.
            return statements.Select(statement => TSql.Stat((ISqlStatement)statement)).ToArray();
        }
    }
}
