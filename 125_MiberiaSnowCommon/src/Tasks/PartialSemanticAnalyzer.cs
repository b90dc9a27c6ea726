/*
 * Runs step 2 of the pipeline, semantic analysis of tables, and is the step that initializes the
 * symbol table. For a real sender, BeforeExecute runs SymbolTable.Init, logs how long it took, and
 * then calls the base BeforeExecute, so the table is ready before any source is analyzed. A null
 * sender only logs the run-wide STARTED or COMPLETED banner. Otherwise AfterExecute just defers to
 * the base.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Common.Tasks;
using Miberia.Snow.Assessment;
using Microsoft.Extensions.Logging;
using System.Diagnostics;

namespace Miberia.Snow.Common.Tasks
{
    public abstract class PartialSemanticAnalyzer<TContext> : SemanticAnalyzer<TContext> where TContext : SqlSymbolLoaderContext, new()
    {
        protected PartialSemanticAnalyzer(TransformationVisitors transformationVisitors,
            ISqlSymbolTable symbolTable, ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider) : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }

        public override TaskKind Kind => TaskKind.PartialSemanticAnaylsis;
        protected override string Contract => "PartialSemanticAnalysis";
        protected override string Number => "2";
        protected override string FriendlyName => "Semantic Analysis of Tables";

        protected override void BeforeExecute(WorkspaceTask sender)
        {
            if (sender is null)
            {
                Logger?.LogInformation("[SC] Semantic Analysis of SQL Tables STARTED");
                return;
            }

            // Init is timed on its own, so the logged duration covers only symbol table setup and
            // not the base work that follows.
            var stopwatch = Stopwatch.StartNew();
            SymbolTable.Init();
            SymbolTableInitDurationLogger.Log(Logger, stopwatch.Elapsed);
            base.BeforeExecute(sender);
        }

        protected override void AfterExecute(WorkspaceTask sender, AstSource source = null)
        {
            if (sender is null)
            {
                Logger?.LogInformation("[SC] Semantic Analysis of SQL Tables COMPLETED");
                return;
            }
            base.AfterExecute(sender, source);
        }
    }
}
