/*
 * Runs the T-SQL and Azure Synapse preprocessing pass and builds one preprocessing context per
 * source. Services imported through the constructor are copied into every context. So are two
 * objects this task creates itself, the hybrid-table constraint correlator and the
 * named-constraint owner index, which means all sources processed by one task instance share them.
 * After each execution triggered by a non-null sender, pending entries in the owner index are
 * released before the base AfterExecute runs.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Tasks;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.TSqlToSnow.Utils.FunctionCallCycles;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;
using Miberia.Snow.Common.Utils.Graph;

using System.Collections.Concurrent;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("AzureSynapse", typeof(ISnowConvertTask))]
    [Export("Transact", typeof(ISnowConvertTask))]
    public class TSqlPreprocessTask : SourcePreprocessor<TSqlPreProcessContext>
    {
        protected FunctionDependenciesGraph FunctionDependenciesGraph { get; }
        /// <summary>
        /// The import allows a default, so this stays null when no repository is available, and
        /// contexts receive null.
        /// </summary>
        private readonly Zenletia.Common.Store.Repository repository;
        private readonly ITSqlFunctionFoldAdmissions functionFoldAdmissions;
        private readonly ITSqlFunctionCallCycles functionCallCycles;
        /// <summary>
        /// Created once per task, not per source, so every context built by CreateContext points to
        /// this same instance.
        /// </summary>
        private readonly TSqlHybridTableConstraintCorrelator hybridTableConstraints =
            new TSqlHybridTableConstraintCorrelator();
        /// <summary>
        /// Shared across contexts like the correlator above, and also exposed through
        /// NamedConstraintOwners.
        /// </summary>
        private readonly TSqlNamedConstraintOwnerIndex namedConstraintOwners =
            new TSqlNamedConstraintOwnerIndex();

        /// <summary>
        /// Creates a new instance of the TSqlPreprocessTask class.
        /// </summary>
        [ImportingConstructor]
        public TSqlPreprocessTask(
            TransformationVisitors transformationVisitors,
            [Import("Transact")] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            ConcurrentDictionary<string, IDirectedGraph<string>> dependenciesGraph,
            IAssessmentConfigurationProvider configurationProvider,
            FunctionDependenciesGraph functionDependenciesGraph,
            ITSqlFunctionFoldAdmissions functionFoldAdmissions,
            ITSqlFunctionCallCycles functionCallCycles,
            [Import(AllowDefault = true)] Zenletia.Common.Store.Repository repository = null
        ) : base(transformationVisitors, symbolTable, taskExecutionHandler, dependenciesGraph, configurationProvider)
        {
            FunctionDependenciesGraph = functionDependenciesGraph;
            this.functionFoldAdmissions = functionFoldAdmissions;
            this.functionCallCycles = functionCallCycles;
            this.repository = repository;
        }

        /// <summary>
        /// Returns the same shared instance that every context receives, not a copy.
        /// </summary>
        public TSqlNamedConstraintOwnerIndex NamedConstraintOwners => namedConstraintOwners;

        protected override void AfterExecute(WorkspaceTask sender, AstSource source = null)
        {
            if (sender is not null)
            {
                // Runs only when a sender is given, and before the base hook, so pending owners
                // are released before any base cleanup.
                namedConstraintOwners.ReleasePending();
            }

            base.AfterExecute(sender, source);
        }

        /// <summary>
        /// lineOffset and cellId are accepted but not used when filling the context.
        /// </summary>
        protected override TSqlPreProcessContext CreateContext(
            AstSource source,
            ref AstSourceBuilder builder,
            int lineOffset = 0,
            int cellId = 0
        )
        {
            var ctx = new TSqlPreProcessContext()
            {
                ItemInstance = builder,
                CurrentFileLocator = source.GetLocatorToken(),
                SymbolResolver = (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver(),
                ParentFileName = source.GetItemName(),
                Logger = Logger,
                ShouldMigrateToSnowScript = PLTargetLanguage == Constants.TargetLanguages.SnowScript,
                DependencyGraph = DependenciesGraph.TryGetValue(builder.Name, out var graph) ? graph : null,
                TransformationVisitors = TransformationVisitors,
                FunctionDependencyGraph = FunctionDependenciesGraph,
                FunctionFoldAdmissions = functionFoldAdmissions,
                FunctionCallCycles = functionCallCycles,
                UserDefinedFunctionTargetTransformation = UserDefinedFunctionTargetTransformation,
                Repository = repository,
                HybridTableConstraints = hybridTableConstraints,
                NamedConstraintOwners = namedConstraintOwners
            };
            // Language mappings are copied only when the symbol table is the T-SQL implementation;
            // otherwise Mappings keeps its default.
            if (SymbolTable is Transact.SymbolTable.TSqlSymbolTable tsql)
                ctx.Mappings = tsql.LanguageMappings;
            return ctx;
        }
    }
}
