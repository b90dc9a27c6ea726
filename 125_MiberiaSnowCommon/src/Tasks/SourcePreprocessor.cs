/*
 * Runs step 4 of the pipeline, pre-processing, as a collector pass under "PreProcessContract".
 * CreateContext fills a new context with everything the pass needs: the builder, the file locator,
 * a fresh symbol resolver, the file name, the logger, the target-language choice, the visitors,
 * the user-defined function transformations and the file's dependency graph. The base collector
 * then visits the source with this context and records any exceptions it gathered.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Tasks;
using Miberia.Snow.Assessment;
using Miberia.Snow.Configuration;
using Miberia.Snow.Constants;
using Miberia.Snow.Common.Utils.Graph;

namespace Miberia.Snow.Common.Tasks
{
    public abstract class SourcePreprocessor<TContext> : SnowConvertCollector<TContext>
        where TContext : PreProcessContext, new()
    {
        [ImportingConstructor]
        protected SourcePreprocessor(TransformationVisitors transformationVisitors, ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            ConcurrentDictionary<string, IDirectedGraph<string>> dependenciesGraph,
            IAssessmentConfigurationProvider configurationProvider) : base(transformationVisitors,
            symbolTable, taskExecutionHandler, configurationProvider)
        {
            DependenciesGraph = dependenciesGraph;
        }

        public override TaskKind Kind => TaskKind.Preprocess;

        protected override string Contract => "PreProcessContract";
        protected override string ErrorMessage => "Error when pre-processing from the file {0}, Error message: {1}";
        protected override string Number => "4";
        protected override string FriendlyName => "Pre-Processing";

        protected ConcurrentDictionary<string, IDirectedGraph<string>> DependenciesGraph { get; }

        /// <summary>
        /// This is optional and may be null, in which case null is passed straight into each
        /// context.
        /// </summary>
        [Import(AllowDefault = true)]
        protected internal ConcurrentDictionary<string, FunctionTargetTransformation>
            UserDefinedFunctionTargetTransformation { get; set; }

        protected override TContext CreateContext(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0,
            int cellId = 0)
        {
            // The resolver is created directly from the symbol table for each source.
            var result = new TContext
            {
                ItemInstance = builder,
                CurrentFileLocator = source.GetLocatorToken(),
                SymbolResolver = (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver(),
                ParentFileName = source.GetItemName(),
                Logger = Logger,
                ShouldMigrateToSnowScript = (PLTargetLanguage == TargetLanguages.SnowScript),
                TransformationVisitors = TransformationVisitors,
                UserDefinedFunctionTargetTransformation = UserDefinedFunctionTargetTransformation
            };
            // The graph is looked up by the builder's name. A missing entry leaves the context's
            // graph null instead of throwing.
            result.DependencyGraph = DependenciesGraph.TryGetValue(builder.Name, out var graph) ? graph : null;
            return result;
        }
    }
}
