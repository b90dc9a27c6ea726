/*
 * Runs step 3 of the pipeline, semantic analysis of top-level SQL objects, on top of the base
 * semantic analyzer. A null sender marks the run-wide start or end, and those calls only log a
 * banner. For a real sender, AfterExecute finishes loading the symbol table, stores it, may
 * snapshot the repository, and then passes control to the base AfterExecute. ETL "sql-fragment"
 * sources skip all of that and go straight to the base. The snapshot needs three imported values:
 * a flag, the CommonEF directory and a resume-exceptions checkpoint.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Common.Tasks;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Common.Tasks
{
    public abstract class FullSemanticAnalyzer<TContext> : SemanticAnalyzer<TContext>
        where TContext : SqlSymbolLoaderContext, new()
    {
        protected FullSemanticAnalyzer(TransformationVisitors transformationVisitors, ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider) : base(transformationVisitors,
            symbolTable,
            taskExecutionHandler, configurationProvider)
        {
        }

        public override TaskKind Kind => TaskKind.FullSemanticAnalysis;
        protected override string Number => "3";
        protected override string FriendlyName => "Semantic Analysis of Top Level Objects";
        protected override string Contract => "FullSemanticAnalysis";

        protected override void BeforeExecute(WorkspaceTask sender)
        {
            // A null sender means the run-wide start call, so only the banner is logged and the
            // base BeforeExecute is not reached.
            if (sender is null)
            {
                Logger?.LogInformation("[SC] Semantic Analysis of SQL Objects STARTED");
                return;
            }
            base.BeforeExecute(sender);
        }

        protected override void AfterExecute(WorkspaceTask sender, AstSource source = null)
        {
            if (sender is null)
            {
                Logger?.LogInformation("[SC] Semantic Analysis of SQL Objects COMPLETED");
                return;
            }

            // ETL "sql-fragment" sources do not complete, store or snapshot the symbol table again.
            if (source is not null && AssessmentDecorations.IsEtlSqlFragmentSource(source))
            {
                base.AfterExecute(sender, source);
                return;
            }

            // The order matters here. Loading is finished, then the table is stored, and only then
            // is the snapshot taken, so the checkpoint holds the stored state before the base step
            // runs.
            SymbolTable.CompleteLoading();

            Logger?.LogInformation(LogMessage, Number, FriendlyName, "STORING");
            SymbolTable.Store();

            // Capture the post-symbol repository state right after storing, so resumed runs can restore from here.
            SnapshotSymbolRepository(sender);

            Logger?.LogInformation(LogMessage, Number, FriendlyName, "STORED");
            base.AfterExecute(sender, source);
        }

        /// <summary>
        /// AllowDefault leaves this false when nothing exports the value, and then no snapshot is
        /// ever taken.
        /// </summary>
        [Import("SaveCheckpointAfterSymbols", AllowDefault = true)]
        private bool saveCheckpointAfterSymbols;
        /// <summary>
        /// This stays null when not exported, which also turns the snapshot off.
        /// </summary>
        [Import("CommonEF", AllowDefault = true)]
        private string commonEfDirectory;

        /// <summary>
        /// This import has no AllowDefault. It is only used when a snapshot is actually taken.
        /// </summary>
        [Import]
        private IResumeExceptionsCheckpoint resumeExceptions;

        private void SnapshotSymbolRepository(WorkspaceTask sender)
        {
            // Any one of these stops the snapshot: the flag is off, the path is empty, or the
            // directory does not exist.
            if (!saveCheckpointAfterSymbols
                || string.IsNullOrEmpty(commonEfDirectory)
                || !Directory.Exists(commonEfDirectory))
            {
                return;
            }

            // The checkpoint becomes a sibling of the CommonEF directory. For example,
            // "/work/in/CommonEF" gives "/work/in", and from that "/work/in/CommonEF-symbols".
            var inputDir = Path.GetDirectoryName(commonEfDirectory);
            if (string.IsNullOrEmpty(inputDir))
            {
                // GetDirectoryName gives null or empty for a root path, and then there is no
                // parent to place the checkpoint in.
                return;
            }

            var checkpointDir = Path.Combine(inputDir, "CommonEF-symbols");
            if (Directory.Exists(checkpointDir))
            {
                // An earlier checkpoint is removed completely, so no stale files mix with the new
                // copy.
                Directory.Delete(checkpointDir, recursive: true);
            }

            // The scan exception inventory is persisted alongside the copied repository and the symbol
            // table checkpoint, so a symbol-phase resume can restore them together.
            resumeExceptions.Store(RepositoryOf(sender));
            // The repository copy and the symbol table checkpoint go into the same directory,
            // after the exception inventory has been stored.
            LineageObjectReferenceCheckpoint.CopyRepository(commonEfDirectory, checkpointDir);
            this.SymbolTable.Checkpoint(checkpointDir);
        }
    }
}
