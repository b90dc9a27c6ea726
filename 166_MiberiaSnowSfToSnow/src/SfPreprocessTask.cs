/*
 * Exports the "Snowflake" preprocessing step. It holds a shared map of dependency graphs keyed by
 * builder name and builds one context per source.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Common.Utils.Graph;
using Miberia.SnowFlake.SymbolTable;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SfToSnow
{
    [Export("Snowflake", typeof(ISnowConvertTask))]
    public class SfPreprocessTask : SourcePreprocessor<SfPreProcessContext>
    {
        [ImportingConstructor]
        public SfPreprocessTask(
            TransformationVisitors transformationVisitors,
            [Import("Snowflake")] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            ConcurrentDictionary<string, IDirectedGraph<string>> dependenciesGraph,
            IAssessmentConfigurationProvider configurationProvider
        ) : base(transformationVisitors, symbolTable, taskExecutionHandler,dependenciesGraph,  configurationProvider)
        {

        }

        /// <summary>
        /// Gives each context its own symbol resolver, the builder, the source's locator and item
        /// name, and the task's logger, visitors and user-defined function setting. lineOffset and
        /// cellId are not used.
        /// </summary>
        protected override SfPreProcessContext CreateContext(
            AstSource source,
            ref AstSourceBuilder builder,
            int lineOffset = 0,
            int cellId = 0)
        {
            // A builder name with no entry leaves dependencyGraph null. The context is still
            // built, with a null DependencyGraph.
            DependenciesGraph.TryGetValue(builder.Name, out var dependencyGraph);
            return new SfPreProcessContext
            {
                ItemInstance = builder,
                CurrentFileLocator = source.GetLocatorToken(),
                SymbolResolver = (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver(),
                ParentFileName = source.GetItemName(),
                Logger = Logger,
                TransformationVisitors = TransformationVisitors,
                DependencyGraph = dependencyGraph,
                UserDefinedFunctionTargetTransformation = UserDefinedFunctionTargetTransformation
            };

        }
    }

}
